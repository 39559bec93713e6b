/*
 * Switches one body part of vr between two states. In the animated state the Rigidbody is
 * kinematic and the collider is disabled or a trigger. In the physics state the body is
 * non-kinematic, the collider is solid and the layer is 0. Horse parts follow Smertlosh.umer and
 * padau, bandit parts follow the mertv of II_BANDIT or II_LUCHNIK, knight parts follow II_RICAR
 * mertv1, and player parts follow whether vr's Animator is active. The cube, sphere and caps flags
 * pick which collider is switched; all components are fetched once in Start.
 */
using UnityEngine;

public class Ragdollian : MonoBehaviour {
	public GameObject vr;
	public bool sphere;
	public bool caps;
	public bool cube;

	/// <summary>
	/// srab1 becomes true when the part goes to physics, and srab becomes true when it returns to
	/// kinematic; together with the isKinematic checks they keep each switch from running again
	/// every frame.
	/// </summary>
	private bool srab1=false;
	private bool srab=false;

	private bool bandit;
	private bool knight;
	public bool player;
	public bool horse;

	private bool luchn=false;
	private bool padal=false;

	private SphereCollider sc;
	private BoxCollider bc;
	private CapsuleCollider cc;

	private Rigidbody rb;

	Smertlosh slosh;
	II_LUCHNIK il;
	II_BANDIT ib;
	II_RICAR ir;
	Animator anim;
	Transform tr;
 
	// Use this for initialization
	void Start () {

		// Whether the owner is a bandit or a knight is decided once from vr's tag; luchn is also
		// read only here.
		if(vr.tag=="Bandit" && !bandit){
			bandit=true;
			luchn=vr.GetComponent<Bandos>().Luchnik;
		}
		if(vr.tag=="Knight" && !knight){
			knight=true;
		}
		if(cube){
			bc=this.gameObject.GetComponent<BoxCollider>();
		}
		if(sphere){
			sc=this.gameObject.GetComponent<SphereCollider>();
		}
		if(caps){
			cc=this.gameObject.GetComponent<CapsuleCollider>();
		}
		rb=this.gameObject.GetComponent<Rigidbody>();
		slosh=vr.GetComponent<Smertlosh>();
		il=vr.GetComponent<II_LUCHNIK>();
		ib=vr.GetComponent<II_BANDIT>();
		ir=vr.GetComponent<II_RICAR>();
		anim=vr.GetComponent<Animator>();
		tr=transform;

		if(horse){
			if(horse && !slosh.umer && !srab){
				if(cube){
					bc.enabled = false;
					bc.isTrigger=true;
				}
				if(sphere){
					sc.enabled = false;
					sc.isTrigger=true;
				}
				if(caps){
					cc.enabled = false;
					cc.isTrigger=true;
				}
				rb.isKinematic = true;

				srab1 = false;
				srab = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(horse){
			// A horse part goes back to kinematic only after a fall (padal) has ended and the
			// horse is not dead; a sphere part is also snapped to its parent's position and
			// rotation.
			if(horse && !slosh.umer && !srab && !slosh.padau && padal && !rb.isKinematic){
				if(cube){
					bc.enabled = false;
					bc.isTrigger=true;
				}
				if(sphere){
					sc.enabled = false;
					sc.isTrigger=true;
					tr.rotation=new Quaternion(tr.parent.rotation.x,tr.parent.rotation.y,tr.parent.rotation.z,tr.parent.rotation.w);
					tr.position=new Vector3(tr.parent.position.x,tr.parent.position.y,tr.parent.position.z);
				}
				if(caps){
					cc.enabled = false;
					cc.isTrigger=true;
				}
				rb.isKinematic = true;

				srab1 = false;
				srab = true;
				padal = false;
			}

			// && binds tighter than ||, so this fires for a dead horse not yet switched or for any
			// fall, and in both cases only while the body is still kinematic.
			if(horse && slosh.umer && !srab1 && rb.isKinematic || horse && slosh.padau && rb.isKinematic){
				if(cube){
					bc.enabled = true;
					bc.isTrigger=false;
				}
				if(sphere){
					sc.enabled = true;
					sc.isTrigger=false;
				}
				if(caps){
					cc.enabled = true;
					cc.isTrigger=false;
				}
				rb.isKinematic = false;
				gameObject.layer=0;

				srab1 = true;
				srab = false;
				// Remembers the fall so that the first block can restore the part once padau
				// clears.
				if(slosh.padau){
					padal=true;
				}
			}
		}
		if(bandit){
			// A living owner (mertv 0) with a simulated part is put back to kinematic; luchn picks
			// which component's mertv is read.
			if(luchn && il.mertv==0 && !srab && !rb.isKinematic || !luchn && ib.mertv==0 && !srab && !rb.isKinematic){
				if(cube){
					bc.enabled = false;
					bc.isTrigger=true;
				}
				if(sphere){
					sc.enabled = false;
					sc.isTrigger=true;
				}
				if(caps){
					cc.enabled = false;
					cc.isTrigger=true;
				}
				rb.isKinematic = true;

				srab1 = false;
				srab = true;
			}

			if(bandit && !luchn && ib.mertv!=0 && !srab1 && rb.isKinematic || bandit && luchn && il.mertv!=0 && !srab1 && rb.isKinematic){
				if(cube){
					bc.enabled = true;
					bc.isTrigger=false;
				}
				if(sphere){
					sc.enabled = true;
					sc.isTrigger=false;
				}
				if(caps){
					cc.enabled = true;
					cc.isTrigger=false;
				}
				rb.isKinematic = false;
				gameObject.layer=0;

				srab1 = true;
			}
		}

		if(knight){
			if(knight && ir.mertv1!=0 && !srab1 && rb.isKinematic){
				if(cube){
					bc.enabled = true;
					bc.isTrigger=false;
				}
				if(sphere){
					sc.enabled = true;
					sc.isTrigger=false;
				}
				if(caps){
					cc.enabled = true;
					cc.isTrigger=false;
				}
				rb.isKinematic = false;
				gameObject.layer=0;

				srab1 = true;
			}

			if(ir.mertv1==0 && !srab && !rb.isKinematic){
				if(cube){
					bc.enabled = false;
					bc.isTrigger=true;
				}
				if(sphere){
					sc.enabled = false;
					sc.isTrigger=true;
				}
				if(caps){
					cc.enabled = false;
					cc.isTrigger=true;
				}
				rb.isKinematic = true;

				srab1 = false;
				srab = true;
			}
		}

		if(player){
			if(!anim.isActiveAndEnabled && !srab1 && rb.isKinematic){
				if(cube){
					bc.enabled = true;
					bc.isTrigger=false;
				}
				if(sphere){
					sc.enabled = true;
					sc.isTrigger=false;
				}
				if(caps){
					cc.enabled = true;
					cc.isTrigger=false;
				}
				rb.isKinematic = false;

				srab1 = true;
			}

			// Unlike the other branches, the collider stays enabled here and only becomes a
			// trigger when the Animator is active again.
			if(anim.isActiveAndEnabled && !rb.isKinematic){
				if(cube){
					bc.enabled = true;
					bc.isTrigger=true;
				}
				if(sphere){
					sc.enabled = true;
					sc.isTrigger=true;
				}
				if(caps){
					cc.enabled = true;
					cc.isTrigger=true;
				}
				rb.isKinematic = true;

				srab1 = false;
				srab = true;
			}
		}
	}
}
