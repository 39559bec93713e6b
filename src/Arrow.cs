/*
 * Pins an arrow into whatever it hits, then clears and resets it ten seconds later. A hit freezes
 * its physics and makes its colliders triggers. It also parents the arrow to the struck object,
 * retags it and starts the timer. When the timer runs out, the arrow is hidden and its physics and
 * tags are restored so it can be fired again.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public GameObject caps;
	public bool tim;
	float timer=10f;
	Quaternion ds;

	// Use this for initialization
	void Start () {
	
		ds = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {


		if (tim == true) {
		
			timer-=Time.deltaTime;
		
		// Once the countdown started by a hit reaches zero, it is reset to 10 for the next hit.
		if (timer<=0){
		
				timer=10f;
				tim=false;
			
					gameObject.SetActive(false);
					gameObject.GetComponent<Rigidbody>().isKinematic=false;
					gameObject.GetComponent<BoxCollider>().isTrigger=false;
					caps.GetComponent<CapsuleCollider>().isTrigger=true;
					gameObject.tag="Arrow";
				caps.tag="Arrow";
				


				

		}
		}
	}

		
		

	void OnCollisionEnter(Collision Collision){
		if (Collision.collider.name != "GGs") {
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			gameObject.GetComponent<BoxCollider> ().isTrigger = true;
			caps.GetComponent<CapsuleCollider> ().isTrigger = true;
		
			
			// Each contact overwrites the position, so the arrow ends up at the last contact point
			// in the list.
			foreach (ContactPoint Contact in Collision.contacts) {		
				gameObject.transform.position = Contact.point;		
			}

			// Undoes any spin from the impact by reapplying the rotation stored in Start.
			transform.rotation = ds;
			

			gameObject.transform.parent = Collision.transform;
			gameObject.tag = "Leviy";
			caps.tag="Leviy";
			gameObject.GetComponent<AudioSource> ().Stop ();
			tim = true;
			transform.rotation = ds;
			

			
		}


	}



}
