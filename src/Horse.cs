/*
 * Runs a rideable horse. Update reads CnInputManager buttons and axes so a nearby player can mount
 * or dismount by holding "Podbor", and so the rider can steer, gallop, jump and attack. It also
 * applies fall damage, slope falls, death, ground alignment and gravity, and keeps two PlayerPrefs
 * save slots. FixedUpdate advances the jump timer and lifts, then lowers, the mounted rider along
 * the jump. State is shared both ways with the player's gg_anim and Animator and with the Horse
 * component on dr, whose fields this class writes directly; setting mojk on a Horse suspends its
 * Update body. Most delays are float timers decremented by Time.deltaTime and reset to their start
 * values when they reach zero.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using UnityEngine.Advertisements;

/// <summary>
/// Expects horse to carry an Animator, a CharacterController, a BoxCollider and a Smertlosh. The
/// player object needs an Animator, a CharacterController, gg_anim, FootIK and player components,
/// and hna needs a Stoyat, because all of these are fetched with GetComponent while Update runs.
/// </summary>
public class Horse : MonoBehaviour {
	/// <summary>
	/// The object that is moved, rotated, tagged and re-layered, and whose Animator and
	/// CharacterController Start caches.
	/// </summary>
	public GameObject horse;
	/// <summary>
	/// Shown only while mounted, together with Zdor's HP fill. Its active state also serves as the
	/// previous mounted state, so the layer changes only on a transition.
	/// </summary>
	public GameObject panzd;

	/// <summary>
	/// Health on a scale where 1 fills the HP images. Fall damage lowers it and a load restores it
	/// from PlayerPrefs. At 0 or below, the death branch runs and the large HP &gt; 0 block is
	/// skipped.
	/// </summary>
	public float HP = 1;

	public Image Zdor;
	/// <summary>
	/// Hidden on death, along with both prompts and Dihan.
	/// </summary>
	public GameObject UI;
	public Image UIHP;

	/// <summary>
	/// While unmounted, the nick and HP overlays swap depending on bilud; while mounted, both are
	/// hidden.
	/// </summary>
	public GameObject UINICK;
	public GameObject UIhp;

    /// <summary>
    /// Seat markers. point1 is used when mounting a player whose oruj is non-zero or whose fvz is
    /// 1. point is used otherwise, and for the delayed placement after mounting.
    /// </summary>
    public GameObject point;
    public GameObject point1;

    /// <summary>
    /// Soobh is the hold prompt shown while a mount or dismount hold is in progress, with shk as
    /// its progress fill. Soobhen is shown while an unmounted player is inside the trigger.
    /// </summary>
    public GameObject Soobh;
    public GameObject Soobhen;

    public GameObject Dihan;
    /// <summary>
    /// Hips gives the position the horse is placed at when a fall ends.
    /// </summary>
    public Transform Hips;
    public Transform spina;

    /// <summary>
    /// First seating delay after a mount, 0.2 s, before the sads stage starts.
    /// </summary>
    private float time = 0.2f;
	/// <summary>
	/// Second seating delay, 0.5 s. When it ends, sda is set and the rider is repositioned.
	/// </summary>
	private float timse = 0.5f;
    /// <summary>
    /// Jump timer. It is set to 1 when a jump starts and counted down in FixedUpdate. Gravity
    /// resumes for a jumping horse once it is 0.2 or less.
    /// </summary>
    private float pr = 1;
    /// <summary>
    /// After an Udar press, 1 s passes before ud clears. It is counted only while the rider's hud
    /// is false.
    /// </summary>
    private float timed = 1f;

    /// <summary>
    /// Cooldown after a jump ends; it blocks a new jump for 0.5 s.
    /// </summary>
    private float ojd = 0.5f;

    /// <summary>
    /// Remaining hold time to dismount. shk shows 1 - slez*2, so 0.5 reads empty and 0.25 reads
    /// half full. It must equal exactly 0.5 for the steering seat snap to apply.
    /// </summary>
    private float slez = 0.5f;

    /// <summary>
    /// Remaining hold time to mount, with the same 0.5 start and fill formula as slez. It is public
    /// because other Horse instances reset it through dr.
    /// </summary>
    public float zal = 0.5f;

    /// <summary>
    /// Length of the lockout after mounting or dismounting (perez), 0.5 s.
    /// </summary>
    private float rest = 0.5f;

    /// <summary>
    /// Delay after Podbor is released before moj clears, 0.5 s.
    /// </summary>
    private float sg = 0.5f;

    /// <summary>
    /// Time after a throw or dismount before the horse's BoxCollider and CharacterController are
    /// switched back on, 0.7 s.
    /// </summary>
    public float sprs = 0.7f;

    /// <summary>
    /// Counted down while bilud is true; bilud clears once it reaches zero.
    /// </summary>
    public float udar = 2;

	public Image shk;

	public GameObject dr;
	public GameObject cb;

	public Animator animator;

	/// <summary>
	/// Holds input in local axes, then the camera-relative direction used for turning. Its y
	/// carries gravityforce before the vertical Move.
	/// </summary>
	public Vector3 moveVector;

	/// <summary>
	/// Set by OnTriggerEnter, or copied in from another Horse while mounting. It must be assigned
	/// before the HP &gt; 0 block runs, since most steps there call GetComponent on it.
	/// </summary>
	public GameObject player;

	/// <summary>
	/// Shown whenever the horse can be mounted, and hidden on mount.
	/// </summary>
	public GameObject icon;

	/// <summary>
	/// When true, Update skips its whole body. Another Horse sets it through dr while a player
	/// stands in that horse's trigger or mounts it. It is cleared on dismount or trigger exit.
	/// </summary>
	public bool mojk;

	/// <summary>
	/// 1 while a rider is on, 0 otherwise. It chooses the layer, tag, panel and UI, and gates the
	/// block that holds all riding input.
	/// </summary>
	public int zalez = 0;

	/// <summary>
	/// 1 when the last steering read had non-zero input. It enables forward movement, rider height
	/// tracking, the seat snap and the Nakl trigger.
	/// </summary>
	private int dvig = 0;
	/// <summary>
	/// 1 while galloping, which moves the horse at speed 8 instead of 4. Uskoren toggles it, and it
	/// is saved with each slot.
	/// </summary>
	private int uskor = 0;

	private CharacterController cc;

	/// <summary>
	/// Vertical speed from Gravity: -1 on the ground, and falling by 20 per second in the air.
	/// </summary>
	private float gravityforce;

	/// <summary>
	/// True while a Player-tagged collider is inside the trigger. Mounting requires it.
	/// </summary>
	public bool vzon = false;

	/// <summary>
	/// Set when a mount, dismount or throw happens, and cleared at the end of Update, so the
	/// opposite hold action cannot fire in the same frame.
	/// </summary>
	public bool sek;

	public bool bok = false;

	/// <summary>
	/// Height offset of the seated rider above the horse's origin.
	/// </summary>
	public float viso;

	/// <summary>
	/// Two-stage seating after a mount: sad runs time, then sads runs timse, then sda is set.
	/// </summary>
	bool sad = false;
	bool sads = false;

	public float povorot;



	/// <summary>
	/// While true and not jumping, the rider's y is pinned to horse y + viso on every frame.
	/// </summary>
	private bool sda = false;

	private bool prig;

	/// <summary>
	/// Attack state after Udar. It keeps Gallop on until timed runs out.
	/// </summary>
	private bool ud;

	private bool ojid;

	/// <summary>
	/// Lockout after a mount or dismount. Both hold actions require it to be false.
	/// </summary>
	private bool perez;

	/// <summary>
	/// Also blocks both hold actions. It is set on mount or dismount and cleared sg seconds after
	/// Podbor is released, so the button must be let go before the next hold counts.
	/// </summary>
	private bool moj;

	/// <summary>
	/// Suffix of every PlayerPrefs key here, so several horses keep separate saves.
	/// </summary>
	public int nomer;

	/// <summary>
	/// Set after a load restores a mounted rider, which stops further loads. An unmounted load
	/// leaves it false, so that load is applied again on each frame while the flag key stays 1.
	/// </summary>
	private bool srobi;

	private bool sfg;

	public bool sprig;

	/// <summary>
	/// While true and unmounted, the HP bar replaces the nick overlay.
	/// </summary>
	public bool bilud;


    float fallDamageCoef = 0.02f; // коэффициент урона при падении
    float velocityLimit = -9; // минимальная скорость при которой был бы нанесен урон
    /// <summary>
    /// Vertical velocity from the last airborne frame, read on landing. Example: landing at -15
    /// gives damage 15 * 0.02 = 0.3, which takes HP from 1 to 0.7, and a mounted rider loses 0.15.
    /// </summary>
    private float lastVelocity;

	/// <summary>
	/// Fall flag mirrored to Smertlosh and copied to dr. It is true only during the first pad
	/// seconds of a fall.
	/// </summary>
	public bool padau;

	public float angle;

	public bool vrement;

	public float vremnn;

	/// <summary>
	/// A whole fall is in progress. The horse stays frozen for pad + pads seconds, 3 s with the
	/// defaults.
	/// </summary>
	private bool padanu;


	/// <summary>
	/// First and second fall phases. They are reset to 2 and 1 when a fall ends.
	/// </summary>
	public float pad = 2f;


    public float pads = 1f;


	/// <summary>
	/// A 0.5 s window after Gallop is switched off or Nakl fires, during which Nakl is not
	/// triggered again.
	/// </summary>
	bool pere;
	float pereh;

	/// <summary>
	/// While moving, the rider's y follows this transform's y minus 1.35.
	/// </summary>
	public Transform jopa;
	/// <summary>
	/// Local x and z the rider is snapped to while steering.
	/// </summary>
	public float pointchis;
	public float pointchis2;
	/// <summary>
	/// Forward movement happens only while its Stoyat.hn is false.
	/// </summary>
	public GameObject hna;

    // Use this for initialization
    void Start () {
		// Components come from horse, not from this GameObject. cc is used by Update, Gravity and
		// the fall code, all of which run after Start.
		animator = horse.GetComponent<Animator> ();
		cc = horse.GetComponent<CharacterController> ();

	}
	
	// Update is called once per frame
	void Update () {
		// Suspended while another Horse has set mojk on this one.
		if (!mojk) {
			// Mounted uses layer 13 and unmounted uses layer 9. The panel check makes each switch
			// happen once per transition.
			if (zalez == 1) {
				if (!panzd.activeInHierarchy) {
					panzd.SetActive (true);
					horse.layer = 13;
				}
				Zdor.fillAmount = HP;
			} else {
				if (panzd.activeInHierarchy) {
					panzd.SetActive (false);
					horse.layer = 9;
				}
			}
				// The "Krov" tag marks a mounted horse, and "Untagged" marks a free one. The
				// comparisons avoid reassigning the tag on every frame.
				if (zalez == 1 && horse.tag != "Krov") {
					horse.tag = "Krov";
				}
				if (zalez == 0 && horse.tag != "Untagged") {
					horse.tag = "Untagged";
				}
			// Death: the horse's animation, controller and collider are switched off and
			// Smertlosh.umer is set. This repeats on every frame HP stays at or below 0, and the
			// rider is thrown only if still mounted.
			if (HP <= 0) {
				horse.tag = "Untagged";
				animator.enabled = false;
				cc.enabled = false;
				horse.GetComponent<BoxCollider> ().enabled = false;
				UIHP.fillAmount = 0;
				horse.GetComponent<Smertlosh> ().umer = true;

					UI.SetActive(false);

					                 Soobh.SetActive (false);
                                     Soobhen.SetActive (false);
                                     Dihan.SetActive(false);

					// The throw sequence is repeated for falls, steep slopes and moving dismounts.
					// The rider gets the collapse pose (Downs, slosh), a standing capsule of
					// height 1.7 and radius 0.3, FootIK off, and is unparented. Of the two centre
					// assignments, the second one, 0.9355, is the one that remains. The horse then
					// returns to the unmounted state with the perez and moj lockouts set.
					if (zalez == 1) {
						if (uskor == 1) {
							animator.SetBool ("Run", false);
							player.GetComponent<Animator> ().SetBool ("Slezanie", true);
						}
						player.GetComponent<gg_anim> ().animator.SetFloat ("Speed", 0, 0.1f, Time.deltaTime);
						player.GetComponent<gg_anim> ().animator.SetFloat ("Direction", 0, 0.1f, Time.deltaTime);
						player.GetComponent<gg_anim> ().padau = true;
						player.GetComponent<gg_anim> ().prisel = 0;
						player.GetComponent<gg_anim> ().cc.height = 1.7f;
						player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().radius = 0.3f;
						player.GetComponent<gg_anim> ().cc.center = new Vector3 (0f, 1.1f, 0f);
						player.GetComponent<gg_anim> ().zah = 0;
						player.GetComponent<gg_anim> ().uskor = 0;
						player.GetComponent<gg_anim> ().animator.SetBool ("Downs", true);
						player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().center = new Vector3 (0f, 0.9355f, 0f);
						player.GetComponent<gg_anim> ().gameObject.GetComponent<FootIK> ().enabled = false;
						player.GetComponent<Animator> ().SetTrigger ("slosh");
						sprig = true;
						moveVector = Vector3.zero;
						player.transform.rotation = new Quaternion (0f, player.transform.rotation.y, 0f, player.transform.rotation.w);
						dvig = 0;
						sek = true;
						icon.SetActive (true);
						zalez = 0;
						player.GetComponent<gg_anim> ().horse = false;
						player.transform.parent = null;
						sda = false;
						slez = 0.5f;
						perez = true;
						moj = true;
						player.GetComponent<gg_anim> ().pad = 2.5f;
						animator.SetFloat ("Speed", 0, 0, Time.deltaTime);
						animator.SetFloat ("Direction", 0, 0, Time.deltaTime);

						                 Soobhen.SetActive (false);
                                         Soobh.SetActive (false);

						        uskor = 0;
					}


			}


			// Everything below needs the horse alive and player assigned.
			if (HP > 0) {
				
					
				
				// While a player is in range and unmounted, the prompt shows and the Horse on dr
				// is suspended. Because zal, perez and moj are members of the same class, dr's
				// hold state can be reset here, which happens unless the player's layer 2 is
				// playing archerHorseGetOff.
				if (vzon == true && zalez == 0) {
					if (zalez == 0) {
						                     Soobhen.SetActive (true);
					}
					dr.GetComponent<Horse> ().mojk = true;
					if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName("archerHorseGetOff")) {
						dr.GetComponent<Horse> ().zal = 0.5f;
						dr.GetComponent<Horse> ().perez = false;
						dr.GetComponent<Horse> ().moj = false;
						if (zalez == 0) {
							icon.SetActive (true);
						}
					}
				}

				horse.GetComponent<Smertlosh> ().padau = padau;
				UIHP.fillAmount = HP;

				// lastVelocity is recorded only while airborne, so on the first grounded frame it
				// is the speed just before impact. Damage applies only below velocityLimit, and
				// lastVelocity is zeroed so one landing counts once.
				if (cc.isGrounded) {

					if (lastVelocity < velocityLimit)
					{
						float damage = -lastVelocity * fallDamageCoef;
						HP -= damage;
						lastVelocity = 0;

						padau = true;
						padanu = true;
						
					
							
						
						// The rider is thrown only if actually mounted; below, the rider's pad is
						// set where horse is cleared.
						if (player.GetComponent<gg_anim> ().horse == true) {
							if (uskor == 1) {
								animator.SetBool ("Run", false);
								player.GetComponent<Animator> ().SetBool ("Slezanie", true);
							}
							player.GetComponent<gg_anim> ().HP -= damage/2;
							player.GetComponent<gg_anim> ().padau = true;
							player.GetComponent<gg_anim> ().prisel = 0;
							player.GetComponent<gg_anim> ().cc.height = 1.7f;
							player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().radius = 0.3f;
							player.GetComponent<gg_anim> ().cc.center = new Vector3 (0f, 1.1f, 0f);
							player.GetComponent<gg_anim> ().zah = 0;
							player.GetComponent<gg_anim> ().uskor = 0;
							player.GetComponent<gg_anim> ().animator.SetBool ("Downs", true);
							player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().center = new Vector3 (0f, 0.9355f, 0f);
							player.GetComponent<gg_anim> ().gameObject.GetComponent<FootIK> ().enabled = false;
							player.GetComponent<Animator> ().SetTrigger ("slosh");
						}
						// The horse-side reset runs even without a rider; each rider-side step
						// first checks gg_anim.horse.
						sprig = true;
						moveVector = Vector3.zero;
						if (player.GetComponent<gg_anim> ().horse == true) {
							player.transform.rotation = new Quaternion (0f, player.transform.rotation.y, 0f, player.transform.rotation.w);
						}
						dvig = 0;
						sek = true;
						icon.SetActive (true);
						zalez = 0;
						if (player.GetComponent<gg_anim> ().horse == true) {
							player.GetComponent<gg_anim> ().pad = 2.5f;
							player.GetComponent<gg_anim> ().horse = false;
							player.transform.parent = null;
						}
						sda = false;
						slez = 0.5f;
						perez = true;
						moj = true;
						animator.SetFloat ("Speed", 0, 0, Time.deltaTime);
						animator.SetFloat ("Direction", 0, 0, Time.deltaTime);

						                 Soobhen.SetActive (false);
                                         Soobh.SetActive (false);

						uskor = 0;
						animator.SetBool ("Run", false);

					}

					
				} else {
					
					// Updated only in the air, so a landing still sees the last falling speed.
					lastVelocity = cc.velocity.y;
				}
			


	
					
				// Fall sequence. For pad (2 s) the horse is frozen with padau true. For pads (1 s)
				// it stays frozen with padau false. Then it is placed at Hips, its components come
				// back on and both timers reset. dr receives the same flags each frame, and this
				// HP at the end.
				if (padanu == true) {
					

					animator.enabled = false;
					cc.enabled = false;
					transform.position = transform.position;
					pad -= Time.deltaTime;
					horse.GetComponent<BoxCollider> ().enabled = false;
					dr.GetComponent<Horse> ().padanu = padanu;
					dr.GetComponent<Horse> ().padau = padau;
					if (pad <= 0) {
						pads -= Time.deltaTime;
						padau = false;
						dr.GetComponent<Horse> ().padanu = padanu;
						dr.GetComponent<Horse> ().padau = padau;
						if (pads <= 0) {
							// The horse is moved to Hips before its animator and controller are
							// turned back on.
							horse.transform.position = Hips.position;
							animator.enabled = true;
							pads = 1f;
							pad = 2f;
							cc.enabled = true;
							padanu = false;
							horse.GetComponent<BoxCollider> ().enabled = true;
							dr.GetComponent<Horse> ().HP = HP;
							dr.GetComponent<Horse> ().padanu = false;
							dr.GetComponent<Horse> ().padau = false;
							dr.GetComponent<Horse> ().pads = 1;
							dr.GetComponent<Horse> ().pad = 2;
						}
					}
				}


				// The ray starts 0.3 above the origin and is 0.6 long, so it finds ground up to
				// 0.3 below the horse. A Grass slope steeper than 45 degrees starts a fall; for
				// example, a 50-degree normal triggers it and a 40-degree one does not.
				RaycastHit hit;
				if(Physics.Raycast(horse.transform.position + new Vector3(0,0.3f,0), -Vector3.up, out hit, 0.6f))
				{ 
					angle = Vector3.Angle(hit.normal, Vector3.up);
					if (angle > 45 && hit.collider.tag == "Grass") {
						player.GetComponent<gg_anim> ().curentState = player.GetComponent<gg_anim> ().animator.GetCurrentAnimatorStateInfo (0);
						// Skipped while the rider's base layer is already in Downs, so a collapse
						// in progress is not restarted.
						if (!player.GetComponent<gg_anim> ().curentState.IsName ("Downs")) {
							// With no fall already running, a mounted rider is thrown and the
							// horse reset. padau and padanu are set either way, which starts or
							// continues the fall.
							if (padanu == false) {
								if (player.GetComponent<gg_anim>().horse == true) {   if (uskor == 1) {
									animator.SetBool ("Run", false);
									player.GetComponent<Animator> ().SetBool ("Slezanie", true);
								}
								player.GetComponent<Animator> ().SetTrigger ("slosh");
								player.GetComponent<gg_anim> ().padau = true;
								player.GetComponent<gg_anim> ().prisel = 0;
								player.GetComponent<gg_anim> ().cc.height = 1.7f;
								player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().radius = 0.3f;
								player.GetComponent<gg_anim> ().cc.center = new Vector3 (0f, 1.1f, 0f);
								player.GetComponent<gg_anim> ().zah = 0;
								player.GetComponent<gg_anim> ().uskor = 0;
								player.GetComponent<gg_anim> ().animator.SetBool ("Downs", true);
								player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().center = new Vector3 (0f, 0.9355f, 0f);
								player.GetComponent<gg_anim> ().gameObject.GetComponent<FootIK> ().enabled = false;
								}
								sprig = true;
								moveVector = Vector3.zero;
								if (player.GetComponent<gg_anim> ().horse == true) {
									player.transform.rotation = new Quaternion (0f, player.transform.rotation.y, 0f, player.transform.rotation.w);
								}
								dvig = 0;
								sek = true;
								icon.SetActive (true);
								zalez = 0;
								if (player.GetComponent<gg_anim> ().horse == true) {
									player.GetComponent<gg_anim> ().pad = 2.5f;
									player.GetComponent<gg_anim> ().horse = false;
									player.transform.parent = null;
								}
								sda = false;
								slez = 0.5f;
								perez = true;
								moj = true;
								animator.SetFloat ("Speed", 0, 0, Time.deltaTime);
								animator.SetFloat ("Direction", 0, 0, Time.deltaTime);

								                 Soobhen.SetActive (false);
                                                 Soobh.SetActive (false);

								uskor = 0;
								animator.SetBool ("Run", false);
							}
								padau = true;
								padanu = true;
						}
					}
				}

				// Releasing Podbor starts the sg countdown. After 0.5 s it clears moj, which
				// re-enables the hold actions.
				if (CnInputManager.GetButtonUp ("Podbor") == true) {
					sfg = true;
				}

				if (sfg == true) {
					sg -= Time.deltaTime;
					if (sg <= 0) {
						sg = 0.5f;
						moj = false;
						sfg = false;
					}
				}

				// After a throw or dismount, the horse's collider and controller come back on once
				// sprs runs out.
				if (sprig == true) {
					sprs -= Time.deltaTime;
					if (sprs <= 0) {
						sprs = 0.7f;
						sprig = false;
						horse.GetComponent<BoxCollider> ().enabled = true;
						horse.GetComponent<CharacterController> ().enabled = true;
					}
				}


				// Slot 0 save. Rotation stores the raw x, y, z and w of the quaternion.
				if (CnInputManager.GetButtonDown ("Saves") == true) {
					// zalez and uskor are saved only when player is set. Position and HP are
					// written regardless, and PlayerPrefs.Save writes them to storage.
					if (player != null) {
						PlayerPrefs.SetInt ("Zalez:" + nomer, zalez);
						PlayerPrefs.SetInt ("Uskorl:" + nomer, uskor);
					}
					PlayerPrefs.SetFloat ("PositionXl:" + nomer, horse.transform.position.x);
					PlayerPrefs.SetFloat ("PositionYl:" + nomer, horse.transform.position.y);
					PlayerPrefs.SetFloat ("PositionZl:" + nomer, horse.transform.position.z);
					PlayerPrefs.SetFloat ("RotationXl:" + nomer, horse.transform.rotation.x);
					PlayerPrefs.SetFloat ("RotationYl:" + nomer, horse.transform.rotation.y);
					PlayerPrefs.SetFloat ("RotationZl:" + nomer, horse.transform.rotation.z);
					PlayerPrefs.SetFloat ("RotationWl:" + nomer, horse.transform.rotation.w);
					PlayerPrefs.SetFloat ("HPhu:" + nomer, HP);
					PlayerPrefs.Save();
				}
 
				// Applied while the "Najato:" key is 1; nothing here resets that key. Missing keys
				// read as 0, so loading an unsaved slot gives HP 0 and a zero position.
				if (PlayerPrefs.GetInt ("Najato:") == 1) {
					if (srobi == false) {
						zalez = PlayerPrefs.GetInt ("Zalez:" + nomer);
						uskor = PlayerPrefs.GetInt ("Uskorl:" + nomer);
						HP = PlayerPrefs.GetFloat ("HPhu:" + nomer);
						horse.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PositionXl:" + nomer), PlayerPrefs.GetFloat ("PositionYl:" + nomer), PlayerPrefs.GetFloat ("PositionZl:" + nomer));
						horse.transform.rotation = new Quaternion (PlayerPrefs.GetFloat ("RotationXl:" + nomer), PlayerPrefs.GetFloat ("RotationYl:" + nomer), PlayerPrefs.GetFloat ("RotationZl:" + nomer), PlayerPrefs.GetFloat ("RotationWl:" + nomer));
						// Gallop and Run follow the loaded uskor. The non-gallop case also opens
						// the pere window.
						if (uskor == 1) {
							player.GetComponent<Animator> ().SetBool ("Gallop", true);
							animator.SetBool ("Run", true);
						} else {
							player.GetComponent<Animator> ().SetBool ("Gallop", false);
							pere = true;
							pereh = 0.5f;
							animator.SetBool ("Run", false);
						}
						// A mounted load reseats the rider: the szal trigger fires, the rider's
						// controller and FootIK go off, and the rider is parented to the horse.
						if (zalez == 1) {
							player.GetComponent<Animator> ().SetTrigger ("szal");
							player.GetComponent<gg_anim> ().horse = true;
							player.GetComponent<CharacterController> ().enabled = false;
							player.GetComponent<FootIK> ().enabled = false;
							player.transform.parent = horse.transform;
							srobi = true;
						}
					}

				}
					
				// Slot 1 mirrors slot 0 with "1"-suffixed keys and "HPhus:" for HP. It is loaded
				// while "Najato1:" is 1.
				if (CnInputManager.GetButtonDown ("Savesd") == true) {
					if (player != null) {
						PlayerPrefs.SetInt ("Zalez1:" + nomer, zalez);
						PlayerPrefs.SetInt ("Uskorl1:" + nomer, uskor);
					}
					PlayerPrefs.SetFloat ("PositionXl1:" + nomer, horse.transform.position.x);
					PlayerPrefs.SetFloat ("PositionYl1:" + nomer, horse.transform.position.y);
					PlayerPrefs.SetFloat ("PositionZl1:" + nomer, horse.transform.position.z);
					PlayerPrefs.SetFloat ("RotationXl1:" + nomer, horse.transform.rotation.x);
					PlayerPrefs.SetFloat ("RotationYl1:" + nomer, horse.transform.rotation.y);
					PlayerPrefs.SetFloat ("RotationZl1:" + nomer, horse.transform.rotation.z);
					PlayerPrefs.SetFloat ("RotationWl1:" + nomer, horse.transform.rotation.w);
					PlayerPrefs.SetFloat ("HPhus:" + nomer, HP);
					PlayerPrefs.Save();
				}

				if (PlayerPrefs.GetInt ("Najato1:") == 1) {
					if (srobi == false) {
						zalez = PlayerPrefs.GetInt ("Zalez1:" + nomer);
						uskor = PlayerPrefs.GetInt ("Uskorl1:" + nomer);
						HP = PlayerPrefs.GetFloat ("HPhus:" + nomer);
						horse.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PositionXl1:" + nomer), PlayerPrefs.GetFloat ("PositionYl1:" + nomer), PlayerPrefs.GetFloat ("PositionZl1:" + nomer));
						horse.transform.rotation = new Quaternion (PlayerPrefs.GetFloat ("RotationXl1:" + nomer), PlayerPrefs.GetFloat ("RotationYl1:" + nomer), PlayerPrefs.GetFloat ("RotationZl1:" + nomer), PlayerPrefs.GetFloat ("RotationWl1:" + nomer));
						// Prig1 restores the jump flag; any value other than 0 or 1 leaves prig as
						// it was.
						if (PlayerPrefs.GetInt ("Prig1:" + nomer) == 1) {
							prig = true;
						}
						if (PlayerPrefs.GetInt ("Prig1:" + nomer) == 0) {
							prig = false;
						}
						if (uskor == 1) {
							player.GetComponent<Animator> ().SetBool ("Gallop", true);
							animator.SetBool ("Run", true);
						} else {
							player.GetComponent<Animator> ().SetBool ("Gallop", false);
							pere = true;
							pereh = 0.5f;
							animator.SetBool ("Run", false);
						}
						if (zalez == 1) {
							player.GetComponent<Animator> ().SetTrigger ("szal");
							player.GetComponent<gg_anim> ().horse = true;
							player.GetComponent<CharacterController> ().enabled = false;
							player.GetComponent<FootIK> ().enabled = false;
							player.transform.parent = horse.transform;
							srobi = true;
						}
					}

				}

				// A jump carries the mounted horse forward at 10 units per second, but not while a
				// fall runs.
				if (prig == true && player.GetComponent<gg_anim>().horse == true  && padanu == false) {
					
					horse.GetComponent<CharacterController> ().Move (horse.transform.forward * 10 * Time.deltaTime);
				}

				if (bilud == true) {
					udar -= Time.deltaTime;
					if (udar <= 0) {
						
						bilud = false;
					}
				}

				


				// Unmounted: the nick shows, or the HP bar while bilud is true. Mounted: both are
				// hidden, and the panel shows HP instead.
				if (bilud == false) {
					if (zalez == 0) {
						UIhp.SetActive (false);
					    UINICK.SetActive (true);
					}
				}
				if (bilud == true) {
					if (zalez == 0) {
						UIhp.SetActive (true);
					    UINICK.SetActive (false);
				}
			    }
				if (zalez == 1) {
					UIhp.SetActive (false);
					UINICK.SetActive (false);
				}

				// After a jump ends, ojid blocks new jumps until ojd runs out.
				if (ojid == true) {
					ojd -= Time.deltaTime;
					if (ojd <= 0) {
						ojd = 0.5f;
						ojid = false;
					}
				}


				// Seating finishes 0.2 + 0.5 = 0.7 s after a mount. sda is then set, the rider is
				// placed at point's x and z at horse y + viso + 0.5 with FootIK off, and Ber or
				// Bers fire when oruj or fvz is non-zero.
				if (sad == true) {
					if (player != null) {
						time -= Time.deltaTime;
						if (time <= 0) {
							time = 0.2f;
							sad = false;
							sads = true;

						}
					}
				}

				if (sads == true) {
					if (player != null) {
						timse -= Time.deltaTime;
						if (timse <= 0) {
							timse = 0.5f;
							sads = false;
							sda = true;

						
							player.GetComponent<FootIK>().enabled = false;
							player.transform.position = Vector3.Slerp (new Vector3 (point.transform.position.x, horse.transform.position.y + viso + 0.5f, point.transform.position.z), new Vector3 (point.transform.position.x, horse.transform.position.y + viso + 0.5f, point.transform.position.z), Time.deltaTime * 50);
							if (player.GetComponent<gg_anim> ().oruj != 0) {
								player.GetComponent<Animator> ().SetTrigger ("Ber");
							}
							if (player.GetComponent<gg_anim> ().fvz != 0) {
								player.GetComponent<Animator> ().SetTrigger ("Bers");
							}
						}
					}
				}

				// perez clears 0.5 s after the last mount or dismount.
				if (perez == true) {
					rest -= Time.deltaTime;
					if (rest <= 0) {
						perez = false;
						rest = 0.5f;
					}
				}


				// Slezanie is cleared once the rider's layer 2 is in neither blend tree.
				if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("Blend Tree")) {
					if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("Blend Tree 0")) {
						player.GetComponent<Animator> ().SetBool ("Slezanie", false);
					}
				}




                // Mount by holding Podbor while unmounted and in range. This needs no mount or
                // dismount state on the player's layer 2, both lockouts clear, and the player's
                // controller on. zal falls from 0.5. The fill is computed before the decrement, so
                // with zal at 0.25 it shows 0.5.
                if (CnInputManager.GetButton ("Podbor") == true && zalez == 0) {
                    if (vzon == true && sek == false) {

                         {



                             {
                                 if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff"))
                                 {
                                     if (player != null)
                                     {
                                         if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOn"))
                                         {
                                             if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOns"))
                                             {
                                                 if (perez == false)
                                                 {
                                                     if (moj == false)
                                                     {
                                                         if (player.GetComponent<CharacterController>().enabled == true)
                                                         {
                                                             {

                                                                 {


                                                                     {

                                                                         Soobh.SetActive(true);

                                                                         shk.fillAmount = 1 - zal * 2;

                                                                         zal -= Time.deltaTime;

                                                                         // proigr stays true while the hold is in progress,
                                                                         // and is cleared on completion or release.
                                                                         player.GetComponent<gg_anim>().proigr = true;


                                                                         // Completes after 0.5 s of holding. vrement keeps
                                                                         // the horse level for 1 s, and a crouching or
                                                                         // sprinting player is reset to Idle before Geton or
                                                                         // Getons fires, chosen by bok.
                                                                         if (zal <= 0)
                                                                         {

                                                                             vrement = true;
																			 vremnn = 1;

                                                                             player.GetComponent<gg_anim>().proigr = false;

                                                                             if (player.GetComponent<gg_anim>().uskor == 1 || player.GetComponent<gg_anim>().prisel == 1)
                                                                             {
                                                                                 player.GetComponent<gg_anim>().uskor = 0;
                                                                                 player.GetComponent<gg_anim>().prisel = 0;
                                                                                 player.GetComponent<Animator>().SetTrigger("Idle");
                                                                             }

                                                                           if (bok == false)
                                                                            player.GetComponent<Animator> ().SetTrigger ("Geton");
                                                                            if (bok == true)
                                                                            player.GetComponent<Animator>().SetTrigger("Getons");
                                                                            // Suspends the Update of the Horse on dr, and hands
                                                                            // it the same player at the next step.
                                                                            dr.GetComponent<Horse>().mojk = true;

                                                                         cc.enabled = true;

                                                                         icon.SetActive(false);

                                                                         player.transform.rotation = new Quaternion(horse.transform.rotation.x, player.transform.rotation.y, horse.transform.rotation.z, horse.transform.rotation.w);

                                                                         dvig = 0;

                                                                         player.GetComponent<gg_anim>().moveVector = Vector3.zero;

                                                                         moveVector = Vector3.zero;

                                                                         dr.GetComponent<Horse>().player = player;

                                                                         player.GetComponent<gg_anim>().zah = 0;


                                                                         sek = true;


                                                                         // The rider's controller is switched off and the
                                                                         // rider parented to the horse. sad then starts the
                                                                         // delayed seating.
                                                                         player.GetComponent<CharacterController>().enabled = false;

                                                                         zalez = 1;

                                                                         player.GetComponent<gg_anim>().horse = true;
                                                                         player.transform.parent = horse.transform;
                                                                         Soobhen.SetActive(false);

                                                                         sad = true;

                                                                     
                                                                             // First placement: at point1 with a weapon (oruj
                                                                             // non-zero or fvz 1), otherwise at point, both at
                                                                             // horse y + viso.
                                                                             if (player.GetComponent<gg_anim>().oruj != 0 || player.GetComponent<gg_anim>().fvz == 1)
                                                                         player.transform.position = new Vector3(point1.transform.position.x, horse.transform.position.y + viso, point1.transform.position.z);

                                                                             if (player.GetComponent<gg_anim>().oruj == 0 && player.GetComponent<gg_anim>().fvz == 0)
                                                                                 player.transform.position = Vector3.Slerp(new Vector3(point.transform.position.x, horse.transform.position.y + viso, point.transform.position.z), new Vector3(point.transform.position.x, horse.transform.position.y + viso, point.transform.position.z), Time.deltaTime * 50);

                                                                         player.transform.rotation = new Quaternion(horse.transform.rotation.x, horse.transform.rotation.y, horse.transform.rotation.z, horse.transform.rotation.w);

                                                                         zal = 0.5f;
                                                                         Soobh.SetActive(false);

                                                                         // Both lockouts start, so holding on does not
                                                                         // immediately count toward a dismount.
                                                                         perez = true;
                                                                         moj = true;
                                                                     }


                                                                     }
                                                                 }
                                                             }
                                                         }
                                                     }


                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                    }

                }

                // Releasing early restarts the hold. zal is only reset to exactly 0.5, so the
                // float comparison detects a partial hold.
                if (CnInputManager.GetButtonUp("Podbor") == true && zalez == 0)
                {
                    if (zal != 0.5f)
                    {
                        zal = 0.5f;
                        player.GetComponent<gg_anim>().proigr = false;


                        Soobh.SetActive(false);
                    }
                }


				// The block opened here runs down to the rider unparenting near the end, so
				// attack, gallop, jump, dismount, steering and forward movement happen only while
				// zalez was 1 when this point was reached. A riderless horse gets no input. A
				// mount completed earlier in the same frame already enters it.
				if (zalez == 1) {
					if (ud == true) {
						// While the rider's hud is false, timed counts down. At zero, ud clears
						// and Gallop turns off unless the horse is galloping.
						if (player.GetComponent<gg_anim>().hud == false) {
						timed -= Time.deltaTime;
						if (timed <= 0) {
							timed = 1f;
							ud = false;
							if (uskor == 0) {
								player.GetComponent<Animator> ().SetBool ("Gallop", false);
								pere = true;
								pereh = 0.5f;
							}
						}
					}
				}


					// Each Udar press restarts the 1 s timer and turns Gallop on.
					if (CnInputManager.GetButtonDown ("Udar") == true) {
						ud = true;
						timed = 1f;
						player.GetComponent<Animator> ().SetBool ("Gallop", true);

					}
					
				

				// The gallop toggle is ignored during a jump.
				if (CnInputManager.GetButtonDown ("Uskoren") == true) {
					if (prig == false) {
						if (uskor == 0) {
							player.GetComponent<Animator> ().SetBool ("Gallop", true);
							animator.SetBool ("Run", true);
							uskor = 1;

						} else {
							player.GetComponent<Animator> ().SetBool ("Gallop", false);
							pere = true;
							pereh = 0.5f;
							animator.SetBool ("Run", false);
							uskor = 0;
						}
					}
				}
				// A jump needs the horse grounded, its base layer not in jump_only, no post-jump
				// cooldown and no jump already running. pr restarts at 1.
				if (CnInputManager.GetButtonDown ("Jumping") == true && cc.isGrounded == true ) {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_only"))
					{
						if (ojid == false) {
							if (prig == false) {
								prig = true;
								animator.SetTrigger ("Jump");
								player.GetComponent<Animator> ().SetBool ("Gallop", true);
								player.GetComponent<gg_anim> ().hpri = true;

								horse.transform.rotation = new Quaternion (0f, horse.transform.rotation.y, 0f, horse.transform.rotation.w);
								pr = 1f;

							}
						}
					}
				}

				// Keeps the seated rider at the horse's height while not jumping.
				if (sda == true && prig == false) {

					player.transform.position = new Vector3 (player.transform.position.x, horse.transform.position.y + viso, player.transform.position.z);


				}
				// Leaves Update when the rider is within 0.1 of cb horizontally. That frame skips
				// dismount, steering, movement, ground alignment, gravity and the sek reset.
				var direction = cb.transform.position - player.transform.position;
				direction.y = 0;
				if (direction.magnitude < 0.1)
					return;


				// Dismount by holding Podbor for slez's 0.5 s, under the same layer 2 and lockout
				// checks as mounting. dvig chooses the outcome: standing still gives a normal
				// Getoff, and moving throws the rider.
				if (CnInputManager.GetButton ("Podbor") == true && zalez == 1) {
					if (sek == false) {
						if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOn")) {
							if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOns")) {
								if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOff")) {
									if (perez == false) {
										if (moj == false) {

											{
												Soobh.SetActive (true);

												shk.fillAmount = 1 - slez * 2;


												slez -= Time.deltaTime;

												if (slez <= 0) {
													if (dvig == 0) {
														ud = false;
														if (uskor == 1) {
															animator.SetBool ("Run", false);
															uskor = 0;
														}
														// Normal dismount: the rider gets its controller
														// back and is unparented. The horse's collider and
														// controller stay off until sprig's 0.7 s run out,
														// and the Horse on dr is released.
														player.GetComponent<Animator> ().SetTrigger ("Getoff");
														dr.GetComponent<Horse>().mojk = false;
														pere = true;
														pereh = 0.5f;
														icon.SetActive (true);
														sprig = true;
														moveVector = Vector3.zero;
														player.transform.rotation = new Quaternion (0f, player.transform.rotation.y, 0f, player.transform.rotation.w);
														animator.SetFloat ("Speed", 0, 0, Time.deltaTime);
														animator.SetFloat ("Direction", 0, 0, Time.deltaTime);
														dvig = 0;
														sek = true;
														icon.SetActive (true);
														zalez = 0;
														player.GetComponent<gg_anim>().horse = false;
														horse.GetComponent<BoxCollider> ().enabled = false;
														horse.GetComponent<CharacterController> ().enabled = false;
														player.transform.parent = null;
														sda = false;

														player.GetComponent<CharacterController> ().enabled = true;
														Soobh.SetActive (false);

														slez = 0.5f;

														perez = true;
														moj = true;


													}else{
														// Moving dismount: the same throw as a hard landing.
														if (uskor == 1) {
															animator.SetBool ("Run", false);
															player.GetComponent<Animator> ().SetBool ("Slezanie", true);
														}
														player.GetComponent<gg_anim> ().animator.SetFloat ("Speed", 0, 0.1f, Time.deltaTime);
														player.GetComponent<gg_anim> ().animator.SetFloat ("Direction", 0, 0.1f, Time.deltaTime);
														player.GetComponent<gg_anim> ().padau = true;
														player.GetComponent<gg_anim> ().prisel = 0;
														player.GetComponent<gg_anim> ().cc.height = 1.7f;
														player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().radius = 0.3f;
														player.GetComponent<gg_anim> ().cc.center = new Vector3 (0f, 1.1f, 0f);
														player.GetComponent<gg_anim> ().zah = 0;
														player.GetComponent<gg_anim> ().uskor = 0;
														player.GetComponent<gg_anim> ().animator.SetBool ("Downs", true);
														player.GetComponent<gg_anim> ().gameObject.GetComponent<CharacterController> ().center = new Vector3 (0f, 0.9355f, 0f);
														player.GetComponent<gg_anim> ().gameObject.GetComponent<FootIK> ().enabled = false;
														player.GetComponent<Animator> ().SetTrigger ("slosh");
														sprig = true;
														moveVector = Vector3.zero;
														player.transform.rotation = new Quaternion (0f, player.transform.rotation.y, 0f, player.transform.rotation.w);
														dvig = 0;
														sek = true;
														icon.SetActive (true);
														zalez = 0;
														player.GetComponent<gg_anim> ().horse = false;
														player.transform.parent = null;
														sda = false;
														slez = 0.5f;

														perez = true;
														moj = true;
														player.GetComponent<gg_anim> ().pad = 2.5f;
														animator.SetFloat ("Speed", 0, 0, Time.deltaTime);
														animator.SetFloat ("Direction", 0, 0, Time.deltaTime);

														Soobhen.SetActive(false);
														Soobh.SetActive (false);

														uskor = 0;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// Releasing Podbor while mounted restarts the dismount hold.
				if (CnInputManager.GetButtonUp ("Podbor") == true && zalez == 1) {

						
						slez = 0.5f;
						Soobh.SetActive (false);
					
				

				}

				// vremnn counts the 1 s after a mount during which the horse is held level.
				if (vrement == true) {
					vremnn -= Time.deltaTime;

					if (vremnn <= 0) {
						vrement = false;
					}
				}



				// While moving in Blend Tree 0, and with layer 3 not in Loshad, Nakl fires at most
				// once per pere window.
				if (dvig == 1) {
					if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo (2).IsName("Blend Tree 0")) {
						if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (3).IsName ("Loshad")) {
							if (pere == false) {
								player.GetComponent<Animator> ().SetTrigger ("Nakl");

								pere = true;
								pereh = 0.5f;
							}
						}
					}

				}

				if (pere == true) {
					pereh -= Time.deltaTime;
					if (pereh <= 0) {
						pere = false;
					}
				} 
				// Steering is read only when the rider's layer 2 is in a blend tree and not
				// mounting, the horse is not jumping, the rider is alive and FootIK is off. The
				// CnInputManager axes are the values kept. Speed and Direction are damped by 0.1.
				if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo (2).IsName("archerHorseGetOn")) {
					if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOns")) {
						if (prig == false) {
							if (player.GetComponent<gg_anim> ().HP > 0) {

								if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOff")) {
									if (!player.GetComponent<gg_anim>().GetComponent<FootIK> ().enabled) {
                                        if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                                        {
                                            moveVector = Vector3.zero;
                                            moveVector.z = Input.GetAxis("Vertical");
                                            moveVector.x = Input.GetAxis("Horizontal");
                                            moveVector.x = CnInputManager.GetAxis("Horizontal");
                                            moveVector.z = CnInputManager.GetAxis("Vertical");
                                            animator.SetFloat("Speed", moveVector.z, 0.1f, Time.deltaTime);
                                            animator.SetFloat("Direction", moveVector.x, 0.1f, Time.deltaTime);
                                            // Turning happens only at normal time scale. The input
                                            // is made camera-relative, and the horse's rotation
                                            // lerps toward its look rotation at rate 8 per second,
                                            // keeping the horse's own x component.
                                            if (moveVector.x != 0 && Time.timeScale == 1 || moveVector.z != 0 && Time.timeScale == 1)
                                            {

                                                moveVector = player.GetComponent<gg_anim>().Cam.transform.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                                                Quaternion ps = Quaternion.LookRotation(moveVector);

                                                if (dvig == 1)
                                                {
                                                    // While moving, the rider is snapped to the seat
                                                    // offset, unless Podbor is held, a dismount hold is
                                                    // partway, or the rider is not parented to the
                                                    // horse.
                                                    if (CnInputManager.GetButton("Podbor") == false && slez == 0.5f && player.transform.parent == horse.transform)
                                                        player.transform.localPosition = new Vector3(pointchis, player.transform.localPosition.y, pointchis2);
                                                }
                                                horse.transform.rotation = Quaternion.Lerp(horse.transform.rotation, new Quaternion(horse.transform.rotation.x, ps.y, ps.z, ps.w), Time.deltaTime * 8f);




                                            }

                                            // dvig records whether this frame had input; it feeds
                                            // the movement blocks and the next frame's seat snap.
                                            if (moveVector.z != 0 || moveVector.x != 0)
                                            {
                                                dvig = 1;
                                            }
                                            else
                                            {
                                                dvig = 0;
                                            }

                                        }
                                    }
								}
							}
						}
					}
				}



					// Tracks the rider's height to jopa while moving.
					if (dvig == 1) {
						player.transform.position = new Vector3 (player.transform.position.x, jopa.position.y - 1.35f, player.transform.position.z);
						                        
					}



						// Walking moves the horse forward at 4 times the larger input magnitude,
						// because x*Sign(x) is the absolute value. Example: x 0.3 and z -0.8 give
						// 4 * 0.8 = 3.2 units per second. Equal magnitudes match neither branch,
						// so no move happens.
						if (dvig == 1) {
							if (uskor == 0) {
					if (cc.enabled == true)
						{
							if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOn")) {
								if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOns")) {
									if (prig == false) {
                                        if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                                        {
                                            if (moveVector.x * Mathf.Sign(moveVector.x) > moveVector.z * Mathf.Sign(moveVector.z))
                                            {
                                                if (hna.GetComponent<Stoyat>().hn == false)
                                                {
                                                    horse.GetComponent<CharacterController>().Move(horse.transform.forward * 4 * moveVector.x * Mathf.Sign(moveVector.x) * Time.deltaTime);

                                                }
                                            }
                                            if (moveVector.x * Mathf.Sign(moveVector.x) < moveVector.z * Mathf.Sign(moveVector.z))
                                            {
                                                if (hna.GetComponent<Stoyat>().hn == false)
                                                {
                                                    horse.GetComponent<CharacterController>().Move(horse.transform.forward * 4 * moveVector.z * Mathf.Sign(moveVector.z) * Time.deltaTime);



                                                }
                                            }

                                        }
                                    }
								}
							}
						}
					}

				}

						
						// Galloping uses the same rule at 8 units per second.
						if (dvig == 1) {
							if (uskor == 1) {
					if (cc.enabled == true)
						{ 
							if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOn")) {
								if (!player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (2).IsName ("archerHorseGetOns")) {
									if (prig == false) {
                                        if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                                        {
                                            if (moveVector.x * Mathf.Sign(moveVector.x) > moveVector.z * Mathf.Sign(moveVector.z))
                                            {
                                                if (hna.GetComponent<Stoyat>().hn == false)
                                                {
                                                    horse.GetComponent<CharacterController>().Move(horse.transform.forward * 8 * moveVector.x * Mathf.Sign(moveVector.x) * Time.deltaTime);             
                                                }
                                            }
                                            if (moveVector.x * Mathf.Sign(moveVector.x) < moveVector.z * Mathf.Sign(moveVector.z))
                                            {
                                                if (hna.GetComponent<Stoyat>().hn == false)
                                                {
                                                    horse.GetComponent<CharacterController>().Move(horse.transform.forward * 8 * moveVector.z * Mathf.Sign(moveVector.z) * Time.deltaTime);                                                  
                                                }
                                            }

                                        }
                                    }
								}
							}
						}
					}
				}

				// A dead rider is unparented so it no longer follows the horse.
				if (player.GetComponent<gg_anim> ().HP <= 0) {
					player.transform.parent = null;
				}
			}

				// On Grass within 0.7 below the origin, the horse tilts toward the surface normal
				// at rate 8 per second. This does not happen during a jump, in jump_only, or while
				// vrement holds it level. A mounted rider's rotation follows at rate 2.
				if (Physics.Raycast (horse.transform.position, -Vector3.up, out hit, 0.7f)) {
					if (prig == false) {
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_only"))
						{
							if (hit.collider.tag == "Grass") {
								Quaternion qi = Quaternion.FromToRotation (horse.transform.up, hit.normal);

								if (vrement == false) {
									                          

									horse.transform.rotation = Quaternion.Lerp (horse.transform.rotation, qi * horse.transform.rotation, Time.deltaTime * 8f);
									if (dvig == 1)
									{
										if (CnInputManager.GetButton("Podbor") == false && slez == 0.5f && player.transform.parent == horse.transform)
											player.transform.localPosition = new Vector3(pointchis, player.transform.localPosition.y, pointchis2);
									}
	                              
	                              

									if (zalez == 1) {
										player.transform.rotation = Quaternion.Lerp (player.transform.rotation, horse.transform.rotation, Time.deltaTime * 2f);
									}
								
								}

							}
						}
					}
				}

				// For the first second after mounting, the horse's rotation quaternion has x and z
				// zeroed on every frame.
				if (vrement == true) {

					horse.transform.rotation = new Quaternion (0f, horse.transform.rotation.y, 0f, horse.transform.rotation.w);
				}

				// Gravity runs when not jumping, and also in the last 0.2 of a jump; without a rider
				// also earlier in a jump. At most one block runs in a frame.
				if (prig == false) {
					// Gravity needs player set and the controller enabled. It is skipped while the
					// base layer is in jump_only.
					if (player != null) {
						if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("jump_only")) {
							Gravity ();
							moveVector.y = gravityforce;
							if (cc.enabled == true) {
								cc.Move (new Vector3 (0f, moveVector.y, 0f) * Time.deltaTime);
							}
						}
					}
				}

				if (prig == true) {
					// pr is counted down in FixedUpdate, so this covers the end of a jump.
					if (pr <= 0.2f) {
						if (player != null) {
							Gravity ();
							moveVector.y = gravityforce;
							if (cc.enabled == true) {
								cc.Move (new Vector3 (0f, moveVector.y, 0f) * Time.deltaTime);
							}
						}
					}
				}

					if (player != null) {
						// A riderless jump gets gravity while pr is above 0.2, outside jump_only.
						if (player.GetComponent<gg_anim>().horse == false && prig == true && pr > 0.2f) {
							if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("jump_only")) {
								
								Gravity ();
								moveVector.y = gravityforce;
								if (cc.enabled == true) {
									cc.Move (new Vector3 (0f, moveVector.y, 0f) * Time.deltaTime);
								}

							}
						}
					}
				

				
				// Clears the same-frame guard for mount and dismount.
				sek = false;



			}
		}
	}

	/// <summary>
	/// Runs the jump arc even while mojk is set. With a 0.02 s fixed step, a mounted rider rises
	/// 0.032 per step while pr &gt; 0.59, which is about 21 steps or 0.67. The rider holds between
	/// 0.59 and 0.4, then drops about 20 steps (0.64) while pr &lt;= 0.4. When pr reaches 0, the
	/// jump ends and the rider is set to horse y + viso + 0.5.
	/// </summary>
	void FixedUpdate()
	{
		
		if (HP > 0) {
			if (prig == true) {
				if (player.GetComponent<gg_anim> ().horse == true) {
					horse.transform.rotation = new Quaternion (0f, horse.transform.rotation.y, 0f, horse.transform.rotation.w);
					if (pr > 0.59f) {

						float bev = player.transform.position.y;
                        bev += 0.032f;
						player.transform.position = new Vector3 (player.transform.position.x, bev, player.transform.position.z);

					}

					if (pr <= 0.4f) {
												
						float bev = player.transform.position.y;
                        bev -= 0.032f;
						player.transform.position = new Vector3 (player.transform.position.x, bev, player.transform.position.z);

					}

					pr -= Time.deltaTime;
					if (pr <= 0) {
						pr = 1f;
						prig = false;
						if (uskor == 0) {
							player.GetComponent<Animator> ().SetBool ("Gallop", false);
							pere = true;
							pereh = 0.5f;
						}
						player.GetComponent<gg_anim> ().hpri = false;
						player.transform.position = new Vector3 (player.transform.position.x, horse.transform.position.y + viso + 0.5f, player.transform.position.z);
						// Starts the 0.5 s cooldown before another jump.
						ojid = true;
					}
				}
			}


			// Without a rider, the jump only counts pr down and ends the same way.
			if (prig == true) {
				if (player.GetComponent<gg_anim> ().horse == false) {
					pr -= Time.deltaTime;
					if (pr <= 0) {
						pr = 1f;
						prig = false;
						if (uskor == 0) {
							player.GetComponent<Animator> ().SetBool ("Gallop", false);
							pere = true;
							pereh = 0.5f;
						}
						player.GetComponent<gg_anim> ().hpri = false;
						ojid = true;
					}

				}
			}
		}


		// Hides the hold prompt once neither this horse nor the one on dr is suspended.
		if (Soobh.activeInHierarchy == true && mojk == false && dr.GetComponent<Horse>().mojk == false) {
			Soobh.SetActive (false);
		}


	}

	/// <summary>
	/// Called from Update, so deltaTime is the frame time. Example: starting grounded at -1, half a
	/// second in the air gives -1 - 20 * 0.5 = -11. Landing snaps it back to -1, which keeps the
	/// controller pressed to the ground.
	/// </summary>
	private void Gravity()
	{
		if (!cc.isGrounded) {
						
						gravityforce -= 20f * Time.deltaTime;
				} else {
						
						gravityforce = -1;
				}


	}

	/// <summary>
	/// Only a Player-tagged collider whose player component has players true becomes the rider
	/// candidate, and it replaces any earlier player reference.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (HP > 0) {
			if (other.GetComponent<Collider> ().tag == "Player") {
				if (other.GetComponent<player> ().players == true) {
					player = other.gameObject;
					vzon = true;
					if (zalez == 0) {
						Soobhen.SetActive (true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Any Player-tagged collider leaving clears vzon, without the players check used on entry. An
	/// unmounted horse also hides its prompt and releases the Horse on dr.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (HP > 0) {
			
			if (other.GetComponent<Collider> ().tag == "Player") {
				vzon = false;
				if (zalez == 0) {
					Soobhen.SetActive (false);
					dr.GetComponent<Horse>().mojk = false;
				}
			}
		}
	}


}
