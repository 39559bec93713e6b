/*
 * Sets up the camera from stored graphics settings and dims the scene inside a "Cave" trigger. In
 * Start, the far clip plane comes from "Dist:" for quality levels 0 to 5, and bloom is turned on
 * only at level 5. The trigger callbacks swap the ambient light and show or hide the incave
 * object. Each frame, Update sets the incaves image alpha from whether the torch is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Camerapersa : MonoBehaviour {
	public GameObject incave;
	public Image incaves; 
	public GameObject torch;
	// Use this for initialization
	void Start () {
	
		// For every level from 0 to 5, the far clip is "Dist:" times 100; for example, 3 gives
		// 300. A level outside 0 to 5 leaves the camera as it is.
		if (PlayerPrefs.GetInt ("Grafika:") == 0) {
			gameObject.GetComponent<Camera> ().far=PlayerPrefs.GetFloat ("Dist:")*100;
			GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;	

			
				}
				if (PlayerPrefs.GetInt ("Grafika:") == 1) {
				gameObject.GetComponent<Camera> ().far=PlayerPrefs.GetFloat ("Dist:")*100;
				GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;	

				
			}
				if (PlayerPrefs.GetInt ("Grafika:") == 2) {
				gameObject.GetComponent<Camera> ().far=PlayerPrefs.GetFloat ("Dist:")*100;
				GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;	

			}
				if (PlayerPrefs.GetInt ("Grafika:") == 3) {
				gameObject.GetComponent<Camera> ().far=PlayerPrefs.GetFloat ("Dist:")*100;
				GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;	

				
			}
				if (PlayerPrefs.GetInt ("Grafika:") == 4) {
				gameObject.GetComponent<Camera> ().far=PlayerPrefs.GetFloat ("Dist:")*100;
				GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;	

				
			}
				if (PlayerPrefs.GetInt ("Grafika:") == 5) {
				gameObject.GetComponent<Camera> ().far=PlayerPrefs.GetFloat ("Dist:")*100;
				GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = true;	
				
				
			}

				
	}
	
	// Update is called once per frame
	void Update () {
			// The alpha is only written while incave is active. A lit torch clears the overlay;
			// without one, the overlay sits at 0.3. The inequality checks skip writing a value
			// that is already set.
			if (torch.activeInHierarchy) {
			
			if (incaves.GetComponent<Image>().color.a !=0 && incave.activeInHierarchy) {
		
				Color col = incaves.GetComponent<Image>().color;
		
				col.a = 0f;
			
				incaves.GetComponent<Image>().color = col;

			}
		}


		if (!torch.activeInHierarchy) {
				 
			if (incaves.GetComponent<Image>().color.a !=0.3f && incave.activeInHierarchy) {
				
				Color col = incaves.GetComponent<Image>().color;
				
				col.a = 0.3f;
				
				incaves.GetComponent<Image>().color = col;

				
			}
		}


			
				}
        void OnTriggerEnter(Collider other){
		
			// Entering any collider named "Cave" sets all three ambient colours to a dark grey of
			// 0.1.
			if (other.name == "Cave") {
				RenderSettings.ambientEquatorColor = new Color (.1f, .1f, .1f);
				RenderSettings.ambientGroundColor = new Color (.1f, .1f, .1f);
				RenderSettings.ambientSkyColor = new Color (.1f, .1f, .1f);

				incave.SetActive (true);
				
			}

			
		}
		
		
		void OnTriggerExit(Collider other){
				
			// Leaving it restores the warmer ambient values of 0.37, 0.35 and 0.34.
			if (other.name == "Cave") {
				incave.SetActive (false);
				RenderSettings.ambientEquatorColor = new Color (.37f, .35f, .34f);
				RenderSettings.ambientGroundColor = new Color (.37f, .35f, .34f);
				RenderSettings.ambientSkyColor = new Color (.37f, .35f, .34f);
					
			}

			
		}
		

	

}
