using CnControls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's controller. Fourteen scripts read and write its fields: the horse, the enemies, the
/// feet and hands, the herb, the body carry, the inventory, the zone caption and the lock-on.
/// </summary>
public class gg_anim : MonoBehaviour
{
   public Animator animator;
   public AudioClip[] audio;
   public GameObject Cam;
   public CharacterController cc;
   public AnimatorStateInfo curentState;
   public int dvig;
   public int Exp;
   public int fvz;
   public bool horse;
   public float HP = 1;
   public bool hpri;
   public bool hud;
   public Predmet[] list;
   public bool mertv;
   public bool mojn1;
   public bool mojn2;
   public Vector3 moveVector;
   public bool onWall;
   public int oruj;
   public bool otp;
   public float pad;
   public bool padau;
   public int prisel;
   public bool proigr;
   public int Ruka;
   public GameObject Soobschenie;
   public GameObject source;
   public Transform targets;
   public int uskor;
   public int vibr;
   public int vibrch;
   public int vibrchs;
   public bool viibr;
   public bool voda;
   public bool vvode;
   public int zah;
   public Text zona;
   public Text zona2;
   public float speed = 2f;
   bool loaded;

   void Start()
   {
      if (animator == null) animator = GetComponent<Animator>();
      if (cc == null) cc = GetComponent<CharacterController>();
      // A continued slot brings back its HP; every other loader reads Najato: first, then Najato1:.
      if (PlayerPrefs.GetInt("Najato:") == 1) HP = PlayerPrefs.GetFloat("HP:");
      if (PlayerPrefs.GetInt("Najato1:") == 1) HP = PlayerPrefs.GetFloat("HP1:");
   }

   void Update()
   {
      // HP: and HP1: are what the menu's Continue checks for a save.
      if (CnInputManager.GetButtonDown("Saves"))
      {
         PlayerPrefs.SetFloat("HP:", HP);
         PlayerPrefs.Save();
      }
      if (CnInputManager.GetButtonDown("Savesd"))
      {
         PlayerPrefs.SetFloat("HP1:", HP);
         PlayerPrefs.Save();
      }

      if (HP <= 0) mertv = true;

      // Thrown by the horse: up again once pad runs out.
      if (padau)
      {
         pad -= Time.deltaTime;
         if (pad <= 0)
         {
            padau = false;
            cc.enabled = true;
            GetComponent<FootIK>().enabled = true;
            animator.SetBool("Downs", false);
         }
      }

      if (!mertv && !horse && !padau && cc.enabled)
      {
         if (CnInputManager.GetButtonDown("Uskoren")) uskor = uskor == 1 ? 0 : 1;
         moveVector = new Vector3(CnInputManager.GetAxis("Horizontal"), 0, CnInputManager.GetAxis("Vertical"));
         animator.SetFloat("Speed", moveVector.z, 0.1f, Time.deltaTime);
         animator.SetFloat("Direction", moveVector.x, 0.1f, Time.deltaTime);
         // Walks along the camera's heading under gravity; uskor 1 runs at twice the speed.
         Quaternion heading = Quaternion.Euler(0, Cam.transform.eulerAngles.y, 0);
         cc.SimpleMove(heading * moveVector * speed * (uskor == 1 ? 2 : 1));
      }
      // The horse zeroes moveVector on its rider, so a mounted player stops counting as moving.
      dvig = moveVector != Vector3.zero ? 1 : 0;
   }

   void LateUpdate()
   {
      // The slot has loaded by the end of the first frame; clearing the flags makes it load once.
      if (loaded) return;
      loaded = true;
      PlayerPrefs.SetInt("Najato:", 0);
      PlayerPrefs.SetInt("Najato1:", 0);
   }
}
