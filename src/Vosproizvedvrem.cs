/*
 * On its first active frame, restores normal game speed, then deactivates itself.
 */
using UnityEngine;

public class Vosproizvedvrem : MonoBehaviour {

	void Update () {
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}

}
