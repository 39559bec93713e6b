/*
 * Drives the main menu scene through the Play helpers and checks what it leaves in PlayerPrefs,
 * the screen, the audio listener, quality settings and the visible panels. Each test starts from
 * Play.Scene, which wipes all prefs, resets the engine and can preload chosen keys, then runs at
 * least one frame before asserting. Some tests reload scene 0 with Engine.LoadScene instead, so
 * the prefs from the first run carry over and persistence across launches can be checked. Shown
 * uses activeInHierarchy, so a panel under an inactive parent counts as hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
   /// <summary>
   /// Looked up on each use, so after a reload it returns the component of the new scene.
   /// </summary>
   static Menu Menu => Play.Get<Menu>("Canvas");
   static bool Shown(string name) => Play.Find(name).activeInHierarchy;

   [Fact]
   public void FirstLaunchStoresScreenSizeAndFullVolume()
   {
      Play.Scene(0);
      Play.Frames(1);
      Assert.Equal(1, PlayerPrefs.GetInt("Srob:"));
      // With no stored size, the first launch records the current screen size, which the test
      // expects to be 1920 by 1080.
      Assert.Equal(1920, PlayerPrefs.GetInt("Width:"));
      Assert.Equal(1080, PlayerPrefs.GetInt("Height:"));
      Assert.Equal(1, PlayerPrefs.GetInt("First:"));
      Assert.Equal(1f, PlayerPrefs.GetFloat("Valuevol:"));
      Assert.Equal(1f, AudioListener.volume);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void StoredScreenSizeIsAppliedNotCapturedAgain()
   {
      // Srob: set to 1 marks the size as already captured, so the stored 800 by 600 is applied to
      // the screen and Width: is not overwritten.
      Play.Scene(0, ("Srob:", 1), ("Width:", 800), ("Height:", 600));
      Play.Frames(1);
      Assert.Equal(800, Screen.width);
      Assert.Equal(600, Screen.height);
      Assert.Equal(800, PlayerPrefs.GetInt("Width:"));
   }

   [Theory]
   [InlineData("Rus", 1, "Lang1")]
   [InlineData("Eng", 2, "Lang2")]
   public void FirstLanguagePickStands(string button, int lan, string panel)
   {
      Play.Scene(0);
      Play.Frames(1);
      Assert.True(Shown("Lang0"));
      Play.Press(button, 20);
      Assert.Equal(lan, PlayerPrefs.GetInt("Lan:"));
      Assert.False(Shown("Lang0"));
      Assert.True(Shown(panel));
      Assert.False(Shown(panel == "Lang1" ? "Lang2" : "Lang1"));
      // A later launch shows the picked panel and no picker.
      Engine.LoadScene(0);
      Play.Frames(1);
      Assert.False(Shown("Lang0"));
      Assert.True(Shown(panel));
   }

   [Theory]
   [InlineData("Rus", 1, 2)]
   [InlineData("Eng", 2, 1)]
   public void LaterLanguagePressSwapsAfterDelay(string button, int before, int after)
   {
      Play.Scene(0, ("Lan:", before));
      Play.Frames(1);
      // The press runs only 5 frames, and Lan: must still hold the old value. After 10 more frames
      // it has flipped: pressing Rus while Lan: is 1 ends with 2. So the swap lands between frames
      // 6 and 15.
      Play.Press(button, 5);
      Assert.Equal(before, PlayerPrefs.GetInt("Lan:"));
      Play.Frames(10);
      Assert.Equal(after, PlayerPrefs.GetInt("Lan:"));
      Assert.True(Shown("Lang" + after));
      Assert.False(Shown("Lang" + before));
   }

   [Fact]
   public void VolumeSliderSetsListenerAndPercentText()
   {
      Play.Scene(0);
      Play.Frames(1);
      // The new value takes effect after one frame: 0.65 goes to Valuevol: and the listener, and
      // the text shows 0.65 times 100 as 65.
      Menu.slider.value = 0.65f;
      Play.Frames(1);
      Assert.Equal(0.65f, PlayerPrefs.GetFloat("Valuevol:"));
      Assert.Equal(0.65f, AudioListener.volume);
      Assert.Equal("65", Play.Get<Text>("VolumeText").text);
   }

   [Fact]
   public void SensitivityDefaultsTo037AndIsSaved()
   {
      // A stored sensitivity of 0 is not kept, so the slider starts at 0.37.
      Play.Scene(0, ("Valuechuv:", 0f));
      Play.Frames(1);
      Assert.Equal(0.37f, Menu.chuv.value);
      Menu.chuv.value = 0.6f;
      Play.Frames(1);
      Assert.Equal(0.6f, PlayerPrefs.GetFloat("Valuechuv:"));
      Assert.Equal("0.6", Play.Get<Text>("ChuvText").text);
   }

   [Fact]
   public void GraphicsPresetSetsQualityAndDefaults()
   {
      Play.Scene(0);
      Play.Frames(1);
      // High maps to QualityLevel.Beautiful and preset 4, with resolution 0.75 and distance 0.8,
      // shown as 80.
      Play.Press("High");
      Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
      Assert.Equal(4, PlayerPrefs.GetInt("Grafika:"));
      Assert.Equal(0.75f, PlayerPrefs.GetFloat("Valueres:"));
      Assert.Equal(0.8f, Menu.far.value);
      Assert.Equal("80", Play.Get<Text>("DistanceText").text);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void SavedPresetGivesItsDefaultsAtStart()
   {
      Play.Scene(0, ("Grafika:", 3));
      Play.Frames(1);
      Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
      Assert.Equal(0.7f, Menu.resol.value);
      Assert.Equal(0.75f, Menu.far.value);
   }

   [Fact]
   public void ResolutionIsSavedAndZeroDistanceSnapsBack()
   {
      // A stored Dist: of 0.9 overrides the preset's distance. Setting the slider to 0 snaps it to
      // 0.7 without saving, so Dist: stays 0.9.
      Play.Scene(0, ("Grafika:", 2), ("Dist:", 0.9f));
      Play.Frames(1);
      Assert.Equal(0.9f, Menu.far.value);
      Menu.resol.value = 0.85f;
      Menu.far.value = 0;
      Play.Frames(1);
      Assert.Equal(0.85f, PlayerPrefs.GetFloat("Valueres:"));
      Assert.Equal(0.7f, Menu.far.value);
      Assert.Equal("70", Play.Get<Text>("DistanceText").text);
      Assert.Equal(0.9f, PlayerPrefs.GetFloat("Dist:"));
   }

   [Fact]
   public void FpsToggleIsSavedAndRestored()
   {
      Play.Scene(0);
      Play.Frames(1);
      Menu.FPS.isOn = true;
      Play.Frames(1);
      Assert.Equal(1, PlayerPrefs.GetInt("FPS:"));
      Engine.LoadScene(0);
      Play.Frames(1);
      Assert.True(Menu.FPS.isOn);
   }

   [Fact]
   public void PanelsOpenAndClose()
   {
      Play.Scene(0);
      Play.Frames(1);
      Play.Press("Igra");
      Assert.True(Shown("Game"));
      Play.Press("ProdIgru");
      Assert.True(Shown("GameProd"));
      Play.Press("Igra");
      Assert.False(Shown("Game"));
      Assert.False(Shown("GameProd"));
      // Nastroyki opens Grafen and enables Button. Dop swaps Grafen for Grafen1 and BT1. A second
      // Nastroyki closes Grafen1 and leaves Button1 disabled.
      Play.Press("Nastroyki");
      Assert.True(Shown("Grafen"));
      Assert.True(Menu.Button.enabled);
      Play.Press("Dop");
      Assert.False(Shown("Grafen"));
      Assert.True(Shown("Grafen1"));
      Assert.True(Shown("BT1"));
      Play.Press("Nastroyki");
      Assert.False(Shown("Grafen1"));
      Assert.False(Menu.Button1.enabled);
   }

   [Fact]
   public void NewGameLoadsTheWorldWithProgress()
   {
      Play.Scene(0);
      Play.Frames(1);
      // After 6 frames the loading panel shows 44% with both bars equal. Ten more frames finish
      // loading scene 1.
      Play.Press("NovIgra", 6);
      Assert.True(Shown("Loading"));
      Assert.Equal("44%", Play.Get<Text>("Percents").text);
      Assert.Equal(Play.Get<Image>("Bar").fillAmount, Play.Get<Image>("Bar2").fillAmount);
      Play.Frames(10);
      Assert.Equal(1, Engine.ActiveScene);
      Assert.NotNull(Play.Find("Player"));
      Play.Frames(5);
      Assert.Empty(Engine.Exceptions);
   }

   [Theory]
   [InlineData("1s", "HP:", "Najato:")]
   [InlineData("2s", "HP1:", "Najato1:")]
   public void ContinueLoadsOnlyASavedSlot(string button, string hp, string flag)
   {
      Play.Scene(0);
      Play.Frames(1);
      // With no HP stored for the slot, the press neither shows Loading nor sets the slot's flag.
      // After 0.5 is stored, the same press loads the slot and the player starts with HP 0.5.
      Play.Press(button);
      Assert.False(Shown("Loading"));
      Assert.Equal(0, PlayerPrefs.GetInt(flag));

      PlayerPrefs.SetFloat(hp, 0.5f);
      Play.Press(button);
      Assert.True(Shown("Loading"));
      Assert.Equal(1, PlayerPrefs.GetInt(flag));
      Play.Frames(12);
      Assert.Equal(1, Engine.ActiveScene);
      Assert.Equal(0.5f, Play.Get<gg_anim>("Player").HP);
   }

   [Fact]
   public void QuitResetsSrobAndEndsTheProgram()
   {
      bool quit = false;
      Play.Scene(0);
      Application.quitting += () => quit = true;
      Play.Frames(1);
      Play.Press("Viytiizigri");
      Assert.True(quit);
      Assert.Equal(0, PlayerPrefs.GetInt("Srob:"));
      // Because the quit left Srob: at 0, the next launch captures the screen size again, here
      // 640.
      Screen.SetResolution(640, 480, true);
      Engine.LoadScene(0);
      Play.Frames(1);
      Assert.Equal(640, PlayerPrefs.GetInt("Width:"));
   }

   [Theory]
   [InlineData(1, "1 ур.")]
   [InlineData(2, "1 lvl")]
   public void LevelCaptionFollowsLanguage(int lan, string caption)
   {
      Play.Scene(0, ("Lan:", lan));
      Play.Frames(1);
      Assert.Equal(caption, Play.Get<Text>("LevelText").text);
   }

   [Fact]
   public void TimeScaleIsRestoredOnceThenTheObjectSwitchesOff()
   {
      Play.Scene(0);
      // This is set before the first frame. One frame later the scale is back at 1 and
      // Vosproizvedvrem is inactive.
      Time.timeScale = 0.5f;
      Play.Frames(1);
      Assert.Equal(1f, Time.timeScale);
      Assert.False(Shown("Vosproizvedvrem"));
   }
}
