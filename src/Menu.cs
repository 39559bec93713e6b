/*
 * Loads saved settings from PlayerPrefs in Start and applies them to the sliders, the FPS toggle,
 * the Lang objects, the quality level, the screen resolution and the audio volume. Where a stored
 * value is 0 (missing keys read as 0), it fills in a default chosen by the "Grafika:" preset
 * index. Update then writes the slider values back to PlayerPrefs and refreshes their labels every
 * frame. It also polls CnInputManager buttons to open and close the Game, GameProd, Grafen and
 * Grafen1 panels, to apply presets and to switch Lang entries. The otkr and otkr1 flags carry
 * panel state between frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour
{
   public GameObject Game;
   public GameObject GameProd;
   public GameObject Loading;
   public GameObject Grafen;
   public GameObject Grafen1;
   public Image Button;
   public GameObject BT;
   public Image Button1;
   public GameObject BT1;
   public Slider slider;
   public Text valuevol;
   public Slider chuv;
   public Toggle FPS;
   public Text valuechuv;
   public Slider resol;
   public Text valueres;
   public Slider far;
   public Text farre;
   /// <summary>
   /// Set to 1 and stored as "Najato:" when "1s" acts; naj1 does the same for "Najato1:".
   /// </summary>
   public int naj;
   public int naj1;
   /// <summary>
   /// otkr is true after Game or GameProd was opened here, and otkr1 is true after "Nastroyki"
   /// opened Grafen. The button handlers read these flags to pick between their open and close
   /// branches.
   /// </summary>
   public bool otkr;
   public bool otkr1;
   /// <summary>
   /// Copy of "First:". While it is 0, Update runs its one-time volume setup.
   /// </summary>
   public int first;
   /// <summary>
   /// Last preset index applied by a button, 0 to 5, mirrored into "Grafika:".
   /// </summary>
   public int graf;
   /// <summary>
   /// Needs at least three entries, because indexes 0, 1 and 2 are toggled directly by "Lan:".
   /// </summary>
   public GameObject[] Lang;
   /// <summary>
   /// changing is true while a delayed Lang swap is pending, changings holds the seconds left, and
   /// chang records the button that started it (1 for "Rus", 2 for "Eng").
   /// </summary>
   bool changing;
   float changings;
   int chang;

   // Start is called before the first frame update
   void Start()
   {
      if (PlayerPrefs.GetInt("Srob:") == 0)
      {
         PlayerPrefs.SetInt("Width:", Screen.width);
         PlayerPrefs.SetInt("Height:", Screen.height);
         PlayerPrefs.SetInt("Srob:", 1);

      }


      // "Lan:" 0 shows only Lang[0]. Values 1 and 2 show one of Lang[1] or Lang[2] and leave
      // Lang[0] as set in the scene.
      if (PlayerPrefs.GetInt("Lan:") == 0)
      {
         Lang[0].SetActive(true);
         Lang[1].SetActive(false);
         Lang[2].SetActive(false);
      }

      if (PlayerPrefs.GetInt("Lan:") == 1)
      {
         Lang[1].SetActive(true);
         Lang[2].SetActive(false);
      }


      if (PlayerPrefs.GetInt("Lan:") == 2)
      {
         Lang[2].SetActive(true);
         Lang[1].SetActive(false);
      }

      // A stored "Dist:" of 0 means no saved value, so far takes the preset default (for example
      // "Grafika:" 4 gives 0.8). An index outside 0 to 5 leaves far as the scene set it, and
      // Update then resolves it.
      if (PlayerPrefs.GetFloat("Dist:") == 0)
      {
         if (PlayerPrefs.GetInt("Grafika:") == 0) far.value = 0.65f;


         if (PlayerPrefs.GetInt("Grafika:") == 1) far.value = 0.65f;
         if (PlayerPrefs.GetInt("Grafika:") == 2) far.value = 0.7f;
         if (PlayerPrefs.GetInt("Grafika:") == 3) far.value = 0.75f;
         if (PlayerPrefs.GetInt("Grafika:") == 4) far.value = 0.8f;
         if (PlayerPrefs.GetInt("Grafika:") == 5) far.value = 1f;
      }
      else far.value = PlayerPrefs.GetFloat("Dist:");



      Screen.SetResolution(PlayerPrefs.GetInt("Width:"), PlayerPrefs.GetInt("Height:"), true);




      // Missing keys give 0 here, so chuv is corrected to 0.37 just below, and the volume stays 0
      // until the first-run block in Update raises it to 1.
      slider.value = PlayerPrefs.GetFloat("Valuevol:");
      resol.value = PlayerPrefs.GetFloat("Valueres:");
      chuv.value = PlayerPrefs.GetFloat("Valuechuv:");
      first = PlayerPrefs.GetInt("First:");



      if (PlayerPrefs.GetFloat("Valuechuv:") == 0) chuv.value = 0.37f;


      AudioListener.volume = PlayerPrefs.GetFloat("Valuevol:");

      // Each preset index selects a QualityLevel, and a stored "Valueres:" of 0 is replaced by
      // that preset's default: 0.65 for indexes 0 to 2, 0.7 for 3 and 0.75 for 4 and 5.
      if (PlayerPrefs.GetInt("Grafika:") == 0)
      {
         QualitySettings.currentLevel = QualityLevel.Fastest;
         if (PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.65f;
      }
      if (PlayerPrefs.GetInt("Grafika:") == 1)
      {
         QualitySettings.currentLevel = QualityLevel.Fast;
         if (PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.65f;
      }
      if (PlayerPrefs.GetInt("Grafika:") == 2)
      {
         QualitySettings.currentLevel = QualityLevel.Simple;
         if (PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.65f;
      }
      if (PlayerPrefs.GetInt("Grafika:") == 3)
      {
         QualitySettings.currentLevel = QualityLevel.Good;
         if (PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.7f;
      }
      if (PlayerPrefs.GetInt("Grafika:") == 4)
      {
         QualitySettings.currentLevel = QualityLevel.Beautiful;
         if (PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.75f;
      }
      if (PlayerPrefs.GetInt("Grafika:") == 5)
      {
         QualitySettings.currentLevel = QualityLevel.Fantastic;
         if (PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.75f;

      }

      // Only stored values 1 and 0 change the toggle; any other value keeps its scene state.
      if (PlayerPrefs.GetInt("FPS:") == 1) FPS.isOn = true;
      if (PlayerPrefs.GetInt("FPS:") == 0) FPS.isOn = false;


   }


   // Update is called once per frame
   void Update()
   {


      if (PlayerPrefs.GetInt("Grafika:") == 0 && PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.65f;
      if (PlayerPrefs.GetInt("Grafika:") == 1 && PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.65f;
      if (PlayerPrefs.GetInt("Grafika:") == 2 && PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.65f;
      if (PlayerPrefs.GetInt("Grafika:") == 3 && PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.7f;
      if (PlayerPrefs.GetInt("Grafika:") == 4 && PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.75f;
      if (PlayerPrefs.GetInt("Grafika:") == 5 && PlayerPrefs.GetFloat("Valueres:") == 0) resol.value = 0.75f;



      // Round-trips resol through PlayerPrefs so the stored and shown values match.
      PlayerPrefs.SetFloat("Valueres:", resol.value);
      resol.value = PlayerPrefs.GetFloat("Valueres:");
      // Volume and far labels show percentages (a slider value of 0.5 shows "50"), while chuv and
      // resol show raw slider values.
      valuevol.text = string.Empty + (slider.value * 100);
      PlayerPrefs.SetFloat("Valuevol:", slider.value);
      AudioListener.volume = slider.value;
      valuechuv.text = string.Empty + (chuv.value);
      valueres.text = string.Empty + resol.value;
      PlayerPrefs.SetFloat("Valuechuv:", chuv.value);


      AudioListener.volume = slider.value;

      // A positive far value is saved to "Dist:". A value of 0 is never saved; it is reset to the
      // preset default instead, and that value is saved on the next frame through this same
      // branch. For example, index 2 gives 0.7 and the label "70".
      if (far.value > 0)
      {
         PlayerPrefs.SetFloat("Dist:", far.value);
         farre.text = string.Empty + (far.value * 100);
      }
      else
      {
         if (PlayerPrefs.GetInt("Grafika:") == 0)
         {
            far.value = 0.65f;
            farre.text = string.Empty + (far.value * 100);
         }
         if (PlayerPrefs.GetInt("Grafika:") == 1)
         {
            far.value = 0.65f;
            farre.text = string.Empty + (far.value * 100);

         }
         if (PlayerPrefs.GetInt("Grafika:") == 2)
         {
            far.value = 0.7f;
            farre.text = string.Empty + (far.value * 100);
         }
         if (PlayerPrefs.GetInt("Grafika:") == 3)
         {
            far.value = 0.75f;
            farre.text = string.Empty + (far.value * 100);
         }
         if (PlayerPrefs.GetInt("Grafika:") == 4)
         {
            far.value = 0.8f;
            farre.text = string.Empty + (far.value * 100);
         }
         if (PlayerPrefs.GetInt("Grafika:") == 5)
         {
            far.value = 1f;
            farre.text = string.Empty + (far.value * 100);

         }
      }

      int lan = PlayerPrefs.GetInt("Lan:");
      // These two blocks act only while "Lan:" is still 0. "Rus" stores 1 and shows Lang[1]; "Eng"
      // stores 2 and shows Lang[2].
      if (CnControls.CnInputManager.GetButtonDown("Rus") && PlayerPrefs.GetInt("Lan:") == 0)
      {
         Lang[0].SetActive(false);
         Lang[1].SetActive(true);
         Lang[2].SetActive(false);
         PlayerPrefs.SetInt("Lan:", 1);
      }
      if (CnControls.CnInputManager.GetButtonDown("Eng") && PlayerPrefs.GetInt("Lan:") == 0)
      {
         Lang[0].SetActive(false);
         Lang[2].SetActive(true);
         Lang[1].SetActive(false);
         PlayerPrefs.SetInt("Lan:", 2);
      }


      // Once a language is set, either button starts a 0.2 s delay and then swaps to the other
      // language; the changing flag blocks a second press from restarting it. lan is read before
      // the block above, so the first-choice press does not also start this swap.
      if (CnControls.CnInputManager.GetButtonDown("Rus") && lan != 0 && !changing)
      {
         changings = 0.2f;
         chang = 1;
         changing = true;
      }
      if (CnControls.CnInputManager.GetButtonDown("Eng") && lan != 0 && !changing)
      {
         changings = 0.2f;
         chang = 2;
         changing = true;
      }

      // changings counts down by frame time. Once it reaches 0, the new value depends only on the
      // button pressed, not on the current "Lan:": "Rus" (chang 1) stores 2 and shows Lang[2], and
      // "Eng" (chang 2) stores 1 and shows Lang[1].
      if (changing)
      {
         changings -= Time.deltaTime;
         if (changings <= 0)
         {
            if (chang == 1)
            {
               PlayerPrefs.SetInt("Lan:", 2);
               Lang[2].SetActive(true);
               Lang[1].SetActive(false);
               changing = false;
            }
            if (chang == 2)
            {
               PlayerPrefs.SetInt("Lan:", 1);
               Lang[1].SetActive(true);
               Lang[2].SetActive(false);
               changing = false;
            }
         }
      }


      // Application.Quit does nothing inside the Unity Editor, so this button only ends a built
      // player.
      if (CnControls.CnInputManager.GetButtonDown("Viytiizigri"))
      {
         PlayerPrefs.SetFloat("Srob:", 0);

         Application.Quit();
      }
      if (first == 0)
      {
         PlayerPrefs.SetInt("First:", 1);
         PlayerPrefs.SetFloat("Valuevol:", 1);
         slider.value = 1;
         AudioListener.volume = slider.value;
         first = 1;
      }
      // Opening Game hides Grafen and Grafen1, and disables both Button images together with their
      // raycasts so they stop catching clicks. When otkr is already true, GameProd is also closed.
      if (CnControls.CnInputManager.GetButtonDown("Igra"))
      {

         if (!otkr)
         {
            Game.SetActive(true);
            Grafen.SetActive(false);
            Button.enabled = false;
            Button.raycastTarget = false;
            BT.SetActive(false);
            Grafen1.SetActive(false);
            otkr1 = false;
            otkr = true;
            Button1.enabled = false;
            BT1.SetActive(false);
            Button1.raycastTarget = false;

         }
         else
         {
            Game.SetActive(false);
            GameProd.SetActive(false);
            Grafen.SetActive(false);
            Button.enabled = false;
            Button.raycastTarget = false;
            BT.SetActive(false);
            Grafen1.SetActive(false);
            otkr = false;
            otkr1 = false;
            Button1.enabled = false;
            BT1.SetActive(false);
            Button1.raycastTarget = false;
         }
      }
      if (CnControls.CnInputManager.GetButtonDown("NovIgra"))
      {
         otkr = false;
         Loading.SetActive(true);

      }
      // Always shows GameProd and sets otkr, so the next "Igra" press takes the closing branch.
      if (CnControls.CnInputManager.GetButtonDown("ProdIgru"))
      {
         otkr = false;
         if (!otkr)
         {
            GameProd.SetActive(true);
            otkr = true;
         }

      }

      // Acts only when "HP:" is stored above 0, and "2s" below only when "HP1:" is.
      if (CnControls.CnInputManager.GetButtonDown("1s") && PlayerPrefs.GetFloat("HP:") > 0)
      {
         Loading.SetActive(true);
         naj = 1;
         PlayerPrefs.SetInt("Najato:", naj);
      }

      if (CnControls.CnInputManager.GetButtonDown("2s") && PlayerPrefs.GetFloat("HP1:") > 0)
      {
         Loading.SetActive(true);
         naj1 = 1;
         PlayerPrefs.SetInt("Najato1:", naj1);
      }

      // Swaps between Grafen and Grafen1, each paired with its Button image and BT object. The
      // choice uses activeInHierarchy, so a Grafen hidden by an inactive parent counts as closed
      // and the else branch shows it.
      if (CnControls.CnInputManager.GetButtonDown("Dop"))
      {

         if (Grafen.activeInHierarchy)
         {
            Grafen.SetActive(false);
            Button.enabled = false;
            BT.SetActive(false);
            Button.raycastTarget = false;
            Grafen1.SetActive(true);
            Button1.enabled = true;
            BT1.SetActive(true);
            Button1.raycastTarget = true;
         }

         else
         {
            Grafen1.SetActive(false);
            Button1.enabled = false;
            BT1.SetActive(false);
            Button1.raycastTarget = false;
            Grafen.SetActive(true);
            Button.enabled = true;
            Button.raycastTarget = true;
            BT.SetActive(true);

         }


      }
      // Opening Grafen closes Game and GameProd and clears otkr, so the next "Igra" press opens
      // Game. Closing hides both Grafen panels.
      if (CnControls.CnInputManager.GetButtonDown("Nastroyki"))
      {
         if (!otkr1)
         {
            Grafen.SetActive(true);
            Button.enabled = true;
            Button.raycastTarget = true;
            BT.SetActive(true);
            Grafen1.SetActive(false);
            Game.SetActive(false);
            GameProd.SetActive(false);
            otkr = false;
            otkr1 = true;
         }
         else
         {
            Grafen.SetActive(false);
            Button.enabled = false;
            BT.SetActive(false);
            Button.raycastTarget = false;
            Grafen1.SetActive(false);
            Game.SetActive(false);
            GameProd.SetActive(false);
            otkr1 = false;
            otkr = false;
            Button1.enabled = false;
            BT1.SetActive(false);
            Button1.raycastTarget = false;
         }

      }
      // Each preset button sets a QualityLevel, stores its index in "Grafika:" and sets resol and
      // far to the same defaults that Start uses. For example, "Hmed" gives index 3, Good, resol
      // 0.7, far 0.75 and the label "75". "Dist:" is saved on the next frame by the far block
      // above.
      if (CnControls.CnInputManager.GetButtonDown("LowPreset"))
      {
         QualitySettings.currentLevel = QualityLevel.Fastest;
         graf = 0;
         PlayerPrefs.SetInt("Grafika:", graf);
         resol.value = 0.65f;
         far.value = 0.65f;
         farre.text = string.Empty + (far.value * 100);
         PlayerPrefs.SetFloat("Valueres:", resol.value);



      }
      if (CnControls.CnInputManager.GetButtonDown("Lmed"))
      {
         QualitySettings.currentLevel = QualityLevel.Fast;
         graf = 1;
         PlayerPrefs.SetInt("Grafika:", graf);
         resol.value = 0.65f;
         far.value = 0.65f;
         farre.text = string.Empty + (far.value * 100);
         PlayerPrefs.SetFloat("Valueres:", resol.value);

      }
      if (CnControls.CnInputManager.GetButtonDown("Medium"))
      {
         QualitySettings.currentLevel = QualityLevel.Simple;
         graf = 2;
         PlayerPrefs.SetInt("Grafika:", graf);
         resol.value = 0.65f;
         far.value = 0.7f;
         farre.text = string.Empty + (far.value * 100);
         PlayerPrefs.SetFloat("Valueres:", resol.value);

      }
      if (CnControls.CnInputManager.GetButtonDown("Hmed"))
      {
         QualitySettings.currentLevel = QualityLevel.Good;
         graf = 3;
         PlayerPrefs.SetInt("Grafika:", graf);
         resol.value = 0.7f;
         far.value = 0.75f;
         farre.text = string.Empty + (far.value * 100);
         PlayerPrefs.SetFloat("Valueres:", resol.value);

      }
      if (CnControls.CnInputManager.GetButtonDown("High"))
      {
         QualitySettings.currentLevel = QualityLevel.Beautiful;
         graf = 4;
         PlayerPrefs.SetInt("Grafika:", graf);
         resol.value = 0.75f;
         far.value = 0.8f;
         farre.text = string.Empty + (far.value * 100);
         PlayerPrefs.SetFloat("Valueres:", resol.value);

      }
      if (CnControls.CnInputManager.GetButtonDown("Ultra"))
      {
         QualitySettings.currentLevel = QualityLevel.Fantastic;
         graf = 5;
         PlayerPrefs.SetInt("Grafika:", graf);
         resol.value = 0.75f;
         far.value = 1f;
         farre.text = string.Empty + (far.value * 100);
         PlayerPrefs.SetFloat("Valueres:", resol.value);

      }
      // Saved every frame so that Start can restore the toggle on the next launch.
      if (FPS.isOn) PlayerPrefs.SetInt("FPS:", 1);

      if (!FPS.isOn) PlayerPrefs.SetInt("FPS:", 0);
   }
}
