/*
 * Drives one melee bandit enemy. Each frame Update reads the hour, its detector child objects and
 * its line-of-sight flags, then chooses what to do: patrol, idle, help a fighting ally, chase and
 * attack the player or a knight, block with a shield, or run to a search marker after losing its
 * target. Two coroutines started in Start feed that choice. Penie runs every 0.2 s, swaps the day
 * and night detectors and copies the knight they report. Phys runs every 0.08 s and raycasts
 * toward the player and the knight to set pregrada and pregradas. OnTriggerEnter applies hits,
 * patrol progress, water and burning zones, and LateUpdate turns the body toward the target, all
 * sharing the vragi, ujes/uje and zan state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Needs a NavMeshAgent and an Animator on the same object, both fetched in Start, and a
/// CharacterController that is disabled on death. The many public references must be assigned,
/// since Start and Update use them without null checks.
/// </summary>
public class II_BANDIT : MonoBehaviour
{
    /// <summary>
    /// Clips by index: 0 unblocked punch hits, 1 and 2 blocked hits, 3 sword hits, 4 sword drawn, 5
    /// sword sheathed. The array therefore needs at least six entries.
    /// </summary>
    public AudioClip[] audio;
    /// <summary>
    /// True while running to help the ally stored in pomohs. It is only examined while this bandit
    /// has no target of its own.
    /// </summary>
    private bool pomoh;
    private GameObject pomohs;
    /// <summary>
    /// Health in the range 0..1, shown directly as the UIHP fill. At 0 or below the bandit dies.
    /// </summary>
    public float HP = 1;
    /// <summary>
    /// 1 while free and 0 while engaged with a target. uje is set alongside it and is the value the
    /// lose-target branches test.
    /// </summary>
    public int ujes = 1;
    /// <summary>
    /// Current target: -1 none, 0 the player, 1 the knight in the knight field.
    /// </summary>
    public int vragi = -1;
    /// <summary>
    /// Guard in the range 0..1. Blocks drain it and it refills while a target exists. At 0 or below
    /// a shielded bandit attacks instead of defending.
    /// </summary>
    public float Vinos = 1;
    /// <summary>
    /// Hits taken since the last check. Two or more make Update try a backward dodge.
    /// </summary>
    public int udari = 0;
    public GameObject icon;
    public GameObject krest;
    public GameObject zvtop;
    public GameObject topcb;
    public GameObject golova;
    public GameObject golovapl;
    public AudioSource source;
    public GameObject player;
    public Transform players;
    public GameObject knight;
    public Transform knights;
    /// <summary>
    /// Search-marker object. On losing a target it is activated, given this bandit as its
    /// Presledov.vrag, and copied to the target's position.
    /// </summary>
    public GameObject poter;
    /// <summary>
    /// When patr is true the bandit walks the objects in pat in a loop, indexed by puti.
    /// </summary>
    public bool patr;
    public GameObject[] pat;
    /// <summary>
    /// Detector children: cube1 is the daytime and cube5 the night view of the player, cube2 the
    /// view while the player crouches, and cube3 and cube6 the day and night views for knights.
    /// Update reads their gon, gon2 and gons flags as 1 for a target seen and 0 for none.
    /// </summary>
    public GameObject cube1;
    public GameObject cube2;
    public GameObject cube3;
    public GameObject cube4;
    public GameObject cube5;
    public GameObject cube6;
    public GameObject Ragdoll;
    public GameObject UI;
    public Image UIHP;
    public GameObject UINICK;
    public GameObject UIhp;
    public GameObject sword;
    public GameObject shield;
    public GameObject shield2;
    public Image UIVINOS;
    public GameObject shitos;
    /// <summary>
    /// Distance to the player, or to the knight while engaged with one. It is compared with 1 for
    /// chasing and shield attacks, 1.2 for shieldless attacks and 2.5 for turning.
    /// </summary>
    public float dist;
    public float dist2;

    /// <summary>
    /// 1 while the player crouches and cube2 is the player detector, 0 otherwise.
    /// </summary>
    public int sel;
    /// <summary>
    /// 1 while blocking with the shield, 0 otherwise. OnTriggerEnter uses it to send hits either to
    /// HP or to the shield.
    /// </summary>
    public int zah = 0;
    public int uje;
    /// <summary>
    /// zan is set whenever engaged. zan1 marks a player chase and zan2 a knight chase. With both
    /// false and ujes at 1, the disengage block in Update runs every frame.
    /// </summary>
    public bool zan = false;
    public bool zan1 = false;
    public bool zan2 = false;
    /// <summary>
    /// 0 while alive. Death sets it to id, and all of Update is skipped while it is non-zero.
    /// </summary>
    public int mertv;
    public int id;
    /// <summary>
    /// True while the bandit still carries a shield. It turns false once kolshit runs out.
    /// </summary>
    public bool shit;
    /// <summary>
    /// napads starts a 2 s countdown in timer after defending. When the countdown ends, napad
    /// allows an attack even with guard left.
    /// </summary>
    public bool napad;
    public bool napads;
    /// <summary>
    /// pregrada is true while Phys finds something other than a listed tag between the bandit and
    /// the player. pregradas is the same test for the knight.
    /// </summary>
    public bool pregrada;
    public bool pregradas;
    /// <summary>
    /// True while inside a Water trigger. Most chase, attack and dodge checks are skipped while
    /// swimming.
    /// </summary>
    public bool vvod;
    /// <summary>
    /// Index into pat of the patrol point being walked to.
    /// </summary>
    public int puti;
    public GameObject projector;
    /// <summary>
    /// Allies checked for help. Each needs a Bandos component, plus II_LUCHNIK when Luchnik is true
    /// or II_BANDIT otherwise.
    /// </summary>
    public List<GameObject> ostalniye;
    /// <summary>
    /// While true, the bandit does not start chasing the player on sight. Any player hit, or
    /// joining a non-neutral ally, clears it.
    /// </summary>
    public bool neytral;
    /// <summary>
    /// Set when a target is lost and the search marker is used. It keeps the Run trigger firing and
    /// holds off patrol walking and sheathing.
    /// </summary>
    public bool bejit;
    /// <summary>
    /// True while standing on the only point of a one-point route.
    /// </summary>
    private bool vto;
    public bool krov = true;
    void Start()
    {
        // Speed starts at 0 so the agent stays put until Update picks a behaviour.
        nav = GetComponent<NavMeshAgent>();
        nav.speed = 0;
        animator = gameObject.GetComponent<Animator>();
        // krov ends false for stored graphics settings 0, 1 and 2, and for a missing key, since
        // GetInt then returns 0. Any other value keeps the true default.
        if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            krov = false;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            krov = false;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            krov = false;
        }
        // All later hour reads go through the object tagged Sun, so one must exist when the bandit
        // starts.
        sun = GameObject.FindGameObjectWithTag("Sun");
        cub6 = cube6.GetComponent<glazaBandita_dlyadr>();
        cub3 = cube3.GetComponent<glazaBandita_dlyadr>();
        cub1 = cube1.GetComponent<glaza_bandita>();
        cub2 = cube2.GetComponent<glaza_bandita_pised>();
        cub5 = cube5.GetComponent<glaza_bandita>();
        // Both coroutines loop forever. They stop only when the GameObject is deactivated or
        // destroyed.
        StartCoroutine(Penie());
        StartCoroutine(Phys());
    }
    void Update()
    {
        // The whole per-frame logic runs only while alive.
        if (mertv == 0)
        {
            // Caches the hour so that Penie can compare against it.
            if (h != sun.GetComponent<Changehoursofday>().h)
            {
                h = sun.GetComponent<Changehoursofday>().h;
            }
            // When the tracked knight has died, forget it here and in both knight detectors, then
            // drop back to free. Clearing the detectors stops the next Penie tick from copying the
            // dead knight back.
            if (knight != null && knight.GetComponent<II_RICAR>().mertv1 != 0)
            {
                knight = null;
                knights = null;
                cub6.knight = null;
                cub6.knights = null;
                cub6.gons = 0;
                cub3.knight = null;
                cub3.knights = null;
                cub3.gons = 0;
                uje = 1;
                ujes = 1;
                zan = false;
                zan1 = false;
                zan2 = false;
                pomoh = false;
                vragi = -1;
            }
            // After two hits, dodge backwards only if a 1-unit ray behind the bandit at one unit
            // up hits nothing in the mask. The counter resets either way, so hits three and four
            // get a fresh check.
            if (udari >= 2 && vvod == false)
            {
                RaycastHit hit;
                int mask = 95232;
                if (!Physics.Raycast(transform.position + Vector3.up, -transform.forward, out hit, 1, mask))
                {
                    nav.speed = 0;
                    animator.SetTrigger("Otkat");
                }
                udari = 0;
            }
            // With no target of its own, the bandit scans its allies. For each one it first drops
            // the current helped ally if that ally has gone calm or died, then joins the first
            // living ally that has a target. Because pomoh turns true on joining, later allies in
            // the same pass are only checked for release.
            if (vragi == -1)
            {
                for (int i = 0; i < ostalniye.Count; i++)
                {
                    if (ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik == false)
                    {
                        if (ostalniye[i].gameObject == pomohs && ((pomoh == true && ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi == -1) || ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv != 0))
                        {
                            pomoh = false;
                        }
                        if (ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi != -1 && ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv == 0 && pomoh == false)
                        {
                            pomoh = true;
                            pomohs = ostalniye[i].gameObject;
                            nav.speed = 0.4f;
                            nav.SetDestination(ostalniye[i].gameObject.transform.position);
                            animator.SetTrigger("Run");
                            // Joining a hostile ally makes this bandit hostile too. A neutral ally
                            // leaves neytral as it was.
                            if (ostalniye[i].gameObject.GetComponent<II_BANDIT>().neytral == false)
                            {
                                neytral = false;
                            }
                        }
                    }
                    // Same as the melee branch above, except that vragi, mertv and neytral are
                    // read from the archer component.
                    if (ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik == true)
                    {
                        if (ostalniye[i].gameObject == pomohs && ((pomoh == true && ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi == -1) || ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv != 0))
                        {
                            pomoh = false;
                        }
                        if (ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi != -1 && ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv == 0 && pomoh == false)
                        {
                            pomoh = true;
                            pomohs = ostalniye[i].gameObject;
                            nav.speed = 0.4f;
                            nav.SetDestination(ostalniye[i].gameObject.transform.position);
                            animator.SetTrigger("Run");
                            if (ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().neytral == false)
                            {
                                neytral = false;
                            }
                        }
                    }
                }
            }
            // Drawing takes 0.8 s. The sword object appears and the draw sound plays only when the
            // timer runs out, and dmechs is refilled for the next draw.
            if (dmech == true)
            {
                dmechs -= Time.deltaTime;
                if (dmechs <= 0)
                {
                    dmech = false;
                    dmechs = 0.8f;
                    sword.SetActive(true);
                    source.PlayOneShot(audio[4], 0.3f);
                }
            }
            // Sheathing takes 1.3 s. The sheath sound plays once at 0.1 s left (proig prevents
            // repeats), and the sword hides at 0.
            if (umech == true)
            {
                umechs -= Time.deltaTime;
                if (umechs <= 0.1f && proig == false)
                {
                    source.PlayOneShot(audio[5], 0.3f);
                    proig = true;
                }
                if (umechs <= 0)
                {
                    umechs = 1.3f;
                    umech = false;
                    sword.SetActive(false);
                    proig = false;
                }
            }
            // Sheathe only after 1 s of uninterrupted calm with the sword out. Any frame failing
            // the test resets tdoub, so a target spotted at 0.6 s restarts the wait. bilu marks
            // the sword as put away.
            if (vragi == -1 && bilu == false && bejit == false && sword.activeInHierarchy == true && umech == false && ujes == 1)
            {
                tdoub -= Time.deltaTime;
                if (tdoub <= 0)
                {
                    tdoub = 1;
                    umech = true;
                    animator.SetTrigger("UberMech");
                    bilu = true;
                }
            }
            else
            {
                tdoub = 1;

            }
            // Redraw when a target appears while the sword is away. The second clause has no bejit
            // test, so this runs whenever there is a target, bilu is true, the sword is hidden and
            // no draw is in progress.
            if ((vragi != -1 && bilu == true && bejit == false && sword.activeInHierarchy == false && dmech == false) || (sword.activeInHierarchy == false && vragi != -1 && dmech == false && bilu == true))
            {
                bilu = false;
                dmech = true;
                animator.SetTrigger("DostMech");
            }
            // Same draw and stow cycle for the shield, 0.5 s each way. shield is the held model,
            // shield2 the stowed one, and bilub the stowed flag.
            if (shit == true)
            {
            if (dostsh == true)
            {
                dsh -= Time.deltaTime;
                if (dsh <= 0)
                {
                    dsh = 0.5f;
                    dostsh = false;
                    shield.SetActive(true);
                    shield2.SetActive(false);
                }
            }
            if (ush == true)
            {
                ussh -= Time.deltaTime;
                if (ussh <= 0)
                {
                    ussh = 0.5f;
                    ush = false;
                    shield.SetActive(false);
                    shield2.SetActive(true);
                }
            }
            if (vragi == -1 && bilub == false && bejit == false && shield.activeInHierarchy == true && ush == false && ujes == 1 && shit == true)
            {
                tdoubs -= Time.deltaTime;
                if (tdoubs <= 0)
                {
                    tdoubs = 1;
                    ush = true;
                    animator.SetTrigger("Ubsh");
                    bilub = true;
                }
            }
            else
            {
                tdoubs = 1;

            }
            // As with the sword, the second clause needs neither bilub nor bejit, so a target
            // alone brings a hidden shield out.
            if ((vragi != -1 && bilub == true && bejit == false && shield.activeInHierarchy == false && dostsh == false && shit == true) || (shield.activeInHierarchy == false && vragi != -1 && dostsh == false && shit == true))
            {
                bilub = false;
                dostsh = true;
                animator.SetTrigger("Dsh");
            }
        }
            UIHP.fillAmount = HP;
            // After a block, timer counts 2 s before napad allows a counterattack. Blocked hits in
            // OnTriggerEnter set timer back to 2.
            if (napads == true)
            {
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    napad = true;
                    napads = false;
                    timer = 2;
                }
            }
            // With no target, show the name plate. With a target in sight, show the health bar
            // instead. A target out of sight leaves whichever was showing.
            if (vragi == -1)
            {
                UIhp.SetActive(false);
                UINICK.SetActive(true);
            }
            else
            {
                if (vragi == 1 && pregradas == false || (vragi == 0 && pregrada == false))
                {
                    UIhp.SetActive(true);
                    UINICK.SetActive(false);
                }

            }
            // When the knight being fought has a different bandit as its opponent, this bandit's
            // guard drops to 0. That lets the shield branch attack at once.
            if (vragi == 1)
            {
                if (knight != null)
                {
                    if (knight.tag == "Knight")
                    {
                        if (knight.GetComponent<II_RICAR>().bandit != gameObject)
                        {
                            Vinos = 0;
                        }
                    }
                }
            }
            // dist defaults to the player and switches to the knight only while engaged with one.
            dist = Vector3.Distance(this.player.transform.position, transform.position);
            if (ujes == 0)
            {
                if (vragi == 0)
                {
                    dist = Vector3.Distance(this.player.transform.position, transform.position);
                }
                if (vragi == 1)
                {
                    if (knight != null)
                    {
                        dist = Vector3.Distance(knight.transform.position, transform.position);
                    }
                }
            }
            // && binds before ||, so this fires when the bandit is free and not chasing, or when
            // its current target is out of sight. The lose-target work inside is skipped while
            // helping an ally.
            if (ujes == 1 && zan1 == false && zan2 == false || vragi == 1 && pregradas == true || vragi == 0 && pregrada == true)
            {
                if (pomoh == false)
                {
                    if (patr == true)
                    {
                        // Losing the player, or a living knight, sends the bandit to the marker's
                        // current position and tags the marker with this bandit. A copy of the
                        // marker is then dropped at the target.
                        if (vragi == 0)
                        {
                            nav.speed = 0.4f;
                            animator.SetTrigger("Run");
                            poter.SetActive(true);
                            poter.GetComponent<Presledov>().vrag = gameObject;
                            nav.SetDestination(poter.gameObject.transform.position);
                            bejit = true;
                            Instantiate(poter, player.transform.position, player.transform.rotation);
                        }
                        if (vragi == 1)
                        {
                            if (knight.GetComponent<II_RICAR>().mertv1 == 0)
                            {
                                nav.speed = 0.4f;
                                animator.SetTrigger("Run");
                                poter.SetActive(true);
                                poter.GetComponent<Presledov>().vrag = gameObject;
                                nav.SetDestination(poter.gameObject.transform.position);
                                bejit = true;
                                Instantiate(poter, knight.transform.position, knight.transform.rotation);
                            }
                        }
                        // All engagement state is reset, so later frames take the free path.
                        zan = false;
                        zan1 = false;
                        zan2 = false;
                        vragi = -1;
                        uje = 1;
                        ujes = 1;
                        // Resume the patrol only when not heading for a search marker and not
                        // parked on a one-point route. dist2 records the distance to the next
                        // point.
                        if (bejit == false && vto == false)
                        {
                            dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
                            nav.speed = 0.5f;
                            nav.SetDestination(pat[puti].transform.position);
                            animator.SetTrigger("Walk");
                        }
                        pomoh = false;
                    }
                    // Also reached with patr true when vto is set, straight after the patrol
                    // branch. By then vragi is already -1, so only Idle and speed 0 apply.
                    if (patr == false || vto == true)
                    {
                        animator.SetTrigger("Idle");
                        if (vragi == 0)
                        {
                            poter.SetActive(true);
                            nav.SetDestination(poter.gameObject.transform.position);
                            nav.speed = 0.4f;
                            animator.SetTrigger("Run");
                            poter.GetComponent<Presledov>().vrag = gameObject;
                            Instantiate(poter, player.transform.position, player.transform.rotation);
                        }
                        if (vragi == 1)
                        {
                            if (knight.GetComponent<II_RICAR>().mertv1 == 0)
                            {
                                poter.SetActive(true);
                                nav.SetDestination(poter.gameObject.transform.position);
                                nav.speed = 0.4f;
                                animator.SetTrigger("Run");
                                poter.GetComponent<Presledov>().vrag = gameObject;
                                Instantiate(poter, knight.transform.position, knight.transform.rotation);
                            }
                        }
                        // This zero is applied after the 0.4 set above, so on this path the agent
                        // keeps its destination but ends the frame with speed 0.
                        nav.speed = 0;
                        uje = 1;
                        ujes = 1;
                        zan = false;
                        zan1 = false;
                        zan2 = false;
                        vragi = -1;
                        pomoh = false;
                    }

                }
            }
            // Mirror the player's crouch. On crouching, swap the standing detectors for cube2; on
            // standing up, bring back the day or night detector according to noch. sel makes each
            // swap happen once per change, and the gon flags are cleared so a sighting from a
            // hidden detector does not linger.
            if (player.GetComponent<gg_anim>().prisel == 1)
            {
                if (sel == 0)
                {
                    sel = 1;
                    cube1.SetActive(false);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                    cube2.SetActive(true);
                    cub1.gon = 0;
                }
            }
            else
            {
                if (player.GetComponent<gg_anim>().prisel == 0 && sel == 1)
                {
                    sel = 0;
                    if (noch == false)
                    {
                        cube1.SetActive(true);
                    }
                    if (noch == true)
                    {
                        cube5.SetActive(true);
                    }
                    cube2.SetActive(false);
                    cub2.gon2 = 0;
                }
            }
            // With the player out of sight, all player detectors are off and their flags cleared.
            // A bandit targeting the player starts a search at the player's position.
            if (pregrada == true)
            {
                cube1.SetActive(false);
                cube5.SetActive(false);
                cub5.gon = 0;
                cube2.SetActive(false);
                cub1.gon = 0;
                cub2.gon2 = 0;
                uje = 1;
                ujes = 1;
                if (vragi == 0)
                {
                    nav.speed = 0.4f;
                    animator.SetTrigger("Run");
                    poter.SetActive(true);
                    nav.SetDestination(poter.gameObject.transform.position);
                    poter.GetComponent<Presledov>().vrag = gameObject;
                    bejit = true;
                    Instantiate(poter, player.transform.position, player.transform.rotation);
                    vragi = -1;
                }
                zan = false;
                zan1 = false;
            }
            else
            {
                // With sight restored, the detector matching the crouch state and time of day is
                // re-enabled every frame.
                if (pregrada == false)
                {
                    if (sel == 1)
                    {
                        cube1.SetActive(false);
                        cube5.SetActive(false);
                        cub5.gon = 0;
                        cube2.SetActive(true);
                        cub1.gon = 0;
                    }
                    if (sel == 0)
                    {
                        if (noch == false)
                        {
                            cube1.SetActive(true);
                        }
                        if (noch == true)
                        {
                            cube5.SetActive(true);
                        }
                        cube2.SetActive(false);
                        cub2.gon2 = 0;
                    }
                }
            }
            // Whenever pregrada is true this also runs, because the block above has already moved
            // vragi off 0.
            if (pregrada == true && vragi != 0)
            {
                cube1.SetActive(false);
                cube5.SetActive(false);
                cub5.gon = 0;
                cube2.SetActive(false);
                cub1.gon = 0;
                cub2.gon2 = 0;
                uje = 1;
                ujes = 1;
            }
            else
            {
                if (pregrada == false)
                {
                    if (sel == 1)
                    {
                        cube1.SetActive(false);
                        cube5.SetActive(false);
                        cub5.gon = 0;
                        cube2.SetActive(true);
                        cub1.gon = 0;
                    }
                    if (sel == 0)
                    {
                        if (noch == false)
                        {
                            cube1.SetActive(true);
                        }
                        if (noch == true)
                        {
                            cube5.SetActive(true);
                        }
                        cube2.SetActive(false);
                        cub2.gon2 = 0;
                    }
                }
            }
            // Crouch view: if cube2 stops seeing the player during a player chase, give up and
            // start a search at the player's position.
            if (sel == 1) 
            {
                if (cub2.gon2 == 0 && vvod == false)
                {
                    if (uje == 0)
                    {
                        if (zan1 == true)
                        {
                            animator.SetTrigger("Idle");
                            nav.speed = 0;
                            zah = 0;
                            uje = 1;
                            ujes = 1;
                            pomoh = false;
                            zan1 = false;
                            poter.SetActive(true);
                            nav.SetDestination(poter.gameObject.transform.position);
                            poter.GetComponent<Presledov>().vrag = gameObject;
                            Instantiate(poter, player.transform.position, player.transform.rotation);
                            nav.speed = 0.4f;
                            animator.SetTrigger("Run");
                            vragi = -1;
                            bejit = true;
                            zan = false;
                        }
                    }
                }
                // The two clauses differ only in vragi being -1 or 0. Start or keep chasing a
                // player seen by cube2 who is at least 1 unit away, in sight, on land, with the
                // bandit not neutral. A dead player is ignored.
                if ((cub2.gon2 == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == -1 && neytral == false && sel == 1) || (cub2.gon2 == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == 0 && neytral == false && sel == 1))
                {
                    if (!player.GetComponent<gg_anim>().mertv)
                    {
                        nav.speed = 0.4f;
                        nav.SetDestination(this.player.transform.position);
                        animator.SetTrigger("Run");
                        zah = 0;
                        uje = 0;
                        ujes = 0;
                        vragi = 0;
                        zan = true;
                        zan1 = true;
                    }
                }
            }
            else
            {
                if (sel == 0)
                {
                    // Standing view: the same lose logic, counting a detector's flag only while
                    // that detector is active.
                    if ((cub1.gon == 0 && vvod == false && cube1.activeInHierarchy == true) || (cub5.gon == 0 && vvod == false && cube5.activeInHierarchy == true))
                    {
                        if (uje == 0)
                        {
                            if (zan1 == true)
                            {
                                animator.SetTrigger("Idle");
                                nav.speed = 0;
                                zah = 0;
                                uje = 1;
                                ujes = 1;
                                pomoh = false;
                                zan1 = false;
                                poter.SetActive(true);
                                nav.SetDestination(poter.gameObject.transform.position);
                                poter.GetComponent<Presledov>().vrag = gameObject;
                                Instantiate(poter, player.transform.position, player.transform.rotation);
                                nav.speed = 0.4f;
                                animator.SetTrigger("Run");
                                vragi = -1;
                                bejit = true;
                                zan = false;
                            }
                        }
                    }
                    // The four clauses cover cube1 or cube5 seeing the player with vragi -1 or 0.
                    // Otherwise they match the crouch-view chase.
                    if ((cub1.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == -1 && neytral == false && sel == 0) || (cub1.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == 0 && neytral == false && sel == 0) || (cub5.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == -1 && neytral == false && sel == 0) || (cub5.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == 0 && neytral == false && sel == 0))
                    {
                        if (!player.GetComponent<gg_anim>().mertv)
                        {
                            nav.speed = 0.4f;
                            nav.SetDestination(this.player.transform.position);
                            animator.SetTrigger("Run");
                            zah = 0;
                            uje = 0;
                            ujes = 0;
                            vragi = 0;
                            zan = true;
                            zan1 = true;
                        }
                    }
                }
            }
            // If the active knight detector loses sight of a living knight, a knight chase ends
            // and a search starts at the knight's position.
            if ((cub3.gons == 0 && vvod == false && cube3.activeInHierarchy == true) && knight != null && knight.GetComponent<II_RICAR>().mertv1 == 0 || (cub6.gons == 0 && vvod == false && knight != null && cube6.activeInHierarchy == true && knight.GetComponent<II_RICAR>().mertv1 == 0))
            {
                if (uje == 0)
                {
                    if (zan2 == true)
                    {
                        animator.SetTrigger("Idle");
                        nav.speed = 0;
                        zah = 0;
                        uje = 1;
                        ujes = 1;
                        poter.SetActive(true);
                        nav.SetDestination(poter.gameObject.transform.position);
                        poter.GetComponent<Presledov>().vrag = gameObject;
                        nav.speed = 0.4f;
                        animator.SetTrigger("Run");
                        Instantiate(poter, knight.transform.position, knight.transform.rotation);
                        vragi = -1;
                        bejit = true;
                        pomoh = false;
                        zan2 = false;
                        zan = false;
                    }
                }
            }
            // Keep triggering Run while heading for a search marker.
            if (bejit == true)
            {
                animator.SetTrigger("Run");
            }
            // Penie copies knight from the eye only every 0.2 s, so the idle clauses test it first.
            // The vragi == 1 clauses and the inner line read knight as the tracked knight.
            if ((cub3.gons == 1 && knight != null && dist >= 1 && vvod == false && pregradas == false && vragi == -1 && knight.GetComponent<II_RICAR>().mertv1 == 0) || (cub3.gons == 1 && dist >= 1 && vvod == false && pregradas == false && vragi == 1) || (cub6.gons == 1 && knight != null && dist >= 1 && vvod == false && pregradas == false && vragi == -1) || (cub6.gons == 1 && dist >= 1 && vvod == false && pregradas == false && vragi == 1 && knight.GetComponent<II_RICAR>().mertv1 == 0))
            {
                // Engage the knight: chase it and set vragi to 1 and zan2.
                if (knight.GetComponent<II_RICAR>().mertv1 == 0)
                {
                    nav.speed = 0.4f;
                    nav.SetDestination(this.knight.transform.position);
                    animator.SetTrigger("Run");
                    zah = 0;
                    uje = 0;
                    ujes = 0;
                    vragi = 1;
                    zan = true;
                    zan2 = true;
                }
            }
            if (shit == true)
            {
                // Attack within 1 unit when guard is spent or a counterattack is ready. This
                // attack needs the player alive, the sword out and a target.
                if ((dist <= 1 && ujes == 0 && Vinos <= 0) || (dist <= 1 && ujes == 0 && napad == true && vvod == false))
                {
                    if ((!player.GetComponent<gg_anim>().mertv && bilu == false && sword.activeInHierarchy == true && mertv == 0 && vragi != -1))
                    {
                        nav.speed = 0;
                        animator.SetTrigger("Attack");
                        zah = 0;
                        napad = false;
                    }
                }
                 // Same attack when a knight detector sees a knight, without the player-alive
                 // test.
                 if ((dist <= 1 && ujes == 0 && Vinos <= 0) || (dist <= 1 && ujes == 0 && napad == true && vvod == false))
                {
                    if ((cub3.gons == 1) || (cub6.gons == 1))
                    {
                        if (bilu == false && sword.activeInHierarchy == true)
                        {
                            if (mertv == 0 && vragi != -1)
                            {
                                nav.speed = 0;
                                animator.SetTrigger("Attack");
                                zah = 0;
                                napad = false;
                            }
                        }
                    }
                }
                // With guard left, stand and block. zah at 1 routes the next hits to the shield,
                // and napads starts the counterattack countdown.
                if (dist <= 1 && Vinos > 0 && ujes == 0 && vvod == false)
                {
                    nav.speed = 0;
                    animator.SetTrigger("Idle");
                    animator.SetBool("Defend", true);
                    napads = true;
                    zah = 1;
                }
                else
                {
                    animator.SetBool("Defend", false);
                }
                // Guard refills 0.1 each second while a target exists, and blocked hits set timers
                // to 2 to delay the next refill. Example: Vinos at 0.5, untouched for 3 s, reaches
                // 0.8.
                timers -= Time.deltaTime;
                if (timers <= 0 && vragi != -1 && shit == true)
                {
                    Vinos += 0.1f;
                    timers = 1;
                }
                // Clamp guard at 1.
                if (Vinos > 1 && shit == true)
                {
                    Vinos = 1;
                }
                UIVINOS.fillAmount = Vinos;
            }
            else
            {
                // Without a shield, reach is 1.2 units and the bandit never blocks. indanger is
                // set with each attack.
                if (dist <= 1.2f && ujes == 0 && !player.GetComponent<gg_anim>().mertv && vvod == false && bilu == false && sword.activeInHierarchy == true && mertv == 0 && vragi != -1)
                {
                    nav.speed = 0;
                    animator.SetTrigger("Attack");
                    animator.SetBool("indanger", true);
                    zah = 0;
                }
                if (dist <= 1.2f && ujes == 0)
                {
                    if ((cub3.gons == 1 && vvod == false && bilu == false && sword.activeInHierarchy == true) || (cub6.gons == 1 && vvod == false && bilu == false && sword.activeInHierarchy == true))
                    {
                        if (mertv == 0 && vragi != -1)
                        {
                            nav.speed = 0;
                            animator.SetTrigger("Attack");
                            animator.SetBool("indanger", true);
                            zah = 0;
                        }
                    }
                }
            }

            // indanger clears once out of reach or disengaged.
            if (dist > 1.2f || ujes == 1)
            {
                animator.SetBool("indanger", false);
            }

            // A shieldless bandit keeps guard at 0 and its bar empty.
            if (shit == false)
            {
                Vinos = 0;
                UIVINOS.fillAmount = Vinos;
            }
            // Shield broken: kolshit is the shield's durability, drained by blocked hits. The
            // loose shitos object is detached, moved to layer 10 and shown, and guard and blocking
            // end. kolshit must start above 0 on a shielded bandit, or this runs on the first
            // frame.
            if (kolshit <= 0 && shit == true)
            {
                shit = false;
                shield.SetActive(false);
                shield2.SetActive(false);
                shitos.transform.parent = null;
                shitos.layer = 10;
                shitos.SetActive(true);
                animator.SetBool("Defend", false);
                Vinos = 0;
                zah = 0;
                UIVINOS.fillAmount = 0;
            }
            // Inside a Death trigger HP drops 0.1 per second, so full health lasts 10 s.
            if (fire == true)
            {
                HP -= Time.deltaTime / 10f;
            }
            // Death: hide the markers and UI, untag this object and topcb, and disable the
            // controller, animator and agent. The sword becomes a loose physics object and the
            // shield collider is enabled. mertv takes id, which must be non-zero for Update to
            // stop.
            if (HP <= 0 && mertv == 0)
            {
                zvtop.SetActive(false);
                icon.SetActive(false);
                krest.SetActive(true);
                topcb.tag = "Untagged";
                GetComponent<CharacterController>().enabled = false;
                animator.enabled = false;
                gameObject.tag = "Untagged";
                sword.GetComponent<BoxCollider>().enabled = true;
                sword.GetComponent<Rigidbody>().isKinematic = false;
                sword.transform.parent = null;
                nav.speed = 0;
                nav.enabled = false;
                UI.SetActive(false);
                if (shit == true)
                {
                    shield.GetComponent<BoxCollider>().enabled = true;
                }
                mertv = id;
            }
        }
    }

    /// <summary>
    /// Handles trigger contacts: burning zones, patrol points, hits and water.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Death")
        {
            fire = true;
        }
        if (other.tag == "Путь1")
        {
            // On a multi-point route, reaching the current point advances puti with wrap-around,
            // hides that point and shows the next. Example: with 3 points and puti 2, puti goes to
            // 3 and wraps to 0, so pat[0] is shown. Touching any other point is ignored.
            if (pat.Length > 1 && pat[puti] == other.gameObject)
            {
                puti++;
                if (puti == pat.Length)
                {
                    puti = 0;
                }
                other.gameObject.SetActive(false);
                pat[puti].gameObject.SetActive(true);
            }
            // With a single-point route, the bandit stops and vto is set until it leaves the
            // point's trigger.
            if (pat.Length == 1 && pat[puti] == other.gameObject)
            {
                animator.SetTrigger("Idle");
                nav.speed = 0;
                vto = true;
            }
        }
        // zah == 0 means not blocking, so hits land on HP. Player hits mark the player as the
        // target. "SwordRic" is a knight hit and marks the knight as the target once one is known.
        if (zah == 0)
        {
            // udar
            if (other.tag == "ud")
            {
                // ud hits cost 0.015 HP, about 67 to kill from full. Supud costs 0.05 and knight
                // swords 0.15. Player sword damage comes from UronMecha.Uron.
                HP -= 0.015f;
                // Each player hit makes the bandit hostile to the player, gives the player 2 Exp
                // and counts toward the dodge in Update.
                neytral = false;
                vragi = 0;
                nav.speed = 0;
                animator.SetTrigger("Uron");
                player.GetComponent<gg_anim>().Exp += 2;
                udari++;
                source.Stop();
                source.PlayOneShot(audio[0], 0.15f);
            }
            if (other.tag == "Supud")
            {
                HP -= 0.05f;
                nav.speed = 0;
                animator.SetTrigger("Uron");
                udari++;
                neytral = false;
                vragi = 0;
                // Supud and Sword hits also set zan1 and zan, marking a player chase; ud hits set
                // only vragi.
                zan1 = true;
                zan = true;
                player.GetComponent<gg_anim>().Exp += 2;
                source.Stop();
                source.PlayOneShot(audio[0], 0.15f);
            }
            if (other.tag == "Sword")
            {
                HP -= other.GetComponent<UronMecha>().Uron;
                nav.speed = 0;
                animator.SetTrigger("Uron");
                udari++;
                neytral = false;
                vragi = 0;
                zan1 = true;
                zan = true;
                player.GetComponent<gg_anim>().Exp += 2;
                source.Stop();
                source.PlayOneShot(audio[3], 0.3f);
            }
            // Without a known knight the damage still lands, but no target is set.
            if (other.tag == "SwordRic")
            {
                HP -= 0.15f;
                nav.speed = 0;
                animator.SetTrigger("Uron");
                udari++;
                if (knight != null)
                {
                    vragi = 1;
                    zan2 = true;
                    zan = true;
                }
                source.Stop();
                source.PlayOneShot(audio[3], 0.3f);
            }
        }
        else
        {
            // Blocked hits cost guard and shield durability instead of HP and give the player 1
            // Exp. Each also resets timers and timer, delaying guard refill and the counterattack.
            // Any other zah value, or zah 1 without a shield, ignores the hit.
            if (zah == 1 && shit == true)
            {
                if (other.tag == "ud")
                {
                    neytral = false;
                    vragi = 0;
                    zan1 = true;
                    zan = true;
                    Vinos -= 0.05f;
                    timers = 2;
                    player.GetComponent<gg_anim>().Exp++;
                    animator.SetTrigger("Urzah");
                    source.Stop();
                    // Random.Range with ints excludes the upper bound, so this picks audio[1] or
                    // audio[2].
                    source.PlayOneShot(audio[Random.Range(1, 3)], 0.3f);
                    timer = 2;
                    kolshit -= 0.2f;
                }
                if (other.tag == "Supud")
                {
                    neytral = false;
                    vragi = 0;
                    zan1 = true;
                    zan = true;
                    Vinos -= 0.1f;
                    timers = 2;
                    player.GetComponent<gg_anim>().Exp++;
                    animator.SetTrigger("Urzah");
                    source.Stop();
                    source.PlayOneShot(audio[Random.Range(1, 3)], 0.3f);
                    timer = 2;
                    kolshit -= 0.5f;
                }
                if (other.tag == "Sword")
                {
                    neytral = false;
                    vragi = 0;
                    zan1 = true;
                    zan = true;
                    // Sword blocks scale with the weapon: Uron 0.1 costs 0.2 guard and 4
                    // durability.
                    Vinos -= other.GetComponent<UronMecha>().Uron * 2f;
                    timers = 2;
                    player.GetComponent<gg_anim>().Exp++;
                    animator.SetTrigger("Urzah");
                    source.Stop();
                    source.PlayOneShot(audio[Random.Range(1, 3)], 0.3f);
                    timer = 2;
                    kolshit -= other.GetComponent<UronMecha>().Uron * 40f;
                }
                if (other.tag == "SwordRic")
                {
                    if (knight != null)
                    {
                        vragi = 1;
                        zan2 = true;
                        zan = true;
                    }
                    // A blocked knight blow costs 0.5 guard and 2 durability.
                    Vinos -= 0.5f;
                    timers = 2;
                    animator.SetTrigger("Urzah");
                    source.Stop();
                    source.PlayOneShot(audio[Random.Range(1, 3)], 0.3f);
                    timer = 2;
                    kolshit -= 2f;
                }

            }
        }
        // Water switches the bandit to swimming until it leaves the trigger.
        if (other.tag == "Water")
        {
            vvod = true;
            animator.SetBool("Swim", true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Death")
        {
            fire = false;
        }
        if (other.tag == "Water")
        {
            vvod = false;
            animator.SetBool("Swim", false);
        }
        // Leaving the single patrol point releases vto so the patrol branch can walk again.
        if (other.tag == "Путь1" && pat.Length == 1 && pat[puti] == other.gameObject)
        {
            vto = false;
        }
    }
    /// <summary>
    /// Turns toward the current target once within 2.5 units and in sight. It runs after Update, so
    /// it uses this frame's dist and vragi.
    /// </summary>
    void LateUpdate()
    {
        if (vragi == 1 && dist <= 2.5f && pregradas == false && mertv == 0)
        {
            // With vragi at 1 but only zan1 set, the bandit faces the player.
            if (zan1 == true && zan2 == false)
            {
                if (!player.GetComponent<gg_anim>().mertv)
                {
                    var direction = player.transform.position - transform.position;
                    direction.y = 0;

                    // Under 0.1 units the flattened direction is too short for LookRotation, so
                    // turning is skipped.
                    if (direction.magnitude < 0.1)
                        return;
                    // Slerp by 10 × deltaTime per frame: at 60 fps, about a sixth of the remaining
                    // angle is closed each frame.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
                }
            }
            if (zan2 == true)
            {
                if (knight != null)
                {
                    var direction = knight.transform.position - transform.position;
                    direction.y = 0;

                    if (direction.magnitude < 0.1)
                        return;
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
                }
            }
        }
        if (vragi == 0 && dist <= 2.5f && pregrada == false && mertv == 0)
        {
            var direction = player.transform.position - transform.position;
            direction.y = 0;

            if (direction.magnitude < 0.1)
                return;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
        }
    }
    /// <summary>
    /// Last hour read from the Sun's Changehoursofday, used by Penie.
    /// </summary>
    private float h;
    /// <summary>
    /// True while the night detector cube5 is the standing player detector.
    /// </summary>
    private bool noch;
    public bool bilub;
    /// <summary>
    /// Countdown timers, refilled to these values after each run.
    /// </summary>
    private float dmechs = 0.8f;
    private float umechs = 1.3f;
    public float kolshit;
    private float dsh = 0.5f;
    /// <summary>
    /// timer is the counterattack countdown, timers the guard refill interval.
    /// </summary>
    public float timer = 2;
    public float timers = 1;
    private float ussh = 0.5f;
    /// <summary>
    /// True while inside a Death trigger.
    /// </summary>
    private bool fire;
    private NavMeshAgent nav;
    /// <summary>
    /// Detector components cached in Start for cube6, cube3, cube1, cube2 and cube5.
    /// </summary>
    private glazaBandita_dlyadr cub6;
    private glazaBandita_dlyadr cub3;
    private glaza_bandita cub1;
    private glaza_bandita_pised cub2;
    private glaza_bandita cub5;
    /// <summary>
    /// Sheathe and stow waits for the sword and shield.
    /// </summary>
    public float tdoub = 1;
    public float tdoubs = 1;
    private bool dostsh;
    private bool ush;
    private bool dmech;
    private bool umech;
    private bool proig;
    /// <summary>
    /// True while the sword is put away.
    /// </summary>
    public bool bilu;
    public Animator animator;
    public GameObject sun;
    /// <summary>
    /// Every 0.2 s, picks the player and knight detectors for the hour and copies the knight
    /// reported by the active knight detector.
    /// </summary>
    IEnumerator Penie()
    {
        while (true)
        {
            // The night view covers 18:00 to 7:00, except that from 18 to 24 a player with fvz at
            // 1 is still watched by the day detector. Example: h 20 with fvz 1 uses cube1, and h 5
            // with fvz 1 uses cube5.
            if (h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 0 || h >= 0 && h < 7 && player.GetComponent<gg_anim>().fvz == 0 || h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 0 || h >= 0 && h < 7)
            {
                // Swapping is skipped while sight is blocked, so the pregrada block in Update
                // keeps all player detectors off.
                if (cube5.activeInHierarchy == false && pregrada == false)
                {
                    noch = true;
                    cube5.SetActive(true);
                    cube1.SetActive(false);
                    cub1.gon = 0;
                }


            }

            if (h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 1)
            {
                if (cube1.activeInHierarchy == false && pregrada == false)
                {
                    noch = false;
                    cube1.SetActive(true);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                }
            }

            if (h >= 7 && h < 18)
            {
                if (cube1.activeInHierarchy == false && pregrada == false)
                {
                    noch = false;
                    cube1.SetActive(true);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                }
            }
            // Knight detectors follow the hour only. knight is overwritten from the active
            // detector on every tick, so it becomes null when that detector reports none.
            if (h >= 18 && h < 24 || h >= 0 && h < 7)
            {
                if (cube6.activeInHierarchy == false || cube3.activeInHierarchy == true)
                {
                    cube3.SetActive(false);
                    cub3.gons = 0;
                    cube6.SetActive(true);
                }
                knight = cub6.knight;
                knights = cub6.knights;
            }
            if (h >= 7 && h < 18)
            {
                if (cube3.activeInHierarchy == false || cube6.activeInHierarchy == true)
                {
                    cube3.SetActive(true);
                    cube6.SetActive(false);
                    cub6.gons = 0;
                }
                knight = cub3.knight;
                knights = cub3.knights;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Every 0.08 s, casts line-of-sight rays to the player and, when one is known, to the knight.
    /// </summary>
    IEnumerator Phys()
    {
        while (true)
        {
            int mask = 96000;
            int masks = 96000;
            // The ray length is the exact distance to the player, so nothing beyond the player can
            // block it.
            float dists = Vector3.Distance(player.transform.position, transform.position);
            RaycastHit info;
            // A crouching player is checked from one unit along the bandit's up minus 0.2 world
            // units, a standing one from two units up.
            if (sel == 1)
            {
                if (Physics.Raycast(transform.position + transform.up - new Vector3(0, 0.2f, 0), player.transform.position - transform.position, out info, dists, mask))
                {
                    // The first hit counts as clear sight when its tag is in this list. Any other
                    // tag means blocked, and hitting nothing means clear.
                    if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Krov" || info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep"|| info.collider.tag == "Water1" || info.collider.tag == "Sword")
                    {
                        pregrada = false;
                    }
                    else
                    {
                        pregrada = true;
                    }
                }
                else
                {
                    pregrada = false;

                }
            }
            else
            {
                if (Physics.Raycast(transform.position + transform.up + transform.up, player.transform.position - transform.position, out info, dists, mask))
                {
                    if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Krov" || info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" || info.collider.tag == "Sword")
                    {
                        pregrada = false;
                    }
                    else
                    {
                        pregrada = true;
                    }
                }
                else
                {
                    pregrada = false;

                }
            }

            // Knight sight always uses the higher origin. pregradas keeps its last value while no
            // knight is known.
            if (knight != null)
            {
                float dists2 = Vector3.Distance(knight.transform.position, transform.position);
                if (Physics.Raycast(transform.position + transform.up + transform.up, knight.transform.position - transform.position, out info, dists2, masks))
                {
                    if (info.collider.tag == "Knight" || info.collider.tag == "Bandit" || info.collider.tag == "Player" || info.collider.tag == "Krov" || info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" || info.collider.tag == "Sword")
                    {
                        pregradas = false;
                    }
                    else
                    {
                        pregradas = true;
                    }
                }
                else
                {
                    pregradas = false;

                }
            }
            yield return new WaitForSeconds(0.08f);
        }
    }
}
