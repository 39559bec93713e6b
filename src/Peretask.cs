/*
 * Lets the player pick up a jointed ragdoll body within 3 units by pressing the Podbor button,
 * carry it first at Hand and then on Hips, and drop it with a second press. Update runs a state
 * machine over shared flags. A press sets rotate, which turns and walks the player toward the body
 * until aligned and within 1 unit, then sets the Animator bool GetMan and counts nakl down from
 * one second. At zero the limbs freeze, their colliders become triggers and the spine joint binds
 * to Hand for a timed hand phase, after which the body is parented to Hips in a fixed pose with
 * some limbs left loose. Limb positions and joint anchors captured once into signs and anchor are
 * written back at each transition, and the drop restores the original parent, physics and joint
 * bindings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects a fixed child layout. Child 0 has a CharacterJoint, BoxCollider and Rigidbody, and its
/// child 0 holds three children. Children 1 and 2 and the nested limbs each have a Rigidbody,
/// CharacterJoint and CapsuleCollider, and child 0/0/0/0 has a SphereCollider. The root needs a
/// Rigidbody and BoxCollider, and player needs gg_anim and Animator. Every index path below depends
/// on that layout, so reordering children changes which limb each value goes to.
/// </summary>
public class Peretask : MonoBehaviour {
	


	/// <summary>
	/// Scene parent from before any pickup. The drop reattaches the body here after it was moved
	/// under Hips.
	/// </summary>
	Transform parent;
	public GameObject player;
	public GameObject Hips;
	public GameObject Hand;
	Quaternion Neck;
	
	/// <summary>
	/// True from the moment the pickup countdown reaches zero until the next Podbor press drops the
	/// body. It also decides whether a Podbor press picks up or drops.
	/// </summary>
	bool vzyat;
	/// <summary>
	/// Set once the body is out of range and the message has been hidden, so the hide runs only
	/// once. It is cleared whenever the message is shown again in range.
	/// </summary>
	bool srab;
	/// <summary>
	/// Seconds left in the hand phase. It is set to 0.8 or 1 depending on which path started the
	/// pickup.
	/// </summary>
	float time;
	/// <summary>
	/// True during the hand phase. It is cleared when the body moves onto Hips, and the drop reads
	/// it to decide whether Neck holds a saved rotation.
	/// </summary>
	bool hand;
	/// <summary>
	/// Set by a Podbor press when nothing is held. It drives the approach each frame until a pickup
	/// clears it.
	/// </summary>
	bool rotate;
	/// <summary>
	/// The spine joint's connected body from before it was rebound to Hand. It is given back to the
	/// spine when the Hips pose is applied.
	/// </summary>
	Rigidbody forspine;
	/// <summary>
	/// The spine child's local position captured in Start, written back at the Hips pose and at the
	/// drop.
	/// </summary>
	Vector3 spines;
	/// <summary>
	/// The spine joint's connected anchor, read during pickup and written back when the Hips pose
	/// is applied.
	/// </summary>
	Vector3 spinej;
	/// <summary>
	/// Rest local positions of nine limb transforms, filled by the capture at the end of Update.
	/// The index order is listed there.
	/// </summary>
	public List<Vector3> signs;
	/// <summary>
	/// Connected anchors of the same nine limb joints, in the same index order as signs.
	/// </summary>
	public List<Vector3> anchor;
	/// <summary>
	/// Pickup countdown in seconds. The pickup press sets it to 1, either path reduces it once per
	/// frame, and the drop sets it to zero.
	/// </summary>
	float nakl;
	/// <summary>
	/// already marks the one-time capture of signs and anchor as done. busy is set when a pickup
	/// starts and cleared by the drop, which blocks the second pickup path in between.
	/// </summary>
	bool already,busy;
	/// <summary>
	/// Set by a drop and cleared by the next pickup press. While it is set, neither the hand phase
	/// nor the second pickup path runs.
	/// </summary>
	bool wasfin;
	// Use this for initialization
	void Start () {
		// With auto-configuration off, the spine joint keeps whatever connected anchor is assigned
		// to it. Rebinding its connected body to Hand and back therefore leaves the anchor under
		// this script's control.
		transform.GetChild(0).GetComponent<CharacterJoint>().autoConfigureConnectedAnchor = false;
		parent = transform.parent;
		// Read before any carry moves the spine, so it holds the scene's rest position.
		spines = transform.GetChild (0).transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Set when the first pickup path has already reduced nakl this frame. The second path then
		// skips its own step, so the countdown runs at one second per second.
		bool counted = false;
		// Hand phase, which runs from pickup until time runs out. wasfin stops it once the body
		// has been dropped, even if hand is still set.
		if (hand && vzyat && !wasfin) {
			time -= Time.deltaTime;
			// Hand phase over: restore the rest limb pose, then move the body onto Hips. For
			// example, with time = 0.8 at 60 frames a second, this branch runs after about 48
			// frames.
			if (time <= 0) {
				// Children 1 and 2 were not pinned during the hand phase, so they are reset here
				// with the others before the joint anchors are restored.
				transform.GetChild (1).transform.localPosition = signs [0];
				transform.GetChild (1).GetChild (0).transform.localPosition = signs [1];
				transform.GetChild (2).transform.localPosition = signs [2];
				transform.GetChild (2).GetChild (0).transform.localPosition = signs [3];
				transform.GetChild (0).GetChild (0).GetChild (1).transform.localPosition = signs [4];
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).transform.localPosition = signs [5];
				transform.GetChild (0).GetChild (0).GetChild (2).transform.localPosition = signs [6];
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).transform.localPosition = signs [7];
				transform.GetChild (0).GetChild (0).GetChild(0).GetChild(0).transform.localPosition = signs[8];

				// Anchors go back to the captured values, in the same index order as signs.
				transform.GetChild (1).GetComponent<CharacterJoint> ().connectedAnchor = anchor [0];
				transform.GetChild (1).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [1];
				transform.GetChild (2).GetComponent<CharacterJoint> ().connectedAnchor = anchor [2];
				transform.GetChild (2).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [3];
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CharacterJoint> ().connectedAnchor = anchor [4];
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [5];
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CharacterJoint> ().connectedAnchor = anchor [6];
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [7];
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [8];
				// Cleared first so this branch runs only once. The follow branch below stops as
				// well.
				hand = false;
				GetComponent <BoxCollider> ().isTrigger = true;
				// The pickup has already added a CharacterJoint to the root, but this also handles
				// the case where none exists. Either way, the joint ends up bound to Hips.
				if (gameObject.GetComponent<CharacterJoint>()) {
					GetComponent<CharacterJoint>().connectedBody = Hips.GetComponent<Rigidbody> ();
				} else {
					gameObject.AddComponent <CharacterJoint> ();
					GetComponent<CharacterJoint>().connectedBody = Hips.GetComponent<Rigidbody> ();
				}
				// Parented under Hips with zero local offset, so the body now follows Hips through
				// the hierarchy instead of being snapped to Hand each frame.
				transform.parent = Hips.transform;
				transform.localPosition = Vector3.zero;
				transform.localRotation = new Quaternion (90, 0, 0, 0);
				transform.GetChild (0).localRotation = new Quaternion (59.814f, 0, 0, 90);

				// The root, spine and both direct child limbs stay kinematic, so the fixed carry
				// pose holds while parented.
				GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild (0).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild (1).localRotation = new Quaternion (0.8f, 0, 0, 0.5f);
				transform.GetChild (1).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild (2).localRotation = new Quaternion (-80, 100 - 50, 170 - 100, -100);
				transform.GetChild (2).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).localRotation = new Quaternion (0.2f, 0, 0, 1);
				transform.GetChild (0).GetChild (0).GetChild (1).localRotation = Quaternion.identity;
				// Neck keeps the head's local rotation from before the carry pose overwrites it.
				// The drop branch puts it back, only once this pose was set (hand cleared).
				Neck = gameObject.transform.GetChild(0).GetChild(0).GetChild(0).localRotation;
				transform.GetChild (0).GetChild (0).GetChild (0).localRotation = new Quaternion (0.3f, 0.9f, 0.2f, -0.1f);
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild(0).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild(0).GetComponent<Rigidbody>().isKinematic = true;

				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CapsuleCollider>().isTrigger = true;
				// These limbs go back to physics with solid colliders, so they hang from their
				// joints while the rest of the body stays posed.
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CapsuleCollider>().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (2).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (1).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<SphereCollider> ().isTrigger = false;

				// The spine collider turns solid again, while the root collider stays a trigger
				// until the drop.
				transform.GetChild (0).GetComponent<BoxCollider> ().isTrigger = false;

				// The spine joint is bound back to its pre-pickup body, with the position and
				// anchor saved earlier, which undoes the Hand binding.
				transform.GetChild (0).GetComponent<CharacterJoint> ().connectedBody = forspine;
				transform.GetChild (0).transform.localPosition = spines;
				transform.GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = spinej;

			} else {
				// Each frame of the hand phase, the body snaps to the Hand position and takes only
				// the Hand's yaw, turned a further 90 degrees about y. The limb
				// positions are then pinned back to their captured values so the joints cannot
				// drift.
				transform.position = Hand.transform.position;
				transform.rotation = Quaternion.Euler (0, Hand.transform.eulerAngles.y + 90, 0);

				// Only the nested limbs are pinned here. Children 1 and 2 (signs[0] and signs[2])
				// are left free until the phase ends.
				transform.GetChild (1).GetChild (0).transform.localPosition = signs [1];
				transform.GetChild (2).GetChild (0).transform.localPosition = signs [3];
				transform.GetChild (0).GetChild (0).GetChild (1).transform.localPosition = signs [4];
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).transform.localPosition = signs [5];
				transform.GetChild (0).GetChild (0).GetChild (2).transform.localPosition = signs [6];
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).transform.localPosition = signs [7];
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).transform.localPosition = signs [8];
			}
		}
		// Approach phase, active from a pickup press until the pickup starts. The player is
		// steered toward the body each frame, while the angle and distance checks below decide
		// when counting begins.
		if (rotate) {
			// Turns the player's forward toward the body by at most 10 radians per second, for
			// example about 0.167 radians per frame at 60 frames a second. The zero magnitude
			// change keeps the direction unit length.
			Vector3 newDirection = Vector3.RotateTowards (player.transform.forward, this.transform.position - player.transform.position, 10f * Time.deltaTime, 0.0F);
			Quaternion targetRot = Quaternion.LookRotation (newDirection);
			// The player keeps turning and walking until the rotation y difference is within 0.07
			// (the player's rotation taken with the sign that faces targetRot, as q and -q are the
			// same turn) and the player is within 1 unit of the body.
			if (Mathf.Abs (targetRot.y - player.transform.rotation.y * Mathf.Sign (Quaternion.Dot (targetRot, player.transform.rotation))) > 0.07f || Vector3.Distance(transform.position,player.transform.position) > 1f) {
				// Slerp clamps t to the range 0 to 1, so with fixedDeltaTime at 0.002 or more the
				// factor 500 makes this a full jump each frame. The target keeps the player's x
				// and z and takes y and w from targetRot.
				player.transform.rotation = Quaternion.Slerp (player.transform.rotation, new Quaternion (player.transform.rotation.x, targetRot.y, player.transform.rotation.z, targetRot.w), Time.fixedDeltaTime * 500);
                // Moves the player a fixed fraction of the horizontal gap each frame, keeping its
                // height. With fixedDeltaTime at 0.02 that fraction is 0.05.
                player.transform.position = Vector3.Lerp(player.transform.position, new Vector3(transform.position.x, player.transform.position.y, transform.position.z), Time.fixedDeltaTime * 2.5f);
                // While steering, moveVector on gg_anim is set to forward, and Idle is triggered
                // if the base animator layer is not already in that state.
                player.GetComponent<gg_anim>().moveVector = Vector3.forward;
				if (!player.GetComponent<gg_anim> ().animator.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
					player.GetComponent<gg_anim> ().animator.SetTrigger ("Idle");
				}
			}
			// Rechecked after the steering above has moved the player, so the frame that brings
			// the player into the window can already start counting down.
			if (Mathf.Abs (targetRot.y - player.transform.rotation.y * Mathf.Sign (Quaternion.Dot (targetRot, player.transform.rotation))) <= 0.07f && Vector3.Distance(transform.position,player.transform.position) <= 1f) {
				// GetMan is set once on arrival. The check after it then passes in the same frame,
				// so counting starts at once.
				if (!player.GetComponent<Animator> ().GetBool ("GetMan")) {
					player.GetComponent<Animator> ().SetBool ("GetMan", true);
				}
				if (player.GetComponent<Animator>().GetBool("GetMan")) {
						nakl -= Time.deltaTime;
						counted = true;
						// Starting from nakl = 1 at 60 frames a second, this reaches zero after 60
						// counted frames.
						if (nakl <= 0) {
						// Pickup: freeze every limb and make all its colliders triggers, add a
						// root joint, bind the spine joint to Hand, then start a 0.8 second hand
						// phase.
						busy = true;
							rotate = false;
							vzyat = true;
							hand = true;
							GetComponent <BoxCollider> ().isTrigger = true;
							gameObject.AddComponent <CharacterJoint> ();
							time = 0.8f;
							transform.GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (0).GetComponent<BoxCollider> ().isTrigger = true;
							transform.GetChild (1).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (1).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (1).GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (2).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (2).GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (2).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (0).GetChild (0).GetChild (1).GetChild(0).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (0).GetChild (0).GetChild (2).GetChild(0).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
							transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
							transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<SphereCollider> ().isTrigger = true;

							// Snapped to Hand in this frame. The hand phase branch takes over from
							// the next frame.
							transform.position = Hand.transform.position;
							transform.rotation = Quaternion.Euler (0, Hand.transform.eulerAngles.y + 90, 0);

							// Saved before the spine joint is rebound to the Hand. The Hips branch
							// puts these values back.
							forspine = transform.GetChild (0).GetComponent<CharacterJoint> ().connectedBody;
							transform.GetChild (0).GetComponent<CharacterJoint> ().connectedBody = Hand.GetComponent<Rigidbody> ();
							spinej = transform.GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor;

						}
				}
			} 
		}
		// Everything below depends on how far the player is from the body. Three units is the
		// reach for Podbor presses and for the message.
		float dis = Vector3.Distance (player.transform.position, transform.position);
		if (dis <= 3) {
			// A press with nothing held starts the approach: rotate turns on, the drop latch
			// clears and the countdown resets to one second. Pressing again before pickup only
			// restarts the countdown.
			if (CnControls.CnInputManager.GetButtonDown ("Podbor") && !vzyat ) {
					rotate = true;
				wasfin = false;
				nakl = 1;
			} 
				else if (CnControls.CnInputManager.GetButtonDown("Podbor") && vzyat ) {
				// With nakl at zero, wasfin set and busy cleared, neither the hand phase nor the
				// second pickup path resumes after the drop.
				nakl = 0;
				wasfin = true;
					vzyat = false;
					busy = false;
					// The spine joint is bound to the root's own rigidbody, not to Hand or to
					// forspine.
					transform.GetChild (0).GetComponent<CharacterJoint> ().connectedBody = transform.GetComponent<Rigidbody> ();
					transform.GetChild (0).GetComponent<BoxCollider> ().isTrigger = false;


					// Rest positions and anchors are written back before physics is released, so
					// the limbs start falling from their captured pose.
					transform.GetChild (0).transform.localPosition = spines;
					transform.GetChild (1).transform.localPosition = signs [0];
					transform.GetChild (1).GetChild (0).transform.localPosition = signs [1];
					transform.GetChild (2).transform.localPosition = signs [2];
					transform.GetChild (2).GetChild (0).transform.localPosition = signs [3];
					transform.GetChild (0).GetChild (0).GetChild (1).transform.localPosition = signs [4];
					transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).transform.localPosition = signs [5];
					transform.GetChild (0).GetChild (0).GetChild (2).transform.localPosition = signs [6];
					transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).transform.localPosition = signs [7];
					transform.GetChild (0).GetChild (0).GetChild(0).GetChild(0).transform.localPosition = signs[8];

					transform.GetChild (1).GetComponent<CharacterJoint> ().connectedAnchor = anchor [0];
					transform.GetChild (1).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [1];
					transform.GetChild (2).GetComponent<CharacterJoint> ().connectedAnchor = anchor [2];
					transform.GetChild (2).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [3];
					transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CharacterJoint> ().connectedAnchor = anchor [4];
					transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [5];
					transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CharacterJoint> ().connectedAnchor = anchor [6];
					transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [7];
					transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor = anchor [8];


					if (!hand) gameObject.transform.GetChild(0).GetChild(0).GetChild(0).localRotation = Neck;
				// The message is shown again because the player is in range and nothing is held.
				player.GetComponent<gg_anim> ().Soobschenie.SetActive (true);
				GetComponent <BoxCollider> ().isTrigger = false;
				// Removing the root joint and restoring the scene parent detaches the body from
				// Hips. The root and all limbs then turn non-kinematic with solid colliders.
				Destroy (gameObject.GetComponent<CharacterJoint>());
				gameObject.transform.parent = parent;
				GetComponent<Rigidbody>().isKinematic = false;
				gameObject.transform.GetChild (0).GetComponent<Rigidbody>().isKinematic = false;
				gameObject.transform.GetChild (1).GetComponent<Rigidbody>().isKinematic = false;
				gameObject.transform.GetChild (2).GetComponent<Rigidbody>().isKinematic = false;

				gameObject.transform.GetChild (0).GetChild (0).GetChild (1).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				gameObject.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Rigidbody>().isKinematic = false;
				gameObject.transform.GetChild (0).GetChild (0).GetChild (0).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;

				gameObject.transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CapsuleCollider>().isTrigger = false;
				transform.GetChild (1).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (1).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (1).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (2).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (2).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (2).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = false;
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<Rigidbody> ().isKinematic = false;
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<SphereCollider> ().isTrigger = false;

					// Clearing GetMan lets the next approach set it again on arrival.
					player.GetComponent<Animator> ().SetBool ("GetMan", false);
					srab = false;
			} 
			// In range with nothing held, the message is turned on if it is hidden, and srab is
			// cleared so that leaving range hides it once.
			if (!vzyat && !player.GetComponent<gg_anim> ().Soobschenie.activeInHierarchy ) {
				if (!player.GetComponent<gg_anim> ().Soobschenie.activeInHierarchy) {
					player.GetComponent<gg_anim> ().Soobschenie.SetActive (true);
				}
				srab = false;
			}
		} else if (!srab) {
			if (player.GetComponent<gg_anim> ().Soobschenie.activeInHierarchy) {
				player.GetComponent<gg_anim>().Soobschenie.SetActive(false);
			}
			srab = true;
		}
		// Second path into the carry state. It fires only while the Animator bool GetMan is set,
		// this body was pressed (rotate), nothing has been picked up yet (busy), and no drop has
		// happened since the last press (wasfin). It uses a one second hand phase, while the path
		// above uses 0.8 seconds. Both count down the same nakl, once a frame (counted), and
		// whichever path reaches nakl <= 0 first sets busy, which keeps the other from starting again.
		if (player.GetComponent<Animator> ().GetBool ("GetMan") && rotate && !busy && !wasfin) {
			if (!counted) {
				nakl -= Time.deltaTime;
			}
			// Carries out the same freezing, trigger switch, root joint and spine rebinding as the
			// first path. Either path therefore leaves the body in the same carry state apart from
			// time.
			if (nakl <= 0) {
				busy = true;
				rotate = false;
				vzyat = true;
				hand = true;
				GetComponent <BoxCollider> ().isTrigger = true;
				gameObject.AddComponent <CharacterJoint> ();
				time = 1f;
				transform.GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (0).GetComponent<BoxCollider> ().isTrigger = true;
				transform.GetChild (1).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (1).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (1).GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (2).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (2).GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (2).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild(0).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild(0).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CapsuleCollider> ().isTrigger = true;
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
				transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<SphereCollider> ().isTrigger = true;
				forspine = transform.GetChild (0).GetComponent<CharacterJoint> ().connectedBody;
				transform.GetChild (0).GetComponent<CharacterJoint> ().connectedBody = Hand.GetComponent<Rigidbody> ();
				spinej = transform.GetChild (0).GetComponent<CharacterJoint> ().connectedAnchor;
				transform.position = Hand.transform.position;
				transform.rotation = Quaternion.Euler (0, Hand.transform.eulerAngles.y + 90, 0);
				
			}
		} 
		// One-time capture of the rest pose. It runs at the end of the first Update, before any
		// pickup can have moved a limb.
		if (!already) {
			// Both branches of each check add the same value, so each pass appends exactly one
			// entry per limb. Index order: 0 child 1, 1 its child, 2 child 2, 3 its child, 4 and 5
			// child 0/0/1 and its child, 6 and 7 child 0/0/2 and its child, 8 child 0/0/0/0.
			if (signs.Count == 1 && signs [0] != transform.GetChild (1).localPosition) {
				signs.Add (transform.GetChild (1).localPosition);
			} else {
				signs.Add (transform.GetChild (1).localPosition);
			}
			if (signs.Count == 2 && signs [1] != transform.GetChild (1).GetChild (0).localPosition) {
				signs.Add (transform.GetChild (1).GetChild (0).localPosition);
			} else {
				signs.Add (transform.GetChild (1).GetChild (0).localPosition);
			}
			if (signs.Count == 3 && signs [2] != transform.GetChild (2).localPosition) {
				signs.Add (transform.GetChild (2).localPosition);
			} else {
				signs.Add (transform.GetChild (2).localPosition);
			}
			if (signs.Count == 4 && signs [3] != transform.GetChild (2).GetChild (0).localPosition) {
				signs.Add (transform.GetChild (2).GetChild (0).localPosition);
			} else {
				signs.Add (transform.GetChild (2).GetChild (0).localPosition);
			}
			if (signs.Count == 5 && signs [4] != transform.GetChild (0).GetChild (0).GetChild (1).localPosition) {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (1).localPosition);
			} else {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (1).localPosition);
			}
			if (signs.Count == 6 && signs [5] != transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).localPosition) {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).localPosition);
			} else {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).localPosition);
			}
			if (signs.Count == 7 && signs [6] != transform.GetChild (0).GetChild (0).GetChild (2).localPosition) {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (2).localPosition);
			} else {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (2).localPosition);
			}
			if (signs.Count == 8 && signs [7] != transform.GetChild (0).GetChild (0).GetChild (2).GetChild(0).localPosition) {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).localPosition);
			} else {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).localPosition);
			}
			if (signs.Count == 9 && signs [8] != transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).localPosition) {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).localPosition);
			} else {
				signs.Add (transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).localPosition);
			}


			// Anchors are captured one entry per check, in the same nine-limb order as signs.
			if (anchor.Count == 1 && anchor [0] != transform.GetChild (1).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (1).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (1).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 2 && anchor [1] != transform.GetChild (1).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (1).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (1).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 3 && anchor [2] != transform.GetChild (2).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (2).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (2).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 4 && anchor [3] != transform.GetChild (2).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (2).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (2).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 5 && anchor [4] != transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 6 && anchor [5] != transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (1).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 7 && anchor [6] != transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 8 && anchor [7] != transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			}
			if (anchor.Count == 9 && anchor [8] != transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor) {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			} else {
				anchor.Add (transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetComponent<CharacterJoint>().connectedAnchor);
			}
			// Both lists must start empty. One pass then leaves each at 9 and ends the capture,
			// while any starting entry pushes a count past 9 so this test fails and the capture
			// runs again next frame.
			if (signs.Count == 9 && anchor.Count == 9) {
				already = true;
			}
		}
	}
}
