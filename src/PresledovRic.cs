/*
 * Does the same job as the marker for bandits, but for an II_RICAR owner tagged "Knight", and uses
 * mertv1 as the death check.
 */
using UnityEngine;
using UnityEngine.AI;

public class PresledovRic : MonoBehaviour {

	public GameObject vrag;


	// Use this for initialization
	void Start () {
		if(vrag==null || vrag.GetComponent<II_RICAR>().mertv1!=0){
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(vrag==null || vrag.GetComponent<II_RICAR>().mertv1!=0){
			Destroy(this.gameObject);
			return;
		}
		// Gives up and clears bejit as soon as the knight has a target (vragi not -1) or vto is
		// set.
		if(vrag.GetComponent<II_RICAR>().vragi!=-1 || vrag.GetComponent<II_RICAR>().vto){
			vrag.GetComponent<II_RICAR>().bejit=false;
				Destroy(this.gameObject);
				return;
		}
		vrag.GetComponent<NavMeshAgent>().SetDestination(this.gameObject.transform.position);
	}
	void OnTriggerEnter(Collider other) {
		if(other.tag=="Knight"){
			if(other.gameObject==vrag){
				Destroy(this.gameObject);
				vrag.GetComponent<NavMeshAgent>().speed=0f;
				vrag.GetComponent<II_RICAR>().bejit=false;
				if(vrag.GetComponent<II_RICAR>().vragi==-1){
					vrag.GetComponent<Animator>().SetTrigger("Oglyad");
				}
			}
		}
	}
}
