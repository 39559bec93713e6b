/*
 * Restores and saves the state of one II_RICAR character, ob, through PlayerPrefs in two
 * independent slots keyed by its id1. Start loads a slot when its flag ("Najato:" or "Najato1:")
 * is 1, and Update writes a slot when the "Saves" or "Savesd" button is pressed. The saved fields
 * are mertv1, the attak flag, the patrol index puti, HP, position and the raw rotation components.
 * The second slot uses keys ending in f or the digit 2 and otherwise mirrors the first.
 */
using UnityEngine;
using UnityEngine.AI;
using CnControls;

public class Ricar : MonoBehaviour {

	public GameObject ob;
	/// <summary>
	/// Integer copies of II_RICAR.attak, because PlayerPrefs stores only ints, floats and strings;
	/// attak2 is used for the second slot.
	/// </summary>
	private int attak;
	private int attak2;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Najato:")==1){
			// The agent is turned off while position and rotation are written directly and turned
			// back on afterwards, so it starts from the restored pose.
			ob.GetComponent<NavMeshAgent>().enabled=false;
			ob.GetComponent<II_RICAR>().mertv1=PlayerPrefs.GetInt("Mertvs"+ob.GetComponent<II_RICAR>().id1);
			// A saved death value equal to id1 marks the character as gone; for example, with id1
			// 7 and "Mertvs7" holding 7, ob is hidden.
			if(PlayerPrefs.GetInt("Mertvs"+ob.GetComponent<II_RICAR>().id1)==ob.GetComponent<II_RICAR>().id1){
				ob.SetActive(false);
			}else{
				// Only 0 and 1 change attak; any other stored value leaves the current value.
				if(PlayerPrefs.GetInt("Attak"+ob.GetComponent<II_RICAR>().id1)==0){
					ob.GetComponent<II_RICAR>().attak=false;
				}
				if(PlayerPrefs.GetInt("Attak"+ob.GetComponent<II_RICAR>().id1)==1){
					ob.GetComponent<II_RICAR>().attak=true;
				}
				// Patrol data is only touched when pat has more than one entry: the first entry is
				// turned off and the saved index is turned on, so that index must be within pat's
				// length.
				if(ob.GetComponent<II_RICAR>().pat.Length>1){
					ob.GetComponent<II_RICAR>().pat[0].gameObject.SetActive(false);
					ob.GetComponent<II_RICAR>().puti=PlayerPrefs.GetInt("Put"+ob.GetComponent<II_RICAR>().id1);
					ob.GetComponent<II_RICAR>().pat[ob.GetComponent<II_RICAR>().puti].gameObject.SetActive(true);
				}
				ob.GetComponent<II_RICAR>().HP=PlayerPrefs.GetFloat("HPs"+ob.GetComponent<II_RICAR>().id1);
				ob.transform.position=new Vector3(PlayerPrefs.GetFloat("PositionXs"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("PositionYs"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("PositionZs"+ob.GetComponent<II_RICAR>().id1));
				ob.transform.rotation=new Quaternion(PlayerPrefs.GetFloat("RotationXs"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("RotationYs"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("RotationZs"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("RotationWs"+ob.GetComponent<II_RICAR>().id1));
			}
			ob.GetComponent<NavMeshAgent>().enabled=true;
		}
		// Checked after the first slot, so with both flags set the second slot's values are the
		// ones kept.
		if(PlayerPrefs.GetInt("Najato1:")==1){
			ob.GetComponent<NavMeshAgent>().enabled=false;
			ob.GetComponent<II_RICAR>().mertv1=PlayerPrefs.GetInt("Mertvf"+ob.GetComponent<II_RICAR>().id1);
			if(ob.GetComponent<II_RICAR>().mertv1==ob.GetComponent<II_RICAR>().id1){
				ob.SetActive(false);
			}else{
				// This slot also reactivates ob, which the first slot's load does not do.
				ob.SetActive(true);
				if(PlayerPrefs.GetInt("Attak2"+ob.GetComponent<II_RICAR>().id1)==0){
					ob.GetComponent<II_RICAR>().attak=false;
				}
				if(PlayerPrefs.GetInt("Attak2"+ob.GetComponent<II_RICAR>().id1)==1){
					ob.GetComponent<II_RICAR>().attak=true;
				}
				if(ob.GetComponent<II_RICAR>().pat.Length>1){
					ob.GetComponent<II_RICAR>().pat[0].gameObject.SetActive(false);
					ob.GetComponent<II_RICAR>().puti=PlayerPrefs.GetInt("Putf"+ob.GetComponent<II_RICAR>().id1);
					ob.GetComponent<II_RICAR>().pat[ob.GetComponent<II_RICAR>().puti].gameObject.SetActive(true);
				}
				ob.GetComponent<II_RICAR>().HP=PlayerPrefs.GetFloat("HPf"+ob.GetComponent<II_RICAR>().id1);
				ob.transform.position=new Vector3(PlayerPrefs.GetFloat("PositionXf"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("PositionYf"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("PositionZf"+ob.GetComponent<II_RICAR>().id1));
				ob.transform.rotation=new Quaternion(PlayerPrefs.GetFloat("RotationXf"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("RotationYf"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("RotationZf"+ob.GetComponent<II_RICAR>().id1),PlayerPrefs.GetFloat("RotationWf"+ob.GetComponent<II_RICAR>().id1));
			}
			ob.GetComponent<NavMeshAgent>().enabled=true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		//Сохранялка
		if(CnInputManager.GetButtonDown("Saves")){

			if(!ob.GetComponent<II_RICAR>().attak){
				attak=0;
			}
			if(ob.GetComponent<II_RICAR>().attak){
				attak=1;
			}
			// An inactive ob is saved as gone by storing id1 in its death key, which Start turns
			// back into SetActive(false).
			if(ob.activeInHierarchy){
				PlayerPrefs.SetInt("Mertvs"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().mertv1);
				if(ob.GetComponent<II_RICAR>().pat.Length>1){
				// Written only under the same pat.Length > 1 condition that the load uses.
				PlayerPrefs.SetInt("Put"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().puti);
				}
				PlayerPrefs.SetInt("Attak"+ob.GetComponent<II_RICAR>().id1,attak);
				PlayerPrefs.SetFloat("HPs"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().HP);
				PlayerPrefs.SetFloat("PositionXs"+ob.GetComponent<II_RICAR>().id1,ob.transform.position.x);
				PlayerPrefs.SetFloat("PositionYs"+ob.GetComponent<II_RICAR>().id1,ob.transform.position.y);
				PlayerPrefs.SetFloat("PositionZs"+ob.GetComponent<II_RICAR>().id1,ob.transform.position.z);
				PlayerPrefs.SetFloat("RotationXs"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.x);
				PlayerPrefs.SetFloat("RotationYs"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.y);
				PlayerPrefs.SetFloat("RotationZs"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.z);
				PlayerPrefs.SetFloat("RotationWs"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.w);
			}else{
				PlayerPrefs.SetInt("Mertvs"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().id1);
			}
			// Flushes the written keys to storage.
			PlayerPrefs.Save();
		}
		// Same as above for the second slot, with f-suffixed keys and "Attak2".
		if(CnInputManager.GetButtonDown("Savesd")){

			if(!ob.GetComponent<II_RICAR>().attak){
				attak2=0;
			}
			if(ob.GetComponent<II_RICAR>().attak){
				attak2=1;
			}
			if(ob.activeInHierarchy){
				PlayerPrefs.SetInt("Mertvf"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().mertv1);
				PlayerPrefs.SetInt("Attak2"+ob.GetComponent<II_RICAR>().id1,attak2);
				if(ob.GetComponent<II_RICAR>().pat.Length>1){
				PlayerPrefs.SetInt("Putf"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().puti);
				}
				PlayerPrefs.SetFloat("HPf"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().HP);
				PlayerPrefs.SetFloat("PositionXf"+ob.GetComponent<II_RICAR>().id1,ob.transform.position.x);
				PlayerPrefs.SetFloat("PositionYf"+ob.GetComponent<II_RICAR>().id1,ob.transform.position.y);
				PlayerPrefs.SetFloat("PositionZf"+ob.GetComponent<II_RICAR>().id1,ob.transform.position.z);
				PlayerPrefs.SetFloat("RotationXf"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.x);
				PlayerPrefs.SetFloat("RotationYf"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.y);
				PlayerPrefs.SetFloat("RotationZf"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.z);
				PlayerPrefs.SetFloat("RotationWf"+ob.GetComponent<II_RICAR>().id1,ob.transform.rotation.w);
			}else{
				PlayerPrefs.SetInt("Mertvf"+ob.GetComponent<II_RICAR>().id1,ob.GetComponent<II_RICAR>().id1);
			}
			PlayerPrefs.Save();
		}
	}
}
