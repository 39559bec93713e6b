/*
 * Saves and restores the state of the II_LUCHNIK component on ob through PlayerPrefs. It uses two
 * independent slots whose keys end in "r" or "g" followed by the component's id. Start loads the r
 * slot when "Najato:" is 1 and the g slot when "Najato1:" is 1; if both are set, the g values are
 * loaded second and kept. Update writes the r slot when Saves is pressed and the g slot when
 * Savesd is pressed.
 */
using UnityEngine;

public class Luchnik : MonoBehaviour
{
	public GameObject ob;
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt("Najato:") == 1) {
			// The NavMeshAgent stays off while the transform is overwritten and is switched on
			// again at the end of the block.
			ob.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
			// A missing key reads as 0, the PlayerPrefs default, so a slot that was never saved
			// gives mertv 0, neytral false and puti 0.
			ob.GetComponent<II_LUCHNIK> ().mertv = PlayerPrefs.GetInt ("Mertvr" + ob.GetComponent<II_LUCHNIK> ().id);
			if (PlayerPrefs.GetInt ("Neytralr" + ob.GetComponent<II_LUCHNIK> ().id) == 1) {
				ob.GetComponent<II_LUCHNIK> ().neytral = true;
			}
			if (PlayerPrefs.GetInt ("Neytralr" + ob.GetComponent<II_LUCHNIK> ().id) == 0) {
				ob.GetComponent<II_LUCHNIK> ().neytral = false;
			}
			// Only objects with more than one entry in pat save a puti index, so only they restore
			// one. pat[0] is switched off and then pat[puti] on, which turns pat[0] back on when
			// puti is 0. puti must be below pat.Length.
			if (ob.GetComponent<II_LUCHNIK> ().pat.Length > 1) {
				ob.GetComponent<II_LUCHNIK> ().pat [0].gameObject.SetActive (false);
				ob.GetComponent<II_LUCHNIK> ().puti = PlayerPrefs.GetInt ("Putr" + ob.GetComponent<II_LUCHNIK> ().id);
				ob.GetComponent<II_LUCHNIK> ().pat [ob.GetComponent<II_LUCHNIK> ().puti].gameObject.SetActive (true);
			}
			ob.GetComponent<II_LUCHNIK> ().Vinos = PlayerPrefs.GetFloat ("Vinosr" + ob.GetComponent<II_LUCHNIK> ().id);
			ob.GetComponent<II_LUCHNIK> ().HP = PlayerPrefs.GetFloat ("HPr" + ob.GetComponent<II_LUCHNIK> ().id);
			ob.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PositionXr" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("PositionYr" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("PositionZr" + ob.GetComponent<II_LUCHNIK> ().id));
			// The four stored floats are the raw quaternion components, put back through the
			// Quaternion constructor without normalising.
			ob.transform.rotation = new Quaternion (PlayerPrefs.GetFloat ("RotationXr" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("RotationYr" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("RotationZr" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("RotationWr" + ob.GetComponent<II_LUCHNIK> ().id));
			// An mertv equal to id marks the object as dead. Example: id 4 with "Mertvr4" saved as
			// 4 deactivates ob. This slot never reactivates the object, unlike the g slot below.
			if (ob.GetComponent<II_LUCHNIK> ().mertv == ob.GetComponent<II_LUCHNIK> ().id) {
				ob.SetActive (false);
			}
			ob.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;

        }

		if (PlayerPrefs.GetInt("Najato1:") == 1) {
			ob.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
			ob.GetComponent<II_LUCHNIK> ().mertv = PlayerPrefs.GetInt ("Mertvg" + ob.GetComponent<II_LUCHNIK> ().id);
			if (PlayerPrefs.GetInt ("Neytralg" + ob.GetComponent<II_LUCHNIK> ().id) == 1) {
				ob.GetComponent<II_LUCHNIK> ().neytral = true;
			}
			if (PlayerPrefs.GetInt ("Neytralg" + ob.GetComponent<II_LUCHNIK> ().id) == 0) {
				ob.GetComponent<II_LUCHNIK> ().neytral = false;
			}
			if (ob.GetComponent<II_LUCHNIK> ().pat.Length > 1) {
				ob.GetComponent<II_LUCHNIK> ().pat [0].gameObject.SetActive (false);
				ob.GetComponent<II_LUCHNIK> ().puti = PlayerPrefs.GetInt ("Putg" + ob.GetComponent<II_LUCHNIK> ().id);
				ob.GetComponent<II_LUCHNIK> ().pat [ob.GetComponent<II_LUCHNIK> ().puti].gameObject.SetActive (true);
			}
			ob.GetComponent<II_LUCHNIK> ().Vinos = PlayerPrefs.GetFloat ("Vinosg" + ob.GetComponent<II_LUCHNIK> ().id);
			ob.GetComponent<II_LUCHNIK> ().HP = PlayerPrefs.GetFloat ("HPg" + ob.GetComponent<II_LUCHNIK> ().id);
			ob.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PositionXg" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("PositionYg" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("PositionZg" + ob.GetComponent<II_LUCHNIK> ().id));
			ob.transform.rotation = new Quaternion (PlayerPrefs.GetFloat ("RotationXg" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("RotationYg" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("RotationZg" + ob.GetComponent<II_LUCHNIK> ().id), PlayerPrefs.GetFloat ("RotationWg" + ob.GetComponent<II_LUCHNIK> ().id));
			if (ob.GetComponent<II_LUCHNIK> ().mertv == ob.GetComponent<II_LUCHNIK> ().id) {
				ob.SetActive (false);
			} else {
				// Unlike the r slot, this one explicitly reactivates a living object, so loading g
				// can bring back an object that the r load switched off.
				ob.SetActive (true);
			}
			ob.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
		}



    }

	// Update is called once per frame
	void Update ()
	{
		// GetButtonDown is true only on the frame the button goes down, so each press writes the
		// slot once.
		if (CnControls.CnInputManager.GetButtonDown("Saves")){
		// For an inactive object only mertv = id is written, which the next load reads as dead.
		// Its other keys keep their earlier values.
		if (ob.activeInHierarchy) {
				int bol;
				if(ob.GetComponent<II_LUCHNIK> ().neytral)
					bol=1;
				else
					bol=0;
			PlayerPrefs.SetInt ("Mertvr"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().mertv);
				PlayerPrefs.SetInt ("Neytralr"+ob.GetComponent<II_LUCHNIK>().id, bol);
				if(ob.GetComponent<II_LUCHNIK>().pat.Length>1)
					PlayerPrefs.SetInt("Putr"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().puti);

			PlayerPrefs.SetFloat ("HPr"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().HP);
			PlayerPrefs.SetFloat ("Vinosr"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().Vinos);
			PlayerPrefs.SetFloat ("PositionXr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.x);
			PlayerPrefs.SetFloat ("PositionYr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.y);
			PlayerPrefs.SetFloat ("PositionZr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.z);
			PlayerPrefs.SetFloat ("RotationXr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.x);
			PlayerPrefs.SetFloat ("RotationYr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.y);
			PlayerPrefs.SetFloat ("RotationZr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.z);
			PlayerPrefs.SetFloat ("RotationWr"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.w);
		} else {
			PlayerPrefs.SetInt ("Mertvr"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().id);
		}
		// Save writes the pending PlayerPrefs changes to storage at once rather than when the
		// application quits.
		PlayerPrefs.Save ();

		}

		if (CnControls.CnInputManager.GetButtonDown("Savesd")){
			int neytr;
			// Inactive enemies save only Mertvg = id.
			if (ob.GetComponent<II_LUCHNIK> ().neytral)
				neytr = 1;
			else
				neytr = 0;

			// Same layout as the Saves branch but with g keys. neytr is computed before the active
			// check but written only for an active object.
			if (ob.activeInHierarchy) {

				PlayerPrefs.SetInt ("Mertvg"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().mertv);
				PlayerPrefs.SetInt ("Neytralg"+ob.GetComponent<II_LUCHNIK>().id, neytr);
				if(ob.GetComponent<II_LUCHNIK>().pat.Length>1)
					PlayerPrefs.SetInt("Putg"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().puti);

				PlayerPrefs.SetFloat ("HPg"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().HP);
				PlayerPrefs.SetFloat ("Vinosg"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().Vinos);
				PlayerPrefs.SetFloat ("PositionXg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.x);
				PlayerPrefs.SetFloat ("PositionYg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.y);
				PlayerPrefs.SetFloat ("PositionZg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.z);
				PlayerPrefs.SetFloat ("RotationXg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.x);
				PlayerPrefs.SetFloat ("RotationYg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.y);
				PlayerPrefs.SetFloat ("RotationZg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.z);
				PlayerPrefs.SetFloat ("RotationWg"+ob.GetComponent<II_LUCHNIK>().id, ob.transform.rotation.w);
			} else {
				PlayerPrefs.SetInt ("Mertvg"+ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().id);
			}
			PlayerPrefs.Save ();

		}
	}
}
