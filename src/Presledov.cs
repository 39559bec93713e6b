/*
 * A movable target for an enemy, vrag. Each frame it sends vrag's NavMeshAgent to its own
 * position. It deletes itself once vrag is missing, dead (mertv not 0) or has vragi other than -1.
 * Bandos.Luchnik picks whether the II_LUCHNIK or the II_BANDIT component is read and written.
 */
using UnityEngine;
using UnityEngine.AI;

public class Presledov : MonoBehaviour {

	public GameObject vrag;


	// Use this for initialization
	void Start () {
		if(vrag==null || !vrag.GetComponent<Bandos>().Luchnik){
			if(vrag==null || vrag.GetComponent<II_BANDIT>().mertv!=0){
				Destroy(this.gameObject);
				return;
			}
		}
		if(vrag.GetComponent<Bandos>().Luchnik){
			if(vrag==null || vrag.GetComponent<II_LUCHNIK>().mertv!=0){
				Destroy(this.gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(vrag==null || !vrag.GetComponent<Bandos>().Luchnik){
			if(vrag==null || vrag.GetComponent<II_BANDIT>().mertv!=0){
				Destroy(this.gameObject);
				return;
			}
		}
		if(vrag.GetComponent<Bandos>().Luchnik){
			if(vrag==null || vrag.GetComponent<II_LUCHNIK>().mertv!=0){
				Destroy(this.gameObject);
				return;
			}
		}
		if(!vrag.GetComponent<Bandos>().Luchnik){
			if(vrag.GetComponent<II_BANDIT>().vragi!=-1){
				vrag.GetComponent<II_BANDIT>().bejit=false;
				Destroy(this.gameObject);
				return;
			}
		}
		if(vrag.GetComponent<Bandos>().Luchnik){
			if(vrag.GetComponent<II_LUCHNIK>().vragi!=-1){
				vrag.GetComponent<II_LUCHNIK>().bejit=false;
				Destroy(this.gameObject);
				return;
			}
		}
		vrag.GetComponent<NavMeshAgent>().SetDestination(this.gameObject.transform.position);
	}
	/// <summary>
	/// When vrag itself reaches the marker, the agent is stopped by zeroing its speed and bejit is
	/// cleared; "Oglyad" fires only if vragi is still -1.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.tag=="Bandit"){
			if(other.gameObject==vrag){
				// Destroy takes effect at the end of the frame, so the lines below still run.
				Destroy(this.gameObject);
				vrag.GetComponent<NavMeshAgent>().speed=0f;
				if(!vrag.GetComponent<Bandos>().Luchnik){
					vrag.GetComponent<II_BANDIT>().bejit=false;
					if(vrag.GetComponent<II_BANDIT>().vragi==-1){
						vrag.GetComponent<Animator>().SetTrigger("Oglyad");
					}
				}
				if(vrag.GetComponent<Bandos>().Luchnik){
					vrag.GetComponent<II_LUCHNIK>().bejit=false;
					if(vrag.GetComponent<II_LUCHNIK>().vragi==-1){
						vrag.GetComponent<Animator>().SetTrigger("Oglyad");
					}
				}
			}
		}
	}
}
