/*
 * Drives an enemy archer in Unity. Update runs a per-frame state machine over the target code
 * vragi (-1 none, 0 the player, 1 a knight), choosing between patrolling, joining a fighting ally,
 * chasing, shooting pooled arrows at 5–20 units, backing off under 5 units, rolling, and dying at
 * zero HP. Chases start and end on the gon/gon2/gons flags of the cube1/cube6 (standing player),
 * cube2 (crouching player) and cube3/cube7 (knight) objects. Two coroutines started in Start keep
 * shared inputs fresh: Penie swaps those objects by the sun component's h every 0.2 s, and Phys
 * raycasts every 0.08 s to set the blockers pregrada and pregradas. LateUpdate then aims body and
 * chest using the dist and flags Update left that frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class II_LUCHNIK : MonoBehaviour
{
	/// <summary>
	/// Index 0 is played on "ud" and "Supud" hits, index 1 on "Sword" and "SwordRic" hits.
	/// </summary>
	public AudioClip[] audio;	
	/// <summary>
	/// Countdown started when dostsh is set; at zero the shield is shown and it refills to 0.5 s.
	/// </summary>
	private float dsh = 0.5f;
    /// <summary>
    /// Countdown started when ush is set; at zero the shield is hidden and it refills to 0.5 s.
    /// </summary>
    private float ussh = 0.5f;
    public GameObject UI;
	public GameObject icon;
    public GameObject krest;
    public AudioSource source;
	/// <summary>
	/// Kept in 0..1: regains 0.05 each second, a roll costs 0.5 and needs at least 0.5, and a new
	/// chase needs it above 0.
	/// </summary>
	public float Vinos = 1f;
    /// <summary>
    /// Fill of UIHP; hits and the fire drain lower it and the archer dies at 0 or below.
    /// </summary>
    public float HP = 1f;
    public GameObject player;
    public Transform players;
    public GameObject knight;
    public Transform knights;
    public GameObject bow;
    public Vector3 offset;
    public bool patr;
    /// <summary>
    /// Patrol points visited in order through the index puti; OnTriggerEnter advances it when the
    /// current one is reached.
    /// </summary>
    public GameObject[] pat;
    /// <summary>
    /// 0 while engaged with a target, 1 otherwise; uje follows the same rule.
    /// </summary>
    public int ujes = 1;
    /// <summary>
    /// -1 means no target, 0 the player, 1 the knight.
    /// </summary>
    public int vragi = -1;
    public float timer = 1.15f;
    public GameObject cube1;
    public GameObject cube2;
    public GameObject cube3;
    public GameObject cube4;
    public GameObject cube5;
    public GameObject cube6;
    public GameObject cube7;
    public GameObject Ragdoll;
    public GameObject Arrow;
    public Image UIHP;
    public GameObject UINICK;
    public GameObject UIhp;
    public GameObject shield;  
	public GameObject bowd;	
	public GameObject rukd;
	public GameObject rukds;
	public Image UIVINOS;
    /// <summary>
    /// Distance to the current target while engaged or retreating, otherwise to the player.
    /// </summary>
    public float dist;
    public float dist2;
    /// <summary>
    /// 1 while the player's prisel is 1, which switches detection from cube1/cube6 to cube2.
    /// </summary>
    public int sel;
    public int patrul;
    public int uje;
    private float timers = 1f;
    /// <summary>
    /// zan1 marks the player as the engaged target and zan2 the knight; LateUpdate aims at
    /// whichever is set.
    /// </summary>
    public bool zan;
    public bool zan1;
    public bool zan2;
    /// <summary>
    /// 0 while alive; set to id on death, after which Update, and LateUpdate's aiming, stop doing
    /// anything.
    /// </summary>
    public int mertv = 0;
    public int id;
    /// <summary>
    /// Allows only one arrow per shooting phase; it is cleared every frame in which reset is true.
    /// </summary>
    private bool streln;
    public GameObject Arrov;
    /// <summary>
    /// True while backing off toward cube5; shooting and the disengage branches are skipped
    /// meanwhile.
    /// </summary>
    public bool ide = false;
	public bool reset = true;
	/// <summary>
	/// True while standing in shooting range; it blocks every chase trigger until the target leaves
	/// the 5–20 band.
	/// </summary>
	private bool povorot;
    /// <summary>
    /// Written by Phys: true when something other than the listed tags lies between the archer and
    /// the player. pregradas is the same for the knight.
    /// </summary>
    public bool pregrada;
    public bool krov = true;
    /// <summary>
    /// True between entering and leaving a "Water" trigger; it blocks chasing, shooting, retreating
    /// and rolling.
    /// </summary>
    public bool vvod;
    private bool dostsh = false;
    private bool ush = false;
    public int puti;
    public bool pregradas;
    /// <summary>
    /// Arrow pool; a shot activates the first inactive one, so no arrow fires when all are active.
    /// </summary>
    public GameObject[] Arrovv;
    public GameObject projector;
    /// <summary>
    /// Allies scanned while idle; each needs a Bandos component whose Luchnik flag selects
    /// II_LUCHNIK or II_BANDIT.
    /// </summary>
    public List<GameObject> ostalniye;
    public bool neytral = false;
    /// <summary>
    /// pomoh is true while heading to the ally stored in pomohs; it suppresses the disengage
    /// branch.
    /// </summary>
    private bool pomoh = false;
    private GameObject pomohs;
    private glazaBandita_dlyadr cub7;
    private glazaBandita_dlyadr cub3;
    private glaza_bandita cub1;
    private glaza_bandita_pised cub2;
    private glaza_bandita cub6;
    /// <summary>
    /// On losing a target it is activated, given this archer as vrag, set as the nav destination,
    /// and a copy is spawned at the target's position.
    /// </summary>
    public GameObject poter;
	/// <summary>
	/// Set when a target is lost; it keeps the Run trigger firing and blocks shooting.
	/// </summary>
	public bool bejit = false;
    /// <summary>
    /// True while standing on the only patrol point, which switches the patrol branch to idling.
    /// </summary>
    private bool vto = false;
    private NavMeshAgent nav;
    public GameObject sun;
    public Animator animator;
    /// <summary>
    /// True when Penie selected cube6 instead of cube1 for the standing player.
    /// </summary>
    private bool noch = false;
    /// <summary>
    /// Set when the shield is put away while idle; on death it keeps the bow from being dropped.
    /// </summary>
    public bool bilub = false;
    private bool fire = false;
	/// <summary>
	/// Countdown to the next random turn of cube5's pivot; 10 s right after a retreat starts, 5 s
	/// otherwise.
	/// </summary>
	private float cubon = 5f;
	private Transform chest;
	/// <summary>
	/// Copy of the sun component's h, read by Penie against the ranges [0,7), [7,18) and [18,24).
	/// </summary>
	private float h;
	/// <summary>
	/// Stops the agent and caches the Animator, the chest bone and the detector components, so
	/// cube1, cube2, cube3, cube6 and cube7 must be assigned and the Animator must be humanoid. It
	/// then starts both coroutines.
	/// </summary>
	private void Start()
	{
		this.nav = base.GetComponent<NavMeshAgent>();
		this.nav.speed = 0f;
		this.animator = base.gameObject.GetComponent<Animator>();
		// For "Grafika:" values 0, 1 and 2 krov ends false; any other value keeps the inspector
		// setting.
		if (PlayerPrefs.GetInt("Grafika:") == 0)
		{
			this.krov = false;
		}
		if (PlayerPrefs.GetInt("Grafika:") == 1)
		{
			this.krov = false;
		}
		if (PlayerPrefs.GetInt("Grafika:") == 2)
		{
			this.krov = false;
		}
		this.sun = GameObject.FindGameObjectWithTag("Sun");
		this.chest = this.animator.GetBoneTransform(HumanBodyBones.Chest);
		this.cub7 = this.cube7.GetComponent<glazaBandita_dlyadr>();
		this.cub3 = this.cube3.GetComponent<glazaBandita_dlyadr>();
		this.cub1 = this.cube1.GetComponent<glaza_bandita>();
		this.cub2 = this.cube2.GetComponent<glaza_bandita_pised>();
		this.cub6 = this.cube6.GetComponent<glaza_bandita>();
		base.StartCoroutine(this.Penie());
		base.StartCoroutine(this.Phys());
	}
	private void Update()
	{
		if (this.mertv == 0)
		{
			// h is refreshed here each frame and read by the Penie coroutine.
			if (this.h != this.sun.GetComponent<Changehoursofday>().h)
			{
				this.h = this.sun.GetComponent<Changehoursofday>().h;
			}
			// A dead knight is forgotten on the archer and on both knight detectors, and
			// engagement resets to idle. This happens only outside a retreat, so a knight dying
			// mid-retreat stays referenced until ide clears.
			if (this.knight != null) {
					if (this.knight.GetComponent<II_RICAR>().mertv1 != 0) {
					if (!this.ide) { 
					
			this.knight = null;
			this.knights = null;
			this.cub7.knight = null;
			this.cub7.knights = null;
			this.cub7.gons = 0;
			this.cub3.knight = null;
			this.cub3.knights = null;
			this.cub3.gons = 0;
			this.uje = 1;
			this.ujes = 1;
			this.zan = false;
			this.zan1 = false;
			this.zan2 = false;
			this.pomoh = false;
			this.vragi = -1;}
			}}
			// While idle, every alive ally with a target sets pomoh and becomes the run
			// destination. With two fighting allies the later one in ostalniye wins for that
			// frame.
			if (this.vragi == -1) {
				for (int i = 0; i < this.ostalniye.Count; i++)
				{
					if (!this.ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik) {
					// The help flag drops when the ally being helped (pomohs) is idle or dead. A later
					// fighting ally in the same loop sets it again.
					if (this.ostalniye[i].gameObject == this.pomohs && (this.pomoh && this.ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi == -1 || this.ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv != 0))
					{
						this.pomoh = false;
					}
					if (this.ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi != -1 && this.ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv == 0)
					{
						this.pomoh = true;
						this.pomohs = this.ostalniye[i].gameObject;
						this.nav.speed = 0.4f;
							this.nav.SetDestination(this.ostalniye[i].gameObject.transform.position);
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							if (!this.ostalniye[i].gameObject.GetComponent<II_BANDIT>().neytral)
							{
								this.neytral = false;
							}
						}
					}
					if (this.ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik) {
						if (this.ostalniye[i].gameObject == this.pomohs && (this.pomoh && this.ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi == -1 || this.ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv != 0))
						{
							this.pomoh = false;
						}
						if (this.ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi != -1 && this.ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv == 0)
						{
							this.pomoh = true;
							this.pomohs = this.ostalniye[i].gameObject;
							this.nav.speed = 0.4f;
							this.nav.SetDestination(this.ostalniye[i].gameObject.transform.position);
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							if (!this.ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().neytral)
							{
								this.neytral = false;
							}
						}
					}
				}
			}
			// While reset is true the next shot is re-armed every frame, but shooting itself also
			// requires reset to be false.
			if (this.reset)
			{
				this.streln = false;
			}
			// Stamina tick: one step of 0.05 per second, so going from 0.5 back to 1.0 takes 10 s.
			this.timers -= Time.deltaTime;
			if (this.timers <= 0f)
			{
				this.Vinos += 0.05f;
				this.timers = 1f;
			}
			if (this.Vinos > 1f)
			{
				this.Vinos = 1f;
			}
			if (this.dostsh)
			{
				this.dsh -= Time.deltaTime;
				if (this.dsh <= 0f)
				{
					this.dsh = 0.5f;
					this.dostsh = false;
					this.shield.SetActive(true);
				}					
			}
			if (this.ush)
			{
				this.ussh -= Time.deltaTime;
				if (this.ussh <= 0f)
				{
					this.ussh = 0.5f;
					this.ush = false;
					this.shield.SetActive(false);
				}					
			}
			// Idle with the shield shown: play "Ubl", mark bilub, and hide the shield 0.5 s later
			// through ush.
			if (this.vragi == -1 && !this.bilub && !this.bejit && this.shield.activeInHierarchy && !this.ush && this.ujes==1)
			{
				this.ush = true;
				this.animator.SetTrigger("Ubl");
				this.bilub = true;
			}
			// Engaged with the shield hidden: play "Dsl" and show it 0.5 s later through dostsh.
			// The second alternative makes bilub and bejit irrelevant to this test.
			if (this.vragi != -1 && this.bilub && !this.bejit && !this.shield.activeInHierarchy && !this.dostsh || !this.shield.activeInHierarchy && this.vragi !=-1 && !this.dostsh)
			{
				this.bilub = false;
				this.dostsh = true;
				this.animator.SetTrigger("Dsl");
			}
			this.UIVINOS.fillAmount = this.Vinos;
			this.UIHP.fillAmount = this.HP;
			// The bar appears only while the current target is unobstructed; an obstructed engaged
			// target leaves both UI objects as they were.
			if (this.vragi == -1)
			{
				this.UIhp.SetActive(false);
				this.UINICK.SetActive(true);
			}
			else if (this.vragi == 1 && !this.pregradas || this.vragi == 0 && !this.pregrada)
			{
				this.UIhp.SetActive(true);
				this.UINICK.SetActive(false);
			}
			// While engaged or retreating, dist follows the current target; with vragi -1 during a
			// retreat it keeps its last value.
			if (this.ujes == 0 || this.ide)
			{
				if (this.vragi == 0)
				{
					this.dist = Vector3.Distance(this.player.transform.position, base.transform.position);
				}
				if (this.vragi == 1 && this.knight!=null)
				{
					this.dist = Vector3.Distance(this.knight.transform.position, base.transform.position);
				}
			}
			else
			{
				this.dist = Vector3.Distance(this.player.transform.position, base.transform.position);
			}
			// Disengage when nothing is engaged or the current target is hidden by
			// pregrada/pregradas. This is skipped while helping an ally.
			if (this.ujes == 1 && !this.zan1 && !this.zan2 && this.mertv == 0 || (this.vragi == 1 && this.pregradas && this.mertv == 0 || this.vragi == 0 && this.pregrada && this.mertv == 0))
			{
				if (!this.pomoh)
				{
					// A patroller drops any target, leaving a poter copy at the target's position,
					// then walks at 0.5 to pat[puti] unless it is fleeing (bejit) or resting on a
					// single point (vto).
					if (this.patr && !this.ide)
					{
						if (this.vragi == 0 && !this.ide)
						{
							this.nav.speed = 0.4f;
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							this.poter.SetActive(true);
							this.poter.GetComponent<Presledov>().vrag = base.gameObject;
							this.nav.SetDestination(this.poter.gameObject.transform.position);
							this.bejit = true;
							Instantiate(this.poter, this.player.transform.position, this.player.transform.rotation);
						}
						if (this.vragi == 1 && this.knight.GetComponent<II_RICAR>().mertv1 == 0 && !this.ide)
						{
							this.nav.speed = 0.4f;
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							this.poter.SetActive(true);
							this.poter.GetComponent<Presledov>().vrag = base.gameObject;
							this.nav.SetDestination(this.poter.gameObject.transform.position);
							this.bejit = true;
							Instantiate(this.poter, this.knight.transform.position, this.knight.transform.rotation);
						}
						this.zan = false;
						this.zan1 = false;
						this.zan2 = false;
						this.vragi = -1;
						this.uje = 1;
						this.ujes = 1;
						this.pomoh = false;
						if (!this.bejit && !this.vto)
						{
							this.dist2 = Vector3.Distance(this.pat[this.puti].transform.position, base.transform.position);
							this.nav.speed = 0.5f;
							this.nav.SetDestination(this.pat[this.puti].transform.position);
							this.animator.SetTrigger("Walk");
						}
					}
					// A non-patroller, or one resting on its single point, stands with speed 0
					// after dropping the target the same way.
					if (!this.patr && !this.ide || this.vto && !this.ide)
					{
						this.animator.SetTrigger("Idle");
						if (this.vragi == 0 && !this.ide)
						{
							this.nav.speed = 0.4f;
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							this.poter.SetActive(true);
							this.poter.GetComponent<Presledov>().vrag = base.gameObject;
							this.nav.SetDestination(this.poter.gameObject.transform.position);
							Instantiate(this.poter, this.player.transform.position, this.player.transform.rotation);
						} 
						if (this.vragi == 1 && this.knight.GetComponent<II_RICAR>().mertv1 == 0 && !this.ide)
						{
							this.nav.speed = 0.4f;
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							this.poter.SetActive(true);
							this.poter.GetComponent<Presledov>().vrag = base.gameObject;
							this.nav.SetDestination(this.poter.gameObject.transform.position);
							Instantiate(this.poter, this.knight.transform.position, this.knight.transform.rotation);
						}
						this.nav.speed = 0f;
						this.uje = 1;
						this.ujes = 1;
						this.zan = false;
						this.pomoh = false;
						this.zan1 = false;
						this.zan2 = false;
						this.vragi = -1;
					}
				}
			}
			// Mirror the player's crouch. Entering it turns off the standing detectors, clears
			// their gon and enables cube2. Leaving it restores cube1 by day or cube6 by night and
			// clears gon2.
			if (this.player.GetComponent<gg_anim>().prisel == 1)
			{
				if (this.sel == 0)
				{
					this.sel = 1;
					this.cube1.SetActive(false);
					this.cube6.SetActive(false);
					this.cub6.gon = 0;
					this.cub1.gon = 0;
					this.cube2.SetActive(true);
				}
			}
			else if (this.player.GetComponent<gg_anim>().prisel == 0 && this.sel == 1)
			{
				this.sel = 0;
				if (!this.noch)
				{
					this.cube1.SetActive(true);
				}
				if (this.noch)
				{
					this.cube6.SetActive(true);
				}
				this.cube2.SetActive(false);
				this.cub2.gon2 = 0;
			}
			// With the player hidden, all player detectors go off with their flags cleared. A
			// player chase is dropped, sending the archer to poter.
			if (this.pregrada)
			{
				this.cube1.SetActive(false);
				this.cube6.SetActive(false);
				this.cub6.gon = 0;
				this.cube2.SetActive(false);
				this.cub1.gon = 0;
				this.cub2.gon2 = 0;
				this.uje = 1;
				this.ujes = 1;
				if (this.vragi == 0 && !this.ide)
				{
					this.vragi = -1;
					this.nav.speed = 0.4f;
					this.animator.SetTrigger("Run");
					this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
					this.poter.SetActive(true);
					this.poter.GetComponent<Presledov>().vrag = base.gameObject;
					this.nav.SetDestination(this.poter.gameObject.transform.position);
					this.bejit = true;
					Instantiate(this.poter, this.player.transform.position, this.player.transform.rotation);
				}
				this.zan = false;
				this.zan1 = false;
			}
			// With a clear line, re-enable the detectors that match sel and noch. The two blocks
			// after this one repeat the same switching for the case vragi != 0.
			if (!this.pregrada)
			{
				if (this.sel == 1)
				{
					this.cube1.SetActive(false);
					this.cube6.SetActive(false);
					this.cub6.gon = 0;
					this.cube2.SetActive(true);
					this.cub1.gon = 0;
				}
				if (this.sel == 0)
				{
					if (!this.noch)
					{
						this.cube1.SetActive(true);
					}
					if (this.noch)
					{
						this.cube6.SetActive(true);
					}
					this.cube2.SetActive(false);
					this.cub2.gon2 = 0;
				}
			}
			if (this.pregrada && this.vragi!=0)
			{
				this.cube1.SetActive(false);
				this.cube6.SetActive(false);
				this.cub6.gon = 0;
				this.cube2.SetActive(false);
				this.cub1.gon = 0;
				this.cub2.gon2 = 0;
				this.uje = 1;
				this.ujes = 1;
			}
			if (!this.pregrada && this.vragi != 0)
			{
				if (this.sel == 1)
				{
					this.cube1.SetActive(false);
					this.cube6.SetActive(false);
					this.cub6.gon = 0;
					this.cube2.SetActive(true);
					this.cub1.gon = 0;
				}
				if (this.sel == 0)
				{
					if (!this.noch)
					{
						this.cube1.SetActive(true);
					}
					if (this.noch)
					{
						this.cube6.SetActive(true);
					}
					this.cube2.SetActive(false);
					this.cub2.gon2 = 0;
				}
			}
			// Crouching player: losing cube2 (gon2 0) during a player chase drops it toward poter,
			// while gon2 1 starts or continues a player chase at run speed.
			if (this.sel == 1)
			{
				if (this.cub2.gon2 == 0 && !this.vvod && this.uje == 0 && this.zan1 && !this.ide)
				{
					this.animator.SetTrigger("Idle");
					this.nav.speed = 0f;
					this.uje = 1;
					this.ujes = 1;
						this.pomoh = false;
					this.zan1 = false;
					this.vragi = -1;
						this.nav.speed = 0.4f;
						this.animator.SetTrigger("Run");
						this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
						this.poter.SetActive(true);
						this.poter.GetComponent<Presledov>().vrag = base.gameObject;
						this.nav.SetDestination(this.poter.gameObject.transform.position);
						this.bejit = true;
						Instantiate(this.poter, this.player.transform.position, this.player.transform.rotation);
						this.zan = false;
				}
				// A chase also needs: not in shooting stance, stamina above 0, a clear line, dry
				// land, and neytral false.
				if (this.cub2.gon2 == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.pregrada && !this.vvod) && this.vragi == -1 && !this.neytral && this.sel == 1)
				{
					if (!this.player.GetComponent<gg_anim>().mertv)
					{
						this.nav.speed = 0.4f;
						this.nav.SetDestination(this.player.transform.position);
						this.animator.SetTrigger("Run");
						this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
						this.uje = 0;
						this.ujes = 0;
						this.vragi = 0;
						this.zan = true;
						this.zan1 = true;
					}
				}
				else if (this.cub2.gon2 == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.pregrada && !this.vvod) && this.vragi == 0 && !this.neytral && this.sel == 1)
				{
					if (!this.player.GetComponent<gg_anim>().mertv)
					{
						this.nav.speed = 0.4f;
						this.nav.SetDestination(this.player.transform.position);
						this.animator.SetTrigger("Run");
						this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
						this.uje = 0;
						this.ujes = 0;
						this.vragi = 0;
						this.zan = true;
						this.zan1 = true;
					}
				}
			}
			else if (this.sel == 0)
			{
				// Standing player: the same lose and chase rules apply, using whichever of cube1
				// and cube6 is active.
				if (this.cub1.gon == 0 && !this.vvod && this.cube1.activeInHierarchy || this.cub6.gon == 0 && !this.vvod && this.cube6.activeInHierarchy)
				{
					if (this.uje == 0 && this.zan1 && !this.ide)
					{
						this.animator.SetTrigger("Idle");
						this.nav.speed = 0f;
						this.uje = 1;
						this.ujes = 1;
							this.pomoh = false;
						this.zan1 = false;
						this.vragi = -1;
							this.nav.speed = 0.4f;
							this.animator.SetTrigger("Run");
							this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
							this.poter.SetActive(true);
							this.poter.GetComponent<Presledov>().vrag = base.gameObject;
							this.nav.SetDestination(this.poter.gameObject.transform.position);
							this.bejit = true;
							Instantiate(this.poter, this.player.transform.position, this.player.transform.rotation);
						this.zan = false;
					}
				} 
				if (this.cub1.gon == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.pregrada && !this.vvod) && this.vragi == -1 && !this.neytral && this.sel == 0 || (this.cub1.gon == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.pregrada && !this.vvod) && this.vragi == 0 && !this.neytral && this.sel == 0 || (this.cub6.gon == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.pregrada && !this.vvod) && this.vragi == -1 && !this.neytral && this.sel == 0 || this.cub6.gon == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.pregrada && !this.vvod) && this.vragi == 0 && !this.neytral && this.sel == 0)))
				{
					if (!this.player.GetComponent<gg_anim>().mertv)
					{
						this.nav.speed = 0.4f;
						this.nav.SetDestination(this.player.transform.position);
						this.animator.SetTrigger("Run");
						this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
						this.uje = 0;
						this.ujes = 0;
						this.vragi = 0;
						this.zan = true;
						this.zan1 = true;
					}
				}
			}
			// The knight left the active knight detector (gons 0) during a knight chase: drop it
			// and leave a poter copy at the knight's position.
			if (this.cub3.gons == 0 && !this.vvod && this.cube3.activeInHierarchy && this.knight != null && this.knight.GetComponent<II_RICAR>().mertv1 == 0 || this.cub7.gons == 0 && !this.vvod && this.cube7.activeInHierarchy && this.knight != null && this.knight.GetComponent<II_RICAR>().mertv1 == 0)
			{
				if (this.uje == 0 && this.zan2 && !this.ide)
				{
				this.animator.SetTrigger("Idle");
				this.nav.speed = 0f;
				this.uje = 1;
				this.ujes = 1;
					this.pomoh = false;
				this.vragi = -1;
					this.nav.speed = 0.4f;
					this.animator.SetTrigger("Run");
					this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
					this.poter.SetActive(true);
					this.poter.GetComponent<Presledov>().vrag = base.gameObject;
					this.nav.SetDestination(this.poter.gameObject.transform.position);
					this.bejit = true;
					Instantiate(this.poter, this.knight.transform.position, this.knight.transform.rotation);
				this.zan2 = false;
				this.zan = false;
				}
			}
			// The active knight detector reports the knight: chase it as target 1, unless its line
			// is blocked or the archer is in water.
			if (this.cub3.gons == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.vvod && !this.pregradas) && this.vragi == -1 && this.knight != null || (this.cub3.gons == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.vvod && !this.pregradas) && this.vragi == 1 && this.knight != null || (this.cub7.gons == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.vvod && !this.pregradas) && this.vragi == -1 && this.knight != null || this.cub7.gons == 1 && this.dist != 20f && !this.povorot && this.Vinos > 0f && (!this.vvod && !this.pregradas) && this.vragi == 1 && this.knight != null)))
			{
				if (this.knight.GetComponent<II_RICAR>().mertv1 == 0 && this.knight !=null)
				{
					this.nav.speed = 0.4f;
					this.nav.SetDestination(this.knight.transform.position);
					this.animator.SetTrigger("Run");
					this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
					this.uje = 0;
					this.ujes = 0;
					this.vragi = 1;
					this.zan = true;
					this.zan2 = true;
				}
			}
			// Shoot the player from 5 to 20 units. The arrow is parented to Arrov to copy its
			// position, given a local rotation, unparented (keeping the world rotation), then
			// pushed with a 2000 force along its -up axis. The collider stays off while it is
			// moved.
			if (this.dist <= 20f && this.ujes == 0 && this.dist > 5f && !this.player.GetComponent<gg_anim>().mertv && !this.pregrada && !this.vvod && !this.bejit && this.vragi==0 && !this.ide && !this.reset)
			{
				this.nav.speed = 0f;
				this.animator.SetTrigger("Shoot");
				if (!this.streln)
				{
					for (int j = 0; j < this.Arrovv.Length; j++)
					{
						if (!this.Arrovv[j].activeInHierarchy && !this.streln)
						{
							this.Arrovv[j].GetComponent<BoxCollider>().enabled = false;
							this.Arrovv[j].SetActive(true);
							this.Arrovv[j].transform.parent = this.Arrov.transform;
							this.Arrovv[j].transform.position = this.Arrov.transform.position;
							this.Arrovv[j].transform.localRotation = new Quaternion(0.7f, 0f, 0f, -0.7f);
							this.Arrovv[j].transform.parent = null;
							this.Arrovv[j].GetComponent<Rigidbody>().AddForce(this.Arrovv[j].transform.up * -2000f);
							this.Arrovv[j].GetComponent<BoxCollider>().enabled = true;
							this.streln = true;
						}
					}
				}
				this.timer = 1.15f;
				this.povorot = true;
			}
			// Same shot at the knight when the active knight detector sees it. Outside the 5–20
			// band, or when not engaged, povorot clears and chasing can resume.
			if (this.dist <= 20f && this.ujes == 0 && this.dist > 5f)
			{
				if (this.cub3.gons == 1 && !this.pregradas && (!this.vvod && this.knight != null) && (!this.bejit && this.knight.GetComponent<II_RICAR>().mertv1 == 0) || this.cub7.gons == 1 && this.knight != null && (!this.pregradas && !this.vvod && !this.bejit && this.knight.GetComponent<II_RICAR>().mertv1 == 0))
				{
					if (this.vragi == 1 && !this.ide && !this.reset)
					{
				this.nav.speed = 0f;
				this.animator.SetTrigger("Shoot");
				if (!this.streln)
				{
					for (int k = 0; k < this.Arrovv.Length; k++)
					{
						if (!this.Arrovv[k].activeInHierarchy && !this.streln)
						{
							this.Arrovv[k].GetComponent<BoxCollider>().enabled = false;
							this.Arrovv[k].SetActive(true);
							this.Arrovv[k].transform.parent = this.Arrov.transform;
							this.Arrovv[k].transform.position = this.Arrov.transform.position;
							this.Arrovv[k].transform.localRotation = new Quaternion(0.7f, 0f, 0f, -0.7f);
							this.Arrovv[k].transform.parent = null;
							this.Arrovv[k].GetComponent<Rigidbody>().AddForce(this.Arrovv[k].transform.up * -2000f);
							this.Arrovv[k].GetComponent<BoxCollider>().enabled = true;
							this.streln = true;
						}
					}
				}
				this.timer = 1.15f;
				this.povorot = true;
					}
				}
			}
			else
			{
				this.povorot = false;
			}
			if (this.bejit)
			{
				this.animator.SetTrigger("Run");
				this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
			}
			// Closer than 5 but farther than 1.5: run to cube5. On the first frame of a retreat
			// its pivot is reset and the next random turn is delayed to 10 s.
			if (this.dist < 5f && this.dist > 1.5f && this.vragi != -1 && !this.vvod)
			{
				this.dist2 = Vector3.Distance(this.cube5.transform.position, base.transform.position);
				this.nav.speed = 0.4f;
				this.nav.SetDestination(this.cube5.transform.position);
				this.animator.SetTrigger("Run");
				this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
				if (!this.ide)
				{
				this.cubon=10f;
				this.cube5.transform.parent.rotation = new Quaternion(0f, 0f, 0f, 0f);
				}
				this.ide = true;
				this.povorot = false;
			}
			// Back in 8–15 units the retreat ends. Between 5 and 8 the archer keeps whichever mode
			// it is in, so it does not flip every frame.
			if (this.dist < 15f && this.dist > 8f)
			{
				this.ide = false;
				this.cubon=5f;
			}
			// Roll at 2 units or less. E.g. Vinos 0.7 becomes 0.2, and no roll follows until 6 s
			// of regain. At 1.0, two frames in range take it to 0.
			if (this.dist <= 2f && this.Vinos >= 0.5f && this.vragi != -1 && !this.vvod)
			{
				this.animator.SetTrigger("Roll");
				this.cube5.transform.parent.rotation = new Quaternion(0f, 0f, 0f, 0f);
				this.Vinos -= 0.5f;
			}
			// Every 5 s, cube5's pivot turns by a whole number of degrees from -50 to 49 around y,
			// which changes the retreat point.
			this.cubon -= Time.deltaTime;
			if (this.cubon <= 0f)
			{
				this.cubon = 5f;
				this.cube5.transform.parent.rotation = this.cube5.transform.parent.rotation * Quaternion.Euler(0f, UnityEngine.Random.Range(-50, 50), 0f);
			}
			// Standing in a "Death" trigger drains 0.1 HP per second, so full HP lasts 10 s.
			if (this.fire)
			{
				this.HP -= Time.deltaTime / 10f;
			}
			// Death disables movement, animation and UI and clears the tag. The bow is dropped
			// only if it was not put away. mertv = id then ends all further Update work as long as
			// id is nonzero.
			if (this.HP <= 0f && this.mertv == 0)
			{
				this.gameObject.GetComponent<CharacterController>().enabled = false;
				this.gameObject.GetComponent<Animator>().enabled = false;
				this.gameObject.tag = "Untagged";
				this.nav.speed = 0f;
				this.nav.enabled = false;
				this.UI.SetActive(false);
				this.shield.SetActive(false);
				this.icon.SetActive(false);
				this.krest.SetActive(true);
				if (!bilub) {
				this.bow.SetActive(true);
				this.bow.transform.parent = null;
				}
				this.mertv = this.id;
			}
		}
	}
	/// <summary>
	/// Hits, patrol points, "Death" zones and water are all recognised by the other collider's tag.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Death") {
			this.fire = true;
		}
		// Reaching the current point of a multi-point route advances puti cyclically, e.g. 3
		// points and puti 2 gives 3, which wraps to 0. The reached point is hidden and the next
		// one is shown.
		if (other.tag == "Путь1" && this.pat.Length > 1 && this.pat[this.puti] == other.gameObject)
		{
			this.puti++;
			if (this.puti == this.pat.Length)
			{
				this.puti = 0;
			}
			other.gameObject.SetActive(false);
			this.pat[this.puti].gameObject.SetActive(true);
		}
		// With a single point the archer idles there and sets vto until it leaves the trigger.
		if (other.tag == "Путь1" && this.pat.Length == 1 && this.pat[this.puti] == other.gameObject)
			{
				this.animator.SetTrigger("Idle");
				this.nav.speed = 0f;
				this.vto = true;
			}
		// Player hits ("ud" 0.015, "Supud" 0.05, "Sword" by UronMecha.Uron) award 6 Exp and force
		// the player as target even when neytral was true.
		if (other.tag == "ud")
		{
			this.HP -= 0.015f;
			this.nav.speed = 0f;
			this.animator.SetTrigger("Uron");
			this.player.GetComponent<gg_anim>().Exp += 6;
			this.zan1 = true;
			this.zan = true;
			this.neytral = false;
			this.vragi = 0;
			this.source.Stop();
			this.source.PlayOneShot(this.audio[0], 0.15f);
		}
		if (other.tag == "Supud")
		{
			this.HP -= 0.05f;
			this.nav.speed = 0f;
			this.animator.SetTrigger("Uron");
			this.neytral = false;
			this.vragi = 0;
			this.zan1 = true;
			this.zan = true;
			this.player.GetComponent<gg_anim>().Exp += 6;
			this.source.Stop();
			this.source.PlayOneShot(this.audio[0], 0.15f);
		}
		if (other.tag == "Sword")
		{
			this.HP -= other.GetComponent<UronMecha>().Uron;
			this.nav.speed = 0f;
			this.animator.SetTrigger("Uron");
			this.neytral = false;
			this.vragi = 0;
			this.zan1 = true;
			this.zan = true;
			this.player.GetComponent<gg_anim>().Exp += 6;
			this.source.Stop();
			this.source.PlayOneShot(this.audio[1], 0.3f);
		}
		// A knight's sword always costs 0.15 HP, but switches the target to the knight only if a
		// knight is known.
		if (other.tag == "SwordRic")
		{
			this.HP -= 0.15f;
			this.nav.speed = 0f;
			this.animator.SetTrigger("Uron");
			if (this.knight != null)
			{
				this.vragi = 1;
				this.zan2 = true;
				this.zan = true;
			}
			this.source.Stop();
			this.source.PlayOneShot(this.audio[1], 0.3f);
		}
		
		if (other.tag == "Water")
		{
			this.vvod = true;
			this.animator.SetBool("Swim", true);
		}
	}
	/// <summary>
	/// Undoes the water, single-patrol-point and fire states set on entry.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Water")
		{
			this.vvod = false;
			this.animator.SetBool("Swim", false);
		}
		if (other.tag == "Путь1" && this.pat.Length == 1 && this.pat[this.puti] == other.gameObject)
			{
				this.vto = false;
			}
		if (other.tag == "Death") {
			this.fire = false;
		}
	}
	/// <summary>
	/// Runs after the Animator has posed the skeleton, so the chest override here is what gets
	/// shown. Aiming happens only in the 5–20 band, outside a retreat or roll, on dry land, and
	/// with a clear line to the player.
	/// </summary>
	private void LateUpdate()
	{
		if (this.dist > 5f && (!this.pregrada && !this.ide) && (!this.vvod && this.dist <= 20f) && this.mertv == 0 && !this.animator.GetCurrentAnimatorStateInfo(0).IsName("stand_to_roll"))
		{
				// The player takes priority only when zan1 is set without zan2; otherwise the
				// knight is aimed at if known.
				if (this.zan1 && !this.zan2)
				{
					if (!this.player.GetComponent<gg_anim>().mertv)
						{
					Vector3 direction = this.player.transform.position - base.transform.position;
					direction.y = 0f;
					// Under 0.1 units of horizontal offset LookRotation gets no usable direction,
					// so the body is left unturned and the chest multiplied by identity.
					if (direction.magnitude < 0.1)
					{
						this.chest.rotation = this.chest.rotation * Quaternion.Euler(Vector3.zero);
					}
					else
					{
						// Turns the body on the horizontal plane toward the target at a rate of 10
						// × deltaTime, then points the chest at players with offset applied as
						// Euler angles.
						base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
						this.chest.LookAt(this.players);
						this.chest.rotation = this.chest.rotation * Quaternion.Euler(this.offset);
					}
						}
				}
				else if (this.zan2 && this.knight != null)
				{
					Vector3 direction = this.knight.transform.position - base.transform.position;
					direction.y = 0f;
					if (direction.magnitude < 0.1)
					{
						this.chest.rotation = this.chest.rotation * Quaternion.Euler(Vector3.zero);
					}
					else
					{
						base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
						this.chest.LookAt(this.knight.transform);
						this.chest.rotation = this.chest.rotation * Quaternion.Euler(this.offset);
					}
				}
		}
		else if (this.mertv ==0)
		{
			this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
		}
		// During the "stand_to_roll" state the chest is reset every frame even if the aiming
		// branch ran.
		if (this.animator.GetCurrentAnimatorStateInfo(0).IsName("stand_to_roll"))
		{
			this.chest.rotation = new Quaternion(0f, 0f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Every 0.2 s picks day or night detectors from h. The first test reduces to h in [18,24) with
	/// fvz 0, or h in [0,7) regardless of fvz. In [18,24) with fvz 1, and in [7,18), cube1 is used.
	/// No swap happens while the player is hidden.
	/// </summary>
	private IEnumerator Penie()
	{
		while (true)
		{
		if ((this.h >= 18f && this.h < 24f  && this.player.GetComponent<gg_anim>().fvz == 0 || (this.h >= 0f && this.h < 7f && this.player.GetComponent<gg_anim>().fvz == 0 || (this.h >= 18f && this.h < 24f && this.player.GetComponent<gg_anim>().fvz ==0  || this.h >= 0f && this.h < 7f))))
					{
			if (!this.cube6.activeInHierarchy && !this.pregrada)
			{
				this.noch = true;
				this.cube6.SetActive(true);
				this.cube1.SetActive(false);
				this.cub1.gon = 0;
			}
		}
		if (this.h >= 18f && this.h < 24f && this.player.GetComponent<gg_anim>().fvz ==1 && !this.cube1.activeInHierarchy && !this.pregrada)
			{
				this.noch = false;
				this.cube1.SetActive(true);
				this.cube6.SetActive(false);
				this.cub6.gon = 0;
			}			
		if (this.h >= 7f && this.h < 18f && !this.cube1.activeInHierarchy && !this.pregrada)
		{
			this.noch = false;
			this.cube1.SetActive(true);
			this.cube6.SetActive(false);
			this.cub6.gon=0;
		}
		// The knight detector swaps on h alone, and knight/knights are re-read from the active one
		// on every tick. This is why Update also clears the detectors' knight fields.
		if (this.h >= 18f && this.h < 24f || this.h >= 0f && this.h < 7f)
		{
			if (!this.cube7.activeInHierarchy || this.cube3.activeInHierarchy)
			{
				this.cube3.SetActive(false);
				this.cub3.gons = 0;
				this.cube7.SetActive(true);
			}
			this.knight = this.cub7.knight;
			this.knights = this.cub7.knights;
		}
		if (this.h >= 7f && this.h < 18f)
		{
			if (!this.cube3.activeInHierarchy || this.cube7.activeInHierarchy)
			{
				this.cube3.SetActive(true);
				this.cube7.SetActive(false);
				this.cub7.gons = 0;
			}
			this.knight = this.cub3.knight;
			this.knights = this.cub3.knights;
		}
		yield return new WaitForSeconds(0.2f);
		}
	}
	/// <summary>
	/// Every 0.08 s a ray is cast toward the player, with length equal to the distance, so only
	/// colliders in between count. A first hit on any of the listed tags, or no hit, means a clear
	/// line; any other collider sets the blocker.
	/// </summary>
	private IEnumerator Phys()
	{
		for (;;)
		{
			int mask = 96000;
			int masks = 96000;
			float dists = Vector3.Distance(this.player.transform.position, base.transform.position);
			if (this.sel == 1)
			{
				RaycastHit info;
				// The crouching case casts from one local up unit above the origin minus 0.2 world
				// units; the standing case uses two up units.
				if (Physics.Raycast(base.transform.position + base.transform.up - new Vector3(0f, 0.2f, 0f), this.player.transform.position - base.transform.position, out info, dists, mask))
				{
					if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || (info.collider.tag == "Krov" || info.collider.tag == "Water") || (info.collider.tag == "Leviy" || info.collider.tag == "DCT" || (info.collider.tag == "Zonavih" || info.collider.tag == "Sand")) || (info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || (info.collider.tag == "Water1" || info.collider.tag == "Sword")))
					{
						this.pregrada = false;
					}
					else
					{
						this.pregrada = true;
					}
				}
				else
				{
					this.pregrada = false;
				}
			}
			else
			{
				RaycastHit info;
				if (Physics.Raycast(base.transform.position + base.transform.up + base.transform.up, this.player.transform.position - base.transform.position, out info, dists, mask))
				{
					if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || (info.collider.tag == "Krov" || info.collider.tag == "Water") || (info.collider.tag == "Leviy" || info.collider.tag == "DCT" || (info.collider.tag == "Zonavih" || info.collider.tag == "Sand")) || (info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || (info.collider.tag == "Water1" || info.collider.tag == "Sword")))
					{
						this.pregrada = false;
					}
					else
					{
						this.pregrada = true;
					}
				}
				else
				{
					this.pregrada = false;
				}
			}
				// The knight ray always uses the standing height. With no knight, pregradas keeps
				// its last value.
				if (this.knight!=null)
				{
				RaycastHit info;
				float dists2 = Vector3.Distance(this.knight.transform.position, base.transform.position);
				if (Physics.Raycast(base.transform.position + base.transform.up + base.transform.up, this.knight.transform.position - base.transform.position, out info, dists2, masks))
				{
					if (info.collider.tag == "Knight" || info.collider.tag == "Bandit" || info.collider.tag == "Player" || (info.collider.tag == "Krov" || info.collider.tag == "Water") || (info.collider.tag == "Leviy" || info.collider.tag == "DCT" || (info.collider.tag == "Zonavih" || info.collider.tag == "Sand")) || (info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || (info.collider.tag == "Water1" || info.collider.tag == "Sword")))
					{
						this.pregradas = false;
					}
					else
					{
						this.pregradas = true;
					}
				}
				else
				{
					this.pregradas = false;
				}
					}
			yield return new WaitForSeconds(0.08f);
		}
	}
}
