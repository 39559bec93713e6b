/*
 * Saves and restores one object's state through PlayerPrefs in two independent slots. The first
 * slot uses plain keys, gated by "Najato:" and written on the "Saves" button. The second uses keys
 * with a "d" suffix, gated by "Najato1:" and written on "Savesd". Every key ends with the
 * II_BANDIT component's id, so many objects can share the store without clashing. The state covers
 * mertv, neytral, puti, HP, Vinos, position and rotation. Start reads the slots in order, so if
 * both flags are 1, the "d" slot's values are applied last and win.
 */
using UnityEngine;
using CnControls;



public class Bandit : MonoBehaviour {
				public GameObject ob;
					
	// Use this for initialization
	void Start () {

		// GetInt returns 0 for a missing key, so this restore only runs once the flag has been
		// stored as exactly 1.
		if (PlayerPrefs.GetInt ("Najato:") == 1) {
			// The NavMeshAgent is turned off while the transform is written directly and switched
			// back on at the end of the block.
			ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=(false);
			ob.GetComponent<II_BANDIT> ().mertv = PlayerPrefs.GetInt ("Mertv" + ob.GetComponent<II_BANDIT> ().id);
		
		// Only a stored 1 or 0 changes neytral. A missing key reads as 0, which gives false; any
		// other number leaves the current value.
		if (PlayerPrefs.GetInt ("Neytral" + ob.GetComponent<II_BANDIT> ().id) == 1) {
				
			ob.GetComponent<II_BANDIT>().neytral=true;
				}
			if (PlayerPrefs.GetInt ("Neytral" + ob.GetComponent<II_BANDIT> ().id) == 0) {
			  
				  ob.GetComponent<II_BANDIT>().neytral=false;
				}
				
				// Only objects with more than one pat entry store puti. pat[0] is hidden first and
				// pat[puti] is then shown. If the key is missing, puti reads as 0, so pat[0] is
				// simply shown again.
				if(	ob.GetComponent<II_BANDIT> ().pat.Length>1 ) 
						{ 
					ob.GetComponent<II_BANDIT> ().pat[0].gameObject.SetActive (false);

					ob.GetComponent<II_BANDIT> ().puti = PlayerPrefs.GetInt ("Putis" + ob.GetComponent<II_BANDIT> ().id);
					ob.GetComponent<II_BANDIT> ().pat[ob.GetComponent<II_BANDIT> ().puti].gameObject.SetActive (true);
					
									}
			ob.GetComponent<II_BANDIT> ().HP = PlayerPrefs.GetFloat ("HP" + ob.GetComponent<II_BANDIT> ().id);
			ob.GetComponent<II_BANDIT> ().Vinos = PlayerPrefs.GetFloat ("Vinos" + ob.GetComponent<II_BANDIT> ().id);	


			



			// With a missing key, each coordinate reads as 0. The rotation is rebuilt from x, y,
			// z, w in the same order they are saved.
			ob.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PositionX" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("PositionY" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("PositionZ" + ob.GetComponent<II_BANDIT> ().id));
			ob.transform.rotation = new Quaternion (PlayerPrefs.GetFloat ("RotationX" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("RotationY" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("RotationZ" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("RotationW" + ob.GetComponent<II_BANDIT> ().id));

											// A saved mertv equal to the object's own id means it
											// was saved while inactive, so it is hidden again.
											// This block has no else, so an active object stays as
											// it was.
											if (ob.GetComponent<II_BANDIT> ().mertv == ob.GetComponent<II_BANDIT> ().id) {		
											ob.SetActive (false);
											}
					ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=(true);
				
				}



		// The "d" slot repeats the restore above with suffixed keys. It also sets the object
		// active when mertv does not match the id.
		if (PlayerPrefs.GetInt ("Najato1:") == 1) {
			ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=(false);
			ob.GetComponent<II_BANDIT> ().mertv = PlayerPrefs.GetInt ("Mertvd" + ob.GetComponent<II_BANDIT> ().id);
			
			if (PlayerPrefs.GetInt ("Neytrald" + ob.GetComponent<II_BANDIT> ().id) == 1) {
				
				ob.GetComponent<II_BANDIT>().neytral=true;
			}
			if (PlayerPrefs.GetInt ("Neytrald" + ob.GetComponent<II_BANDIT> ().id) == 0) {
				
				ob.GetComponent<II_BANDIT>().neytral=false;
			}
						if(	ob.GetComponent<II_BANDIT> ().pat.Length>1 ) 
						{ 
							ob.GetComponent<II_BANDIT> ().pat[0].gameObject.SetActive (false);
							
							ob.GetComponent<II_BANDIT> ().puti = PlayerPrefs.GetInt ("Putid" + ob.GetComponent<II_BANDIT> ().id);
							ob.GetComponent<II_BANDIT> ().pat[ob.GetComponent<II_BANDIT> ().puti].gameObject.SetActive (true);
							
						}
			ob.GetComponent<II_BANDIT> ().Vinos = PlayerPrefs.GetFloat ("Vinosd" + ob.GetComponent<II_BANDIT> ().id);	
			ob.GetComponent<II_BANDIT> ().HP = PlayerPrefs.GetFloat ("HPd" + ob.GetComponent<II_BANDIT> ().id);	
		

			
			
			
			ob.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PositionXd" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("PositionYd" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("PositionZd" + ob.GetComponent<II_BANDIT> ().id));
			ob.transform.rotation = new Quaternion (PlayerPrefs.GetFloat ("RotationXd" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("RotationYd" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("RotationZd" + ob.GetComponent<II_BANDIT> ().id), PlayerPrefs.GetFloat ("RotationWd" + ob.GetComponent<II_BANDIT> ().id));
			
	if (ob.GetComponent<II_BANDIT> ().mertv == ob.GetComponent<II_BANDIT> ().id) {		
				ob.SetActive (false);
				} else {
				ob.SetActive (true);
				}
			ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=(true);

		}
	}
	
	// Update is called once per frame
	void Update () {
		
	
		
		
		
		
		// The object is checked while the script runs, so the check needs this script to sit on an
		// object other than ob. If ob is active, its full state is written.
		if (CnInputManager.GetButtonDown ("Saves")) {

			if (ob.activeInHierarchy) {
				
				
				
							
					
				int neys;
				if (ob.GetComponent<II_BANDIT> ().neytral) {
				neys = 1;		
						}
				else {
				neys = 0;


					}
				PlayerPrefs.SetInt ("Mertv" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().mertv);	
				PlayerPrefs.SetInt ("Neytral" + ob.GetComponent<II_BANDIT> ().id, neys);
				if(	ob.GetComponent<II_BANDIT> ().pat.Length>1 ) 
						{ 
					PlayerPrefs.SetInt ("Putis" + ob.GetComponent<II_BANDIT> ().id,ob.GetComponent<II_BANDIT> ().puti);
				}
				PlayerPrefs.SetFloat ("HP" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().HP);	
				PlayerPrefs.SetFloat ("Vinos" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().Vinos);	
				
				PlayerPrefs.SetFloat ("PositionX" + ob.GetComponent<II_BANDIT> ().id, ob.transform.position.x);
				PlayerPrefs.SetFloat ("PositionY" + ob.GetComponent<II_BANDIT> ().id, ob.transform.position.y);
				PlayerPrefs.SetFloat ("PositionZ" + ob.GetComponent<II_BANDIT> ().id, ob.transform.position.z);
				
				PlayerPrefs.SetFloat ("RotationX" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.x);
				PlayerPrefs.SetFloat ("RotationY" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.y);
				PlayerPrefs.SetFloat ("RotationZ" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.z);
				PlayerPrefs.SetFloat ("RotationW" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.w);
				

			} else {
				// An inactive object only gets its own id written as mertv, which Start reads as
				// "hide this object". Other values for that object keep what was saved before.
				PlayerPrefs.SetInt ("Mertv" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().id);	
				
			}
			
			
			
			
			PlayerPrefs.Save ();
			
		}



		// neyss is worked out before the active check, but only the active branch writes it.
		if (CnInputManager.GetButtonDown ("Savesd")) {

			 
			 
			
			int neyss;
			if (ob.GetComponent<II_BANDIT> ().neytral) {
				neyss = 1;		
			}
			else {
				neyss = 0;
				
				
			}
			if (ob.activeInHierarchy) {
				
				
				
				


					
				PlayerPrefs.SetInt ("Mertvd" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().mertv);	
				PlayerPrefs.SetInt ("Neytrald" + ob.GetComponent<II_BANDIT> ().id, neyss);
				PlayerPrefs.SetFloat ("HPd" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().HP);		
			if (ob.GetComponent<II_BANDIT> ().pat.Length>1) {
				PlayerPrefs.SetInt ("Putid" + ob.GetComponent<II_BANDIT> ().id,ob.GetComponent<II_BANDIT> ().puti);
					}
				PlayerPrefs.SetFloat ("Vinosd" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().Vinos);		
				
				PlayerPrefs.SetFloat ("PositionXd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.position.x);
				PlayerPrefs.SetFloat ("PositionYd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.position.y);
				PlayerPrefs.SetFloat ("PositionZd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.position.z);
				
				PlayerPrefs.SetFloat ("RotationXd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.x);
				PlayerPrefs.SetFloat ("RotationYd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.y);
				PlayerPrefs.SetFloat ("RotationZd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.z);
				PlayerPrefs.SetFloat ("RotationWd" + ob.GetComponent<II_BANDIT> ().id, ob.transform.rotation.w);
				
				
			} else {
				PlayerPrefs.SetInt ("Mertvd" + ob.GetComponent<II_BANDIT> ().id, ob.GetComponent<II_BANDIT> ().id);	
				
			}
			
			
			
			
			// Save writes the pending PlayerPrefs changes to storage so they last after the app
			// closes.
			PlayerPrefs.Save ();
			
		}
	}
}
