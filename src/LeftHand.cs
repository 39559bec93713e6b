using UnityEngine;

/// <summary>
/// Tells the player whether this hand is touching a "Poruchen" collider through gg_anim.mojn1.
/// </summary>
public class LeftHand : MonoBehaviour
{
	public GameObject player;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnTriggerEnter(Collider other)
	{ 
		if (other.tag == "Poruchen") {
			player.GetComponent<gg_anim> ().mojn1 = true;
		}
	}

	void OnTriggerExit(Collider other)
	{ 

		// Any exit clears mojn1, even while another "Poruchen" collider still overlaps.
		if (other.tag == "Poruchen") {
			player.GetComponent<gg_anim> ().mojn1 = false;
		}
	}
}
