/*
 * Runs a knight NPC that patrols waypoints, notices the player or a bandit, chases and attacks,
 * takes damage, dies, and offers a talk prompt when the player comes close. vragi holds the
 * current target (-1 none, 0 player, 1 bandit), and zan, zan1 and zan2 mark being engaged, engaged
 * with the player and engaged with a bandit. Child "eye" objects expose gon, gon2 and gons flags:
 * chase branches start when a flag is 1 and give up when it is 0. Penie swaps the eyes by hour of
 * day every 0.2 s, and Phys raycasts every 0.08 s to set pregrada and pregradas when the view is
 * blocked. Update turns all of this into NavMeshAgent speed and destination and Animator triggers,
 * OnTriggerEnter applies hits and advances the patrol, and LateUpdate turns the body.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections.Generic;
using CnControls;

public class II_RICAR : MonoBehaviour {
	
	/// <summary>
	/// Clips are used by index: 0 for light hits, 1 for sword, axe and arrow hits, 3 when the sword
	/// is drawn and 4 just before it is put away.
	/// </summary>
	public AudioClip[] audio;
	/// <summary>
	/// Points the knight turns toward while standing at a single waypoint, once the ght/ghts delay
	/// has run out.
	/// </summary>
	public GameObject[] povorot;
	public GameObject golov;
	public GameObject icon;
	public GameObject krest;
	public GameObject zvtop;
	public GameObject topcb;
	public GameObject UI;
	private NavMeshAgent nav;
	public GameObject sun;
	public Animator animator;
	private bool noch;
	public AudioSource source;
	public GameObject player;
	public GameObject ischezm;
	public Transform players;
	public GameObject bandit;
	public Transform bandits;
	public bool patr;
	/// <summary>
	/// Patrol waypoints. puti indexes the current one, and almost every behaviour branch first
	/// checks that the knight is within 100 units of it.
	/// </summary>
	public GameObject[] pat;
	public GameObject cube1;
	public GameObject cube2;
	public GameObject cube3;
	public GameObject cube4;
	public GameObject cube5;
	public GameObject cube6;
	public GameObject Ragdoll;
	public GameObject Otvet;
	public Text otvets;
	public string otvetss;
	public string otvee;
	private bool proig;
	public Image UIHP;
	public GameObject UINICK;
	public GameObject UIhp;
	public GameObject sword;
	/// <summary>
	/// Distance to the current target. It is only refreshed while ujes is 0, so otherwise it keeps
	/// its last value.
	/// </summary>
	public float dist;
	public float dist2;
	public float dist3;
	public int patrul;
	public int uje;
	public bool zan;
	public bool zan1;
	public bool zan2;
	/// <summary>
	/// 1 while the player crouches (gg_anim.prisel == 1). The crouch eye cube2 is then used instead
	/// of cube1/cube5.
	/// </summary>
	public int sel;
	/// <summary>
	/// 0 while alive. On death it takes id1, and Update then skips all of its logic.
	/// </summary>
	public int mertv1;
	public int id1;
	private bool pokazal;
	private bool pokazals;
	public bool attak;
	/// <summary>
	/// Set by Phys when something other than the allowed tags lies between the knight and the
	/// player. pregradas does the same for the bandit.
	/// </summary>
	public bool pregrada;
	public bool pregradas;
	/// <summary>
	/// True while the player stands within 2 units and the talk prompt is up. It blocks the chase
	/// branches and makes LateUpdate face the player.
	/// </summary>
	private bool stoit;
	/// <summary>
	/// True inside a "Water" trigger. It suspends most combat branches and, together with the
	/// head's TOnetRic.vvode, can kill the knight.
	/// </summary>
	public bool vvod;
	public int puti;
	public GameObject projector;
	/// <summary>
	/// Other knights this one watches, so it can join any of them that has a target.
	/// </summary>
	public List<GameObject> ostalniye;
	private bool pomoh;
	private GameObject pomohs;
	/// <summary>
	/// Hits taken since the last roll check. At 2 or more, Update may trigger "Otkat" and then
	/// resets the count.
	/// </summary>
	public int udari;
	public GameObject poter;
	/// <summary>
	/// Set whenever a poter pursuit marker is spawned. While it is set and the knight is near its
	/// waypoint, the Run trigger is re-sent every frame.
	/// </summary>
	public bool bejit;
	/// <summary>
	/// True while the knight stands in the trigger of its only waypoint (pat.Length == 1).
	/// </summary>
	public bool vto;
	private bool dmech;
	/// <summary>
	/// Countdown for drawing the sword. When it runs out the sword appears and the timer resets to
	/// 0.8 s.
	/// </summary>
	private float dmechs = 0.8f;
	private bool umech;
	/// <summary>
	/// Countdown for putting the sword away. The sound plays at 0.1 s left and the swap happens at
	/// 0 s, then the timer resets to 1.3 s.
	/// </summary>
	private float umechs = 1.3f;
	/// <summary>
	/// True once the put-away sequence has started, meaning the sword counts as sheathed until a
	/// target makes the knight draw it again.
	/// </summary>
	public bool bilu;
	/// <summary>
	/// The knight must stay idle with the sword out for this long, continuously, before it puts the
	/// sword away. Any other frame resets it to 1.
	/// </summary>
	public float tdoub = 1f;
	private bool ght;
	private bool ghts;
	/// <summary>
	/// Delay before the knight starts turning toward povorot. ght runs this timer, and ghts marks
	/// that it has run out.
	/// </summary>
	private float ghh = 0.5f;
	/// <summary>
	/// Health in the range 0..1, shown directly as the Image fill amount. The knight dies at 0 or
	/// below.
	/// </summary>
	public float HP = 1f;
	public int ujes = 1;
	public int vragi = -1;
	/// <summary>
	/// Indexes into space2, so it must stay in 0..9. spacee works the same way for the second
	/// language.
	/// </summary>
	public int space;
	public int spacee;
	private string[] space2 = new string[10];
	private float h;
	/// <summary>
	/// True inside a "Death" trigger. HP then drains by Time.deltaTime/10 per frame, so a full bar
	/// of 1 lasts 10 seconds.
	/// </summary>
	private bool fire;
	/// <summary>
	/// Cleared when the "Grafika:" pref is 0, 1 or 2. Any other stored value leaves it true.
	/// </summary>
	public bool krov = true;

	private glazaRicarya_dlyadr cub6;
	private glazaRicarya_dlyadr cub3;
	private glaza_ricarya cub1;
	private glaza_ricaryaprised cub2;
	private glaza_ricarya cub5;
	/// <summary>
	/// Only the y component is used, as a scratch value holding the difference between two
	/// rotations' y components.
	/// </summary>
	private Quaternion dss;


	/// <summary>
	/// Caches the components this script uses, then starts the two polling coroutines. Speed starts
	/// at 0, so the agent does not move until a branch sets it.
	/// </summary>
	void Start(){
		
		nav = GetComponent<NavMeshAgent>();
		nav.speed = 0f;

		animator = gameObject.GetComponent<Animator>();

		if(PlayerPrefs.GetInt("Grafika:") == 0){
			krov = false;
		}
		if(PlayerPrefs.GetInt("Grafika:") == 1){
			krov = false;
		}
		if(PlayerPrefs.GetInt("Grafika:") == 2){
			krov = false;
		}

		sun = GameObject.FindGameObjectWithTag("Sun");
		cub6 = cube6.GetComponent<glazaRicarya_dlyadr>();
		cub3 = cube3.GetComponent<glazaRicarya_dlyadr>();
		cub1 = cube1.GetComponent<glaza_ricarya>();
		cub2 = cube2.GetComponent<glaza_ricaryaprised>();
		cub5 = cube5.GetComponent<glaza_ricarya>();

		// StartCoroutine runs Penie up to its first yield right away. At that point h is still 0,
		// so the first pass takes the night branch.
		StartCoroutine (Penie());
		StartCoroutine (Phys());
		// Builds padding strings where space2[k] holds k spaces. For example, space2[3] is three
		// spaces and is used to indent the talk text.
		space2[0] = string.Empty;
		space2[1] = " ";
		space2[2] = " " + space2[1];
		space2[3] = " " + space2[2];
		space2[4] = " " + space2[3];
		space2[5] = " " + space2[4];
		space2[6] = " " + space2[5];
		space2[7] = " " + space2[6];
		space2[8] = " " + space2[7];
		space2[9] = " " + space2[8];
	}
	
	/// <summary>
	/// Each frame, in a fixed order: clear a dead bandit, handle rolls and help, run sword timers,
	/// drop lost targets, pick new ones, lose them behind obstacles, switch eyes, attack, talk, and
	/// check for death. Later steps can overwrite the speed and triggers set by earlier ones within
	/// the same frame.
	/// </summary>
	void Update(){
		
		if(mertv1 == 0){
			
			// Copies the sun's hour so Penie can read it without looking up the component.
			if(h != sun.GetComponent<Changehoursofday>().h){
				h = sun.GetComponent<Changehoursofday>().h;
			}
			
			// When the current bandit dies, every reference to it (here and in both bandit eyes)
			// is cleared and the knight returns to idle flags. Which death flag is read depends on
			// Luchnik: II_LUCHNIK for archers, II_BANDIT otherwise.
			if(bandit != null && bandit.GetComponent<Bandos>().Luchnik == false && bandit.GetComponent<II_BANDIT>().mertv != 0){
				bandit = null;
				bandits = null;
				cub6.bandit = null;
				cub6.bandits = null;
				cub6.gons = 0;
				cub3.bandit = null;
				cub3.bandits = null;
				cub3.gons = 0;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				pomoh = false;
				vragi = -1;
			}
			if(bandit != null && bandit.GetComponent<Bandos>().Luchnik == true && bandit.GetComponent<II_LUCHNIK>().mertv != 0){
				bandit = null;
				bandits = null;
				cub6.bandit = null;
				cub6.bandits = null;
				cub6.gons = 0;
				cub3.bandit = null;
				cub3.bandits = null;
				cub3.gons = 0;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				pomoh = false;
				vragi = -1;
			}
			
			// After two hits, the knight casts a 1-unit ray backwards from chest height and plays
			// the "Otkat" roll only if nothing is behind it. The counter resets whether or not the
			// roll happens.
			if(udari >= 2 && !vvod){
				RaycastHit hit;
				int mask = 95232;
				if (!Physics.Raycast (transform.position + Vector3.up, -transform.forward, out hit, 1, mask)) {
					nav.speed = 0;
					animator.SetTrigger("Otkat");
				}
				udari = 0;
			}
			
			if(vragi == -1){
				if(Vector3.Distance(pat[puti].transform.position, transform.position) < 100f){
					for(int i = 0; i < ostalniye.Count; i++){
						// With no enemy of its own, the knight runs to any living ally in
						// ostalniye that has one and copies its attak flag. pomoh marks that it is
						// helping pomohs, and drops when that ally is idle or dead.
						if(ostalniye[i].gameObject == pomohs && (pomoh == true && ostalniye[i].gameObject.GetComponent<II_RICAR>().vragi == -1 || ostalniye[i].gameObject.GetComponent<II_RICAR>().mertv1 != 0)){
							pomoh = false;
						}
						// Every ally that has a target overwrites the destination and pomohs, so
						// the last such ally in list order is the one the knight runs to.
						if(ostalniye[i].gameObject.GetComponent<II_RICAR>().vragi != -1 && ostalniye[i].gameObject.GetComponent<II_RICAR>().mertv1 == 0){
							nav.speed = 0.3f;
							nav.destination = ostalniye[i].gameObject.transform.position;
							animator.SetTrigger("Run");
							pomoh = true;
							pomohs = ostalniye[i].gameObject;
							if(ostalniye[i].gameObject.GetComponent<II_RICAR>().attak == true){
								attak = true;
							}
						}
					}
				}
			}
			
			UIHP.fillAmount = HP;
			
			// Draw sequence: once dmech is set, the sword is shown and ischezm hidden after 0.8 s.
			if(dmech == true){
				dmechs-=Time.deltaTime;
				if(dmechs <= 0.0f){
					dmechs = 0.8f;
					dmech = false;
					ischezm.SetActive (false);
					sword.SetActive (true);
					source.PlayOneShot(audio[3], 0.3f);
				}
			}
			
			if(umech == true){
				umechs-=Time.deltaTime;

				// proig makes the put-away sound play once per countdown instead of every frame
				// below 0.1 s.
				if(umechs <= 0.1f && proig == false){
					source.PlayOneShot(audio[4], 0.3f);
					proig = true;
				}
				if(umechs <= 0.0f){
					umechs = 1.3f;
					umech = false;
					ischezm.SetActive (true);
					sword.SetActive (false);
					proig = false;
				}
			}
			
			// Put-away: with no target, not pursuing, the sword out and idle, one continuous
			// second starts the "UberMech" animation and the 1.3 s countdown.
			if(vragi == -1 && bilu == false && bejit == false && sword.activeInHierarchy == true && umech == false && ujes == 1){
				tdoub -= Time.deltaTime;
				if(tdoub <= 0f){
					tdoub = 1f;
					umech = true;
					animator.SetTrigger("UberMech");
					bilu = true;
				}
			}else{
				tdoub = 1f;
			}
			
			// Any target while the sword is away and not already being drawn starts the draw. The
			// second alternative leaves out the bejit test, so pursuit does not prevent drawing.
			if(vragi != -1 && bilu == true  && bejit == false && sword.activeInHierarchy == false && dmech == false || sword.activeInHierarchy == false && vragi != -1 && dmech == false && bilu == true){
				bilu = false;
				dmech = true;
				animator.SetTrigger("DostMech");
			}
			
			// The player is dropped as a target when the eye for the current posture reports 0,
			// unless the knight is both helping an ally and standing at its single waypoint. The
			// standing eyes count only while active, while cube2 is read whatever its state.
			if(cub1.gon == 0 && sel == 0 && vragi == 0 && pomoh == false && cube1.activeInHierarchy == true ||
			   cub2.gon2 == 0 && sel == 1 && vragi == 0 && pomoh == false ||
			   cub1.gon == 0 && sel == 0 && vragi == 0 && vto == false && cube1.activeInHierarchy == true ||
			   cub2.gon2 == 0 && sel == 1 && vragi == 0 && vto == false ||
			   cub5.gon == 0 && sel == 0 && vragi == 0 && pomoh == false && cube5.activeInHierarchy == true ||
			   cub2.gon2 == 0 && sel == 1 && vragi == 0 && pomoh == false ||
			   cub5.gon == 0 && sel == 0 && vragi == 0 && vto == false && cube5.activeInHierarchy == true ||
			   cub2.gon2 == 0 && sel == 1 && vragi == 0 && vto == false){vragi = -1;}
			
			// The same give-up rule for a bandit, using the day or night bandit eye that is
			// active.
			if(cub3.gons == 0 && vragi == 1 && pomoh == false && cube3.activeInHierarchy == true ||
			   cub3.gons == 0 && vragi == 1 && vto == false && cube3.activeInHierarchy == true ||
			   cub6.gons == 0 && vragi == 1 && pomoh == false && cube6.activeInHierarchy == true ||
			   cub6.gons == 0 && vragi == 1 && vto == false && cube6.activeInHierarchy == true){vragi = -1;}
			
			// With no target, the nickname shows unless the talk panel is open. With a target in
			// clear sight, the HP bar shows instead.
			if(vragi == -1){
				if(pokazals == false){
					UIhp.SetActive(false);
					UINICK.SetActive(true);
				}else{
					UIhp.SetActive(true);
					UINICK.SetActive(false);
				}
			}else if(vragi == 1 && pregradas == false || vragi == 0 && pregrada == false){
				UIhp.SetActive(true);
				UINICK.SetActive(false);
			}
			
			if(ujes == 0){
				if(vragi == 0){dist = Vector3.Distance(player.transform.position , transform.position);
				}else if(vragi == 1){dist = Vector3.Distance(bandit.transform.position , transform.position);}
			}
			
			// A bandit target is chased every frame at 0.3. Later branches in this frame may raise
			// the speed to 0.4 or stop the knight.
			if(vragi == 1){
				nav.speed = 0.3f;
				nav.destination = bandit.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
			
			// attak is what allies copy in the help loop, so a knight fighting the player pulls in
			// its neighbours.
			if(vragi == 0){
				attak = true;
			}
			
			// A knight that does not patrol and has no target stands idle with all engagement
			// flags cleared.
			if(vragi == -1 && patr == false){
				animator.SetTrigger("Idle");
				nav.speed = 0f;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				vragi = -1;
				pomoh = false;
			}
			
			// With attak still set and no target, the knight takes the player back as target as
			// soon as its posture eye sees him with a clear line.
			if(attak == true && vragi == -1 && pregrada == false && cub1.gon == 1 && sel == 0 ||
			   attak == true && vragi == -1 && pregrada == false && cub2.gon2 == 1 && sel == 1 ||
			   attak == true && vragi == -1 && pregrada == false && cub5.gon == 1 && sel == 0){
				vragi = 0;
				zan = true;
				zan1 = true;
			}
			
			// Leash: once 100 or more units from the current waypoint, a patrolling knight drops
			// everything and runs back to it at 0.4.
			if(Vector3.Distance(pat[puti].transform.position, transform.position) >= 100f && patr == true){
				dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
				nav.speed = 0.4f;
				nav.destination = pat[puti].transform.position;
				animator.SetTrigger("Run");
				vragi = -1;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				pomoh = false;
			}
			
			// Target lost, either because nothing engages the knight or because the target is
			// behind an obstacle. Patrolling knights spawn a poter copy at the target's last
			// position and chase it, while stationary ones do the same below.
			if(ujes == 1 && zan1 == false && zan2 == false && vvod == false ||
			   vragi == 1 && pregradas == true ||
			   vragi == 0 && pregrada == true){
				if(pomoh == false){
					if(patr == true && stoit == false && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
						if(vragi == 0){
							nav.speed = 0.3f;
							animator.SetTrigger("Run");
							poter.SetActive(true);
							// vrag is set on the poter prefab before Instantiate, so the copy
							// carries its owner and draws the knight to itself.
							poter.GetComponent<PresledovRic>().vrag = gameObject;
							nav.destination = poter.gameObject.transform.position;
							Instantiate(poter,player.transform.position,player.transform.rotation);
							bejit = true;
						}
						if(vragi == 1 && bandit != null && bandit.GetComponent<Bandos> ().Luchnik == false && bandit.GetComponent<II_BANDIT> ().mertv == 0 ||
						   vragi == 1 && bandit != null && bandit.GetComponent<Bandos> ().Luchnik == true && bandit.GetComponent<II_LUCHNIK> ().mertv == 0){
							nav.speed = 0.3f;
							animator.SetTrigger("Run");
							poter.SetActive(true);
							poter.GetComponent<PresledovRic>().vrag = gameObject;
							nav.destination = poter.gameObject.transform.position;
							Instantiate(poter,bandit.transform.position,bandit.transform.rotation);
							bejit = true;
						}
						// After the marker is spawned, all targets are cleared. If no marker was
						// spawned and the knight is not parked at a single waypoint, it walks on
						// to its waypoint.
						zan = false;
						zan1 = false;
						zan2 = false;
						vragi = -1;
						uje = 1;
						ujes = 1;
						if(bejit == false && vto == false){
							dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
							nav.speed = 0.3f;
							nav.destination = pat[puti].transform.position;
							animator.SetTrigger("Walk");
						}
						pomoh = false;
					}
					// The stationary variant also spawns a marker, but it sets speed to 0 at the
					// end of the block, so the knight ends this frame standing.
					if(patr == false && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f || 
					   vto == true && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
						animator.SetTrigger("Idle");
						if(vragi == 0){
							nav.speed = 0.4f;
							animator.SetTrigger("Run");
							poter.SetActive(true);
							poter.GetComponent<PresledovRic>().vrag = gameObject;
							nav.destination = poter.gameObject.transform.position;
							Instantiate (poter,player.transform.position,player.transform.rotation);
						}
						if(vragi == 1 && bandit != null && bandit.GetComponent<Bandos> ().Luchnik == false && bandit.GetComponent<II_BANDIT> ().mertv == 0 ||
						   vragi == 1 && bandit != null && bandit.GetComponent<Bandos> ().Luchnik == true && bandit.GetComponent<II_LUCHNIK> ().mertv == 0){
							nav.speed = 0.4f;
							animator.SetTrigger("Run");
							poter.SetActive(true);
							poter.GetComponent<PresledovRic>().vrag = gameObject;
							nav.destination = poter.gameObject.transform.position;
							Instantiate(poter,bandit.transform.position,bandit.transform.rotation);
						}
						pomoh = false;
						nav.speed = 0f;
						uje = 1;
						ujes = 1;
						zan = false;
						zan1 = false;
						zan2 = false;
						vragi = -1;
					}
				}
			}
			
			// When the player's crouch state changes, the active eye is swapped and the flags of
			// the eyes being turned off are zeroed, so a stale detection is not carried over.
			if(player.GetComponent<gg_anim>().prisel == 1){
				if(sel == 0){
					sel = 1;
					cube1.SetActive(false);
					cube5.SetActive(false);
					cube2.SetActive(true);
					cub5.gon = 0;
					cub1.gon = 0;
				}
			}else if(player.GetComponent<gg_anim>().prisel == 0 && sel == 1){
				sel = 0;
				if(noch == false){
					cube1.SetActive(true);
				}
				if(noch == true){
					cube5.SetActive(true);
				}
				cube2.SetActive(false);
				cub2.gon2 = 0;
			}
			
			// With the player hidden near the path, all player eyes are switched off and zeroed. A
			// knight that was chasing the player switches to marker pursuit.
			if(pregrada == true && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f) {
				cube1.SetActive(false);
				cube5.SetActive(false);
				cub5.gon = 0;
				cube2.SetActive(false);
				cub1.gon = 0;
				cub2.gon2 = 0;
				uje = 1;
				ujes = 1;
				if(vragi == 0){
					vragi = -1;
					nav.speed = 0.3f;
					animator.SetTrigger("Run");
					poter.SetActive(true);
					poter.GetComponent<PresledovRic>().vrag = gameObject;
					nav.destination = poter.gameObject.transform.position;
					bejit = true;
					Instantiate(poter, player.transform.position, player.transform.rotation);
				}
				zan = false;
				zan1 = false;
			}
			
			// With a clear view, the eye matching posture and time of day is re-enabled: cube2
			// when crouching, cube1 by day and cube5 at night.
			if(pregrada == false){
				if(sel == 1){
					cube1.SetActive(false);
					cube5.SetActive(false);
					cub5.gon = 0;
					cube2.SetActive (true);
					cub1.gon = 0;
				}
				if(sel == 0){
					if(noch == false){
						cube1.SetActive(true);
					}
					if(noch == true){
						cube5.SetActive(true);
					}
					cube2.SetActive(false);
					cub2.gon2 = 0;
				}
			}
			
			if(pregrada == true && vragi != 0) {
				cube1.SetActive(false);
				cube5.SetActive(false);
				cub5.gon = 0;
				cube2.SetActive(false);
				cub1.gon = 0;
				cub2.gon2 = 0;
				uje = 1;
				ujes = 1;
			}
			
			if(pregrada == false){
				if(sel == 1){
					cube1.SetActive(false);
					cube5.SetActive(false);
					cub5.gon = 0;
					cube2.SetActive (true);
					cub1.gon = 0;
				}
				if(sel == 0){
					if(noch == false){
						cube1.SetActive(true);
					}
					if(noch == true){
						cube5.SetActive(true);
					}
					cube2.SetActive(false);
					cub2.gon2 = 0;
				}
			}
			
			// The crouch eye decides here. Losing the player while zan1 is set sends the knight
			// after a marker, and seeing him while clear and not talking makes it run straight at
			// him at 0.4.
			if(sel == 1){
				if(cub2.gon2 == 0 && zan == false && vvod == false && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f && uje == 0 && zan1 == true){
					animator.SetTrigger("Idle");
					nav.speed = 0f;
					uje = 1;
					ujes = 1;
					zan1 = false;
					vragi = -1;
					nav.speed = 0.4f;
					animator.SetTrigger("Run");
					poter.SetActive(true);
					poter.GetComponent<PresledovRic>().vrag = gameObject;
					nav.destination = poter.gameObject.transform.position;
					bejit = true;
					Instantiate (poter,player.transform.position,player.transform.rotation);
					zan = false;
					pomoh = false;
				}
				if(cub2.gon2 == 1 && dist != 3f && pregrada == false && stoit == false && vvod == false && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f && vragi == 0 && player.GetComponent<gg_anim>().mertv == false){
					nav.speed = 0.4f;
					nav.destination = player.transform.position;
					animator.SetTrigger("Run");
					uje = 0;
					ujes = 0;
					zan = true;
					zan1 = true;
				}
			}else if(sel == 0){
				// The same two cases for standing, using whichever of cube1 or cube5 is active.
				if(cub1.gon == 0 && zan == false && vvod == false && cube1.activeInHierarchy == true || cub5.gon == 0 && zan == false && vvod == false && cube5.activeInHierarchy == true){
					if(uje == 0 && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f && zan1 == true){
						animator.SetTrigger("Idle");
						nav.speed = 0f;
						uje = 1;
						ujes = 1;
						zan1 = false;
						vragi = -1;
						nav.speed = 0.4f;
						animator.SetTrigger("Run");
						poter.SetActive(true);
						poter.GetComponent<PresledovRic>().vrag = gameObject;
						nav.destination = poter.gameObject.transform.position;
						bejit = true;
						Instantiate (poter,player.transform.position,player.transform.rotation);
						zan = false;
						pomoh = false;
					}
				}
				if(cub1.gon == 1 && dist != 3f && pregrada == false && stoit == false && vvod == false || cub5.gon == 1 && dist != 3f && pregrada == false && stoit == false && vvod == false){
					if(vragi == 0 && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f && player.GetComponent<gg_anim>().mertv == false){
						nav.speed = 0.4f;
						nav.destination = player.transform.position;
						animator.SetTrigger("Run");
						uje = 0;
						ujes = 0;
						zan = true;
						zan1 = true;
					}
				}
			}
			
			// Losing sight of a living bandit it was fighting makes the knight spawn a marker at
			// the bandit and pursue it.
			if(cub3.gons == 0 && vvod == false && cube3.activeInHierarchy == true && bandit != null && bandit.GetComponent<Bandos>().Luchnik == false && bandit.GetComponent<II_BANDIT>().mertv == 0 ||
			   cub6.gons == 0 && vvod == false && cube6.activeInHierarchy == true && bandit != null && bandit.GetComponent<Bandos>().Luchnik == false && bandit.GetComponent<II_BANDIT>().mertv == 0 ||
			   cub6.gons == 0 && vvod == false && cube6.activeInHierarchy == true && bandit != null && bandit.GetComponent<Bandos>().Luchnik == true && bandit.GetComponent<II_LUCHNIK>().mertv == 0 ||
			   cub3.gons == 0 && vvod == false && cube3.activeInHierarchy == true && bandit != null && bandit.GetComponent<Bandos>().Luchnik == true && bandit.GetComponent<II_LUCHNIK>().mertv == 0){
				if(uje == 0 && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f && zan2 == true){
					animator.SetTrigger("Idle");
					nav.speed = 0f;
					uje = 1;
					ujes = 1;
					zan2 = false;
					vragi = -1;
					nav.speed = 0.4f;
					animator.SetTrigger("Run");
					poter.SetActive(true);
					poter.GetComponent<PresledovRic>().vrag = gameObject;
					nav.destination = poter.gameObject.transform.position;
					bejit = true;
					Instantiate(poter,bandit.transform.position,bandit.transform.rotation);
					zan = false;
					pomoh = false;
				}
			}
			
			if(bejit == true && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
				animator.SetTrigger("Run");
			}
			
			// A bandit seen by the active bandit eye with a clear line becomes the target, even if
			// the knight had none before.
			if(cub3.gons == 1 && dist != 3f && vvod == false && pregradas == false && vragi == -1 && bandit != null && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f ||
			   cub3.gons == 1 && dist != 3f && vvod == false && pregradas == false && vragi == 1 && bandit != null && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f ||
			   cub6.gons == 1 && dist != 3f && vvod == false && pregradas == false && vragi == -1 && bandit != null && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f ||
			   cub6.gons == 1 && dist != 3f && vvod == false && pregradas == false && vragi == 1 && bandit != null && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
				nav.speed = 0.4f;
				nav.destination = bandit.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
			
			// Within 1.2 units of the target, the knight stops and attacks only with the sword
			// drawn and not being put away. "indanger" stays true while that range holds and is
			// cleared otherwise.
			if(dist <= 1.2f && ujes == 0){
				if(player.GetComponent<gg_anim>().mertv == false && vvod == false && mertv1 == 0 && bilu == false && sword.activeInHierarchy == true && vragi != -1){
					nav.speed = 0f;
					animator.SetTrigger("Attack");
					animator.SetBool("indanger", true);
				}
				// This second attack check is for bandit fights and does not test whether the
				// player is dead.
				if(cub3.gons == 1 && vvod == false ||
				   cub6.gons == 1 && vvod == false){
					if(mertv1 == 0 && bilu == false && sword.activeInHierarchy == true && vragi != -1){
						nav.speed = 0f;
						animator.SetTrigger("Attack");
						animator.SetBool("indanger", true);
					}
				}
			}else{
				animator.SetBool("indanger", false);
			}
			// Always the distance to the player, whatever the current target. It drives the talk
			// prompt.
			dist3 = Vector3.Distance(player.transform.position , transform.position);
			
			// Talk prompt: within 2 units, not targeting the player, not engaged and not in water,
			// the knight stops and shows the message. The "Podbor" button then fills the answer,
			// using otvetss with space padding when "Lan:" is 1 and otvee with spacee padding when
			// it is 2. Any other value leaves the text unchanged.
			if(dist3 < 2f && vragi != 0 && mertv1 == 0 && zan == false && vvod == false){
				player.GetComponent<gg_anim>().Soobschenie.SetActive(true);
				pokazal = true;
				animator.SetTrigger("Idle");
				nav.speed = 0f;
				stoit = true;
				if(CnInputManager.GetButtonDown("Podbor")){
					if(PlayerPrefs.GetInt("Lan:") == 1){
						otvets.text = space2[space];
						otvets.text += otvetss;
					}
					if(PlayerPrefs.GetInt("Lan:") == 2){
						otvets.text = space2[spacee] + otvee;
					}
					UIhp.SetActive(true);
					Otvet.SetActive(true);
					pokazals = true;
				}
			}else{
				stoit = false;
				// pokazal makes the prompt close once, when the player steps away, instead of
				// every frame.
				if(pokazal == true && vvod == false){
					animator.SetTrigger("Idle");
					nav.speed = 0;
					player.GetComponent<gg_anim>().Soobschenie.SetActive(false);
					Otvet.SetActive(false);
					UIhp.SetActive(false);
					pokazal = false;
					pokazals = false;
				}
			}

			// After 0.5 s, ghts lets LateUpdate start turning toward povorot.
			if(ght == true){
				ghh -= Time.deltaTime;
				if(ghh <= 0f){
					ght = false;
					ghts = true;
					ghh = 0.5f;
				}
			}

			// The timer only starts while parked at a single waypoint, stopped, not talking and in
			// the "Idle" state. The ghts check keeps it from restarting once it has run out.
			if(vto == true){
				if(nav.speed == 0f && stoit == false){
					if(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && ghts == false){
						ght = true;
					}
				}
			}
			
			if(fire == true){
				HP-= Time.deltaTime/10;
			}
			
			// Death happens once, gated by mertv1 == 0. The controller and animator are disabled,
			// the sword is detached as a free physics body, the object is untagged and mertv1
			// becomes id1. If id1 is 0, the knight still counts as alive to every mertv1 check.
			if(HP <= 0f || vvod == true && golov.GetComponent<TOnetRic>().vvode == true){
				if(mertv1 == 0){
					zvtop.SetActive(false);
					icon.SetActive(false);
					krest.SetActive(true);
					topcb.tag = "Untagged";
					gameObject.GetComponent<CharacterController>().enabled = false;
					gameObject.GetComponent<Animator>().enabled = false;
					gameObject.tag = "Untagged";
					sword.GetComponent<BoxCollider>().enabled = true;
					sword.GetComponent<Rigidbody>().isKinematic = false;
					sword.transform.parent = null;
					nav.speed = 0f;
					nav.enabled = false;
					UI.SetActive(false);
					mertv1 = id1;
					zan = false;
					zan2 = false;
					zan1 = false;
					ujes = 1;
					uje = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Patrol: touching the current waypoint advances puti and wraps it. For example, with 3
	/// waypoints, index 2 goes to 3 and then to 0. The reached waypoint is hidden and the next one
	/// shown, so only the current one is active. Touches on any other waypoint are ignored.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Путь1") {
			if (pat[puti] == other.gameObject && pat.Length > 1) {
				puti++;
				if (puti == pat.Length) {
					puti = 0;
				}
				other.gameObject.SetActive (false);
				pat[puti].gameObject.SetActive(true);
			}
		}
		
		// With a single waypoint, reaching it parks the knight there and sets vto.
		if (other.tag == "Путь1") {
			if (pat[puti] == other.gameObject && pat.Length == 1) {
				animator.SetTrigger("Idle");
				nav.speed = 0f;
				vto = true;
			}
		}
		
		if (other.tag == "Death"){
			fire = true;
		}

		// Hits count only near the path. Damage per tag is ud 0.01, Supud 0.04, Sword its
		// UronMecha.Uron plus 0.05, ToporBandita 0.1 and Arrow 0.025. Player weapons also give 2
		// Exp and, if the knight is free, make the player its target.
		if(other.tag == "ud" && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
			HP-=0.01f;
			nav.speed = 0;
			animator.SetTrigger("Uron");
			udari++;
			source.Stop();
			source.PlayOneShot(audio[0], 0.15f);
			player.GetComponent<gg_anim>().Exp+=2;
			if(zan == false){
				nav.speed = 0.4f;
				nav.destination = player.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 0;
				attak = true;
				zan = true;
				zan1 = true;
			}
		}
		if(other.tag == "Supud" && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
			HP-=0.04f;
			nav.speed = 0;
			animator.SetTrigger("Uron");
			udari++;
			source.Stop();
			source.PlayOneShot(audio[0], 0.15f);
			player.GetComponent<gg_anim>().Exp+=2;
			if(zan == false){
				nav.speed = 0.4f;
				nav.destination = player.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 0;
				attak = true;
				zan = true;
				zan1 = true;
			}
		}
		
		if(other.tag == "Sword" && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
			HP-=other.GetComponent<UronMecha>().Uron + 0.05f;
			nav.speed = 0;
			animator.SetTrigger("Uron");
			udari++;
			source.Stop();
			source.PlayOneShot(audio[1], 0.2f);
			player.GetComponent<gg_anim>().Exp+=2;
			if(zan == false){
				nav.speed = 0.4f;
				nav.destination = player.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 0;
				attak = true;
				zan = true;
				zan1 = true;
			}
		}
		
		// An axe hit turns the knight on the bandit it currently tracks, not on the collider's
		// owner. Nothing retargets if no bandit is tracked.
		if(other.tag == "ToporBandita" && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
			HP-=0.1f;
			nav.speed = 0;
			source.Stop();
			source.PlayOneShot(audio[1], 0.2f);
			animator.SetTrigger("Uron");
			udari++;
			if(zan == false && bandit != null){
				nav.speed = 0.4f;
				nav.destination = bandit.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
		}
		
		if(other.tag == "Arrow" && Vector3.Distance(pat[puti].transform.position , transform.position) < 100f){
			HP-=0.025f;
			nav.speed = 0;
			source.Stop();
			source.PlayOneShot(audio[1], 0.15f);
			// The arrow retarget also requires that the tracked bandit is not this knight itself.
			if(zan == false && bandit != gameObject && bandit != null){
				nav.speed = 0.4f;
				nav.destination = bandit.transform.position;
				animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
			animator.SetTrigger("Uron");
			udari++;
		}
		if(other.tag == "Water"){
			vvod = true;
		}
	}

	/// <summary>
	/// Leaving water or the single waypoint undoes the matching flags. Leaving any "Путь1" trigger
	/// with a single-waypoint patrol also resets the look-around delay.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if(other.tag == "Water"){
			vvod = false;
			animator.SetTrigger("Idle");
		}
		if (other.tag == "Путь1") {
			if (pat.Length == 1 && pat [puti] == other.gameObject) {
				vto = false;
			}
		}
		if (other.tag == "Путь1") {
			if (pat.Length == 1) {
				ght = false;
				ghts = false;
			}
		}
		
		if (other.tag == "Death"){
			fire = false;
		}
	}
	
	/// <summary>
	/// Turns the body. Turning happens toward povorot points while parked, toward the player while
	/// talking, and toward the target within 2.5 units in combat. Each early return when a target
	/// is under 0.1 units away also skips every later turn in this call.
	/// </summary>
	void LateUpdate () {
		
		if (ghts == true && stoit == false) {
			for (int i = 0; i < povorot.Length; i++) {
				Vector3 direction = povorot [i].transform.position - transform.position;
				
				// Compares absolute y components of the current and desired rotations, and dss.y
				// becomes their absolute difference. For pure yaw, y equals sin(yaw/2): from
				// facing 0 to a target at 20 degrees, the values are 0 and about 0.174, so the
				// difference of 0.174 passes the 0.05 threshold and "Povorot" plays.
				if ((transform.rotation.y * Mathf.Sign (transform.rotation.y)) >= (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y))) {
					dss.y = (transform.rotation.y * Mathf.Sign (transform.rotation.y)) - (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y));
				}
				if ((transform.rotation.y * Mathf.Sign (transform.rotation.y)) < (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y))) {
					dss.y = (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y)) - (transform.rotation.y * Mathf.Sign (transform.rotation.y));
				}
				
				if (dss.y >= 0.05f) {
					animator.SetBool("Povorot", true);
				} else {
					animator.SetBool("Povorot", false);
				}
				
				direction.y = 0;
				if (direction.magnitude < 0.1)
					return;
				// The points are slerped toward one after another within the same frame, so later
				// entries in povorot pull the final heading.
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3.5f * Time.deltaTime);
			}
		}
		
		// While talking, the knight turns slowly (3.5 per second factor) to face the player, with
		// the same "Povorot" test.
		if (stoit == true && zan == false && mertv1 == 0) {
			
			Vector3 direction = player.transform.position - transform.position;
			
			if ((transform.rotation.y * Mathf.Sign (transform.rotation.y)) >= (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y))) {
				dss.y = (transform.rotation.y * Mathf.Sign (transform.rotation.y)) - (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y));
			}
			if ((transform.rotation.y * Mathf.Sign (transform.rotation.y)) < (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y))) {
				dss.y = (Quaternion.LookRotation (direction).y * Mathf.Sign (Quaternion.LookRotation (direction).y)) - (transform.rotation.y * Mathf.Sign (transform.rotation.y));
			}
			
			if (dss.y >= 0.05f) {
				animator.SetBool("Povorot", true);
			} else {
				animator.SetBool("Povorot", false);
			}
			
			direction.y = 0;
			if (direction.magnitude < 0.1)
				return;
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 3.5f * Time.deltaTime);
		}
		
		if (stoit == false && animator.GetBool ("Povorot") == true && ghts == false) {
			animator.SetBool("Povorot", false);
		}
		
		// Combat facing turns faster (10 per second factor) once the target is within 2.5 units
		// and visible. With vragi 1, the knight faces the player if only zan1 is set, or the
		// bandit if zan2 is set.
		if (vragi == 1 && dist <= 2.5f && pregradas == false && mertv1 == 0) {
			if (zan1 == true && zan2 == false) {
				if (player.GetComponent<gg_anim> ().mertv == false) {
					Vector3 direction = player.transform.position - transform.position;
					direction.y = 0;
					if (direction.magnitude < 0.1)
						return;
					transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 10f * Time.deltaTime);
				}
			} else if (zan2 == true) {
				Vector3 direction = bandit.transform.position - transform.position;
				direction.y = 0;
				if (direction.magnitude < 0.1)
					return;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 10f * Time.deltaTime);
			}
		}
		
		if (vragi == 0 && dist <= 2.5f && pregrada == false && mertv1 == 0) {
			Vector3 direction = player.transform.position - transform.position;
			direction.y = 0;
			if (direction.magnitude < 0.1)
				return;
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), 10f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Every 0.2 s, picks day or night eyes from the hour h. Hours 0–7 are always night. Hours
	/// 18–24 are night unless the player's fvz is 1. Player eyes are not swapped while pregrada is
	/// set.
	/// </summary>
	IEnumerator Penie(){
		
		while(true){
			
			if( (h >= 18f && h < 24f && player.GetComponent<gg_anim>().fvz == 0) ||
			   (h >= 0f && h < 7f && player.GetComponent<gg_anim>().fvz == 0) ||
			   (h >= 18f && h < 24f && player.GetComponent<gg_anim>().fvz == 0) ||
			   (h >= 0f && h < 7f)){
				if(cube5.activeInHierarchy == false && pregrada == false){
					noch = true;
					cube5.SetActive (true); 
					cube1.SetActive (false);
					cub1.gon = 0;
				}
			}
			if(h >= 18f && h < 24f && player.GetComponent<gg_anim>().fvz == 1 && cube1.activeInHierarchy == false && pregrada == false){
				noch = false;
				cube1.SetActive (true); 
				cube5.SetActive (false);
				cub5.gon = 0;
			}
			if(h >= 7f && h < 18f && cube1.activeInHierarchy == false && pregrada == false){
				noch = false;
				cube1.SetActive (true); 
				cube5.SetActive (false);
				cub5.gon = 0;
			}
			// Bandit eyes follow the hour alone: cube6 at night and cube3 by day. The tracked
			// bandit is copied from the active one on every pass, so it always mirrors what that
			// eye reports.
			if(h >= 18f && h < 24f || h >= 0f && h < 7f){
				if(cube6.activeInHierarchy == false || cube3.activeInHierarchy == true){
					cube3.SetActive(false);
					cub3.gons = 0;
					cube6.SetActive (true); 
				}
				bandit = cub6.bandit;
				bandits = cub6.bandits;
			}
			if(h >= 7f && h < 18f){
				if(cube3.activeInHierarchy == false || cube6.activeInHierarchy == true){
					cube3.SetActive (true); 
					cube6.SetActive (false);
					cub6.gons = 0;
				}
				bandit = cub3.bandit;
				bandits = cub3.bandits;
			}
			
			yield return new WaitForSeconds (0.2f);
		}
	}
	
	/// <summary>
	/// Every 0.08 s, casts a ray toward the player, as long as the distance to him, to decide
	/// pregrada. Hitting a collider with one of the listed tags, or hitting nothing, counts as a
	/// clear view. Any other tag counts as blocked.
	/// </summary>
	IEnumerator Phys(){
		
		while(true){
			int mask = 96000;
			int masks = 96000;
			
			float dists = Vector3.Distance(player.transform.position, transform.position);
			RaycastHit info;
			
			// The crouch ray starts lower (one up minus 0.2) than the standing ray (two ups), to
			// match the crouch eye.
			if(sel == 1){
				if(Physics.Raycast(transform.position + transform.up - new Vector3(0,0.2f,0), player.transform.position - transform.position, out info, dists, mask)) {
					if(info.collider.tag=="Player" ||
					   info.collider.tag=="Bandit" ||
					   info.collider.tag=="Knight" ||
					   info.collider.tag=="Krov" ||
					   info.collider.tag=="Water" ||
					   info.collider.tag=="Leviy" ||
					   info.collider.tag=="DCT" ||
					   info.collider.tag=="Zonavih" ||
					   info.collider.tag=="Sand" ||
					   info.collider.tag=="Ruka" ||
					   info.collider.tag=="Rukaprikrep" ||
					   info.collider.tag=="Water1" ||
					   info.collider.tag=="Sword" 
					   ){
						
						pregrada = false;
					}else{
						pregrada = true;
					}
				}else{
					pregrada = false;
				}
			}else{
				if(Physics.Raycast(transform.position + transform.up + transform.up, player.transform.position - transform.position, out info, dists, mask)) {
					if(info.collider.tag=="Player" ||
					   info.collider.tag=="Bandit" ||
					   info.collider.tag=="Knight" ||
					   info.collider.tag=="Krov" ||
					   info.collider.tag=="Water" ||
					   info.collider.tag=="Leviy" ||
					   info.collider.tag=="DCT" ||
					   info.collider.tag=="Zonavih" ||
					   info.collider.tag=="Sand" ||
					   info.collider.tag=="Ruka" ||
					   info.collider.tag=="Rukaprikrep" ||
					   info.collider.tag=="Water1" ||
					   info.collider.tag=="Sword"){
						
						pregrada = false;
					}else{
						pregrada = true;
					}
				}else{
					pregrada = false;
				}
			}
			
			// The bandit ray runs only while a bandit is tracked. With none, pregradas keeps its
			// last value.
			if(bandit != null){
				float dists2 = Vector3.Distance(bandit.transform.position, transform.position);
				RaycastHit info2;
				
				if(Physics.Raycast(transform.position + transform.up + transform.up, bandit.transform.position - transform.position, out info2, dists2, masks)) {
					if(info2.collider.tag == "Bandit" ||
					   info2.collider.tag == "Knight" ||
					   info2.collider.tag == "Player" ||
					   info2.collider.tag == "Krov" || 
					   info2.collider.tag == "Water" ||
					   info2.collider.tag == "Leviy" ||
					   info2.collider.tag == "DCT" ||
					   info2.collider.tag == "Zonavih" ||
					   info2.collider.tag == "Sand" ||
					   info2.collider.tag == "Ruka" ||
					   info2.collider.tag == "Rukaprikrep" ||
					   info2.collider.tag == "Water1" ||
					   info2.collider.tag == "Sword"){
						
						pregradas = false;
					}else{
						pregradas = true;
					}
				}else{
					pregradas = false;
				}
			}
			yield return new WaitForSeconds (0.08f);
		}
	}
}
