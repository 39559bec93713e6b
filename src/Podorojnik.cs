/*
 * A pickup that the player takes by standing in its trigger and pressing the "Podbor" button.
 * After a short delay it hides its Model, and it shows the Model again when a countdown ends. On
 * pickup it hands Model's transform to the player's gg_anim as targets and sets Ruka to 1, then
 * sets Ruka back to -1 when the Model hides. aga, pod and time are written to one of two
 * PlayerPrefs slots keyed by num and read back in Start.
 */
using UnityEngine;
using CnControls;

public class Podorojnik : MonoBehaviour {

	public GameObject Model;
	public float time=600f;
	public float podor=0.8f;

	/// <summary>
	/// Set to 1 at pickup and back to 0 when the countdown in time runs out; while it is 1, Update
	/// counts time down.
	/// </summary>
	private int aga;
	public int pod;
	public int ne;
	private bool tmss;
	private float tms=0.5f;
	public bool sobrin;
	private GameObject player;
	private bool ison;
	public int num;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Najato:")==1){
			aga=PlayerPrefs.GetInt("Agap:"+num);
			pod=PlayerPrefs.GetInt("Podp:"+num);

			time=PlayerPrefs.GetFloat("Timep:"+num);
			if(time<=0){
				Model.SetActive(true);
				time=600f;
				aga=0;
				pod=0;
			}else{
				if(pod==1){
					Model.SetActive(false);
				}
			}
		}
		// Runs after the first slot, so when both flags are 1 the second slot's values win. A
		// saved time of zero or less resets to a fresh, visible state.
		if(PlayerPrefs.GetInt("Najato1:")==1){
			aga=PlayerPrefs.GetInt("Agap1:"+num);
			pod=PlayerPrefs.GetInt("Podp1:"+num);

			time=PlayerPrefs.GetFloat("Timep1:"+num);
			if(time<=0){
				Model.SetActive(true);
				time=600f;
				aga=0;
				pod=0;
			}else{
				if(pod==1){
					Model.SetActive(false);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(ison&&CnInputManager.GetButtonDown("Podbor"))sobrin=true;
		if(sobrin){
			if(player.tag=="Player"){
				if(ison){
					if(pod==0){
						// The hide delay drops from 0.8 to 0.4 seconds when the item is at least
						// 0.7 above the player or the player is crouching; for example, item y 2.0
						// and player y 1.2 give 0.8, which is at least 0.7.
						if((transform.position.y-player.transform.position.y)>=0.7f || player.GetComponent<gg_anim>().curentState.IsName("Crouch")){
							podor=0.4f;
						}
						aga=1;
						pod=1;
						ne=1;
						player.GetComponent<gg_anim>().targets=Model.transform;
						player.GetComponent<gg_anim>().Ruka=1;
						sobrin=false;
					}
				}
			}
		}
		// The second sound plays 0.5 seconds after the Model is hidden, because tmss is only set
		// at hide time.
		if(tmss){
			tms-=Time.deltaTime;
			if(tms<=0){
				tmss=false;
				tms=0.5f;
				player.GetComponent<gg_anim>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anim>().audio[12],0.3f);
			}
		}
		if(aga==1){
			if(ne==1){
				podor-=Time.deltaTime;
				if(podor<=0){
					player.GetComponent<gg_anim>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anim>().audio[13],0.3f);
					Model.SetActive(false);
					ne=0;
					podor=0.8f;
					tmss=true;
					player.GetComponent<gg_anim>().Ruka=-1;
				}
			}
			time-=Time.deltaTime;
			if(time<=0){
				Model.SetActive(true);
				time=600f;
				aga=0;
				pod=0;
			}
		}

		//Сохранялка
		if(CnInputManager.GetButtonDown("Saves")){
			PlayerPrefs.SetInt("Agap:"+num,aga);
			PlayerPrefs.SetInt("Podp:"+num,pod);

			PlayerPrefs.SetFloat("Timep:"+num,time);

			PlayerPrefs.Save();
		}
		if(CnInputManager.GetButtonDown("Savesd")){
			PlayerPrefs.SetInt("Agap1:"+num,aga);
			PlayerPrefs.SetInt("Podp1:"+num,pod);

			PlayerPrefs.SetFloat("Timep1:"+num,time);

			PlayerPrefs.Save();
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag=="Player"){
			ison=true;
			player=other.gameObject;
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag=="Player"){
			ison=false;
		}
	}
}
