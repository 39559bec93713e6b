/*
 * Applies a saved graphics level to this object's Terrain once at startup. The integer under
 * "Grafika:" selects one of six presets. A higher level raises the detail object distance and the
 * base map distance and lowers the heightmap pixel error, which gives finer terrain. For example,
 * level 0 gives 0, 65 and 100, and level 5 gives 50, 100 and 20.
 */
using UnityEngine;

public class dlyazemli : MonoBehaviour {

	// Use this for initialization

	void Start () {
		// A missing key reads as 0, which gives the lowest preset. Levels 0 and 1 set identical
		// values.
		if (PlayerPrefs.GetInt ("Grafika:") == 0) {
			gameObject.GetComponent<Terrain> ().detailObjectDistance = 0;
			gameObject.GetComponent<Terrain> ().basemapDistance = 65;
			gameObject.GetComponent<Terrain> ().heightmapPixelError = 100;
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 1) {
			gameObject.GetComponent<Terrain> ().detailObjectDistance = 0;
			gameObject.GetComponent<Terrain> ().basemapDistance = 65;
			gameObject.GetComponent<Terrain> ().heightmapPixelError = 100;
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 2) {
			gameObject.GetComponent<Terrain> ().detailObjectDistance = 5;
			gameObject.GetComponent<Terrain> ().basemapDistance = 70;
			gameObject.GetComponent<Terrain> ().heightmapPixelError = 50;
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 3) {
			gameObject.GetComponent<Terrain> ().detailObjectDistance = 10;
			gameObject.GetComponent<Terrain> ().basemapDistance = 75;
			gameObject.GetComponent<Terrain> ().heightmapPixelError = 50;
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 4) {
			gameObject.GetComponent<Terrain> ().detailObjectDistance = 30;
			gameObject.GetComponent<Terrain> ().basemapDistance = 80;
			gameObject.GetComponent<Terrain> ().heightmapPixelError = 25;
		}
		// Values outside 0 to 5 match no branch and leave the terrain's values unchanged.
		if (PlayerPrefs.GetInt ("Grafika:") == 5) {
			gameObject.GetComponent<Terrain> ().detailObjectDistance = 50;
			gameObject.GetComponent<Terrain> ().basemapDistance = 100;
			gameObject.GetComponent<Terrain> ().heightmapPixelError = 20;
		}
	}
}
