/*
 * Loads the world scene with chosen prefs and checks the player through input, positions and
 * component state: walking, footstep and water sounds, zone captions, save slots, falling, picking
 * herbs, carrying bodies and the item list. World loads scene 1, turns off the camera's
 * SmoothFollow so the camera keeps its rotation and walking directions stay predictable, and runs
 * one frame. Move teleports an object, Walk holds an axis for a number of frames and then zeroes
 * it, and Last reads the clip an AudioSource played last. Distances follow from 0.04 units per
 * frame at axis value 1.
 */
using System.IO;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player's jobs in the world scene, driven as the example's user would.
public class PlayerTests
{
   static gg_anim Gg => Play.Get<gg_anim>("Player");

   static void World(params (string, object)[] prefs)
   {
      Play.Scene(1, prefs);
      // If the camera followed and turned, the direction the axes walk in would change between
      // frames.
      Play.Get<SmoothFollow>("Camera").enabled = false;
      Play.Frames(1);
   }

   static void Move(string name, float x, float y, float z) => Play.Find(name).transform.position = new Vector3(x, y, z);

   static void Walk(string axis, float value, int frames)
   {
      CnInputManager.SetAxis(axis, value);
      Play.Frames(frames);
      // Zeroing the axis keeps later frames from moving the player further.
      CnInputManager.SetAxis(axis, 0);
   }

   static AudioClip Last(string name) => Play.Get<AudioSource>(name).lastPlayed;

   [Fact]
   public void EnteringTheZoneSetsTheCaptionByLanguage()
   {
      // Lan: 2 gives " Forest", with a leading space, on both texts once the player is at
      // (-6,0,0). With no Lan: stored, the next test expects an empty caption.
      World(("Lan:", 2));
      Move("Player", -6, 0, 0);
      Play.Frames(1);
      Assert.Equal(" Forest", Gg.zona.text);
      Assert.Equal(" Forest", Gg.zona2.text);
      Assert.Equal(new Color(0.9f, 0.8f, 0.5f, 1), Gg.zona.color);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ZoneLeavesTheCaptionWithoutALanguage()
   {
      World();
      Move("Player", -6, 0, 0);
      Play.Frames(1);
      Assert.Equal("", Gg.zona.text);
   }

   [Fact]
   public void AxesWalkThePlayerAndUskorenRuns()
   {
      World();
      // Ten frames at 0.04 give z 0.4. Holding Uskoren for another 10 frames adds 0.8, twice the
      // pace, ending at 1.2.
      CnInputManager.SetAxis("Vertical", 1);
      Play.Frames(10);
      Assert.Equal(0.4f, Play.Find("Player").transform.position.z, 3);
      Assert.Equal(1, Gg.dvig);
      Assert.Equal(new Vector3(0, 0, 1), Gg.moveVector);
      Assert.Equal(1, Gg.animator.GetFloat("Speed"));
      Play.Press("Uskoren", 10);
      Assert.Equal(1, Gg.uskor);
      Assert.Equal(1.2f, Play.Find("Player").transform.position.z, 3);
      Walk("Vertical", 0, 1);
      Assert.Equal(0, Gg.dvig);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void MountedRiderStopsWalkingAndCountingAsMoving()
   {
      World();
      Walk("Vertical", 1, 1);
      // After one walked frame at z 0.04, setting horse and clearing moveVector stops movement.
      // Five more frames leave z at 0.04 and dvig at 0.
      Gg.horse = true;
      Gg.moveVector = Vector3.zero;
      Walk("Vertical", 1, 5);
      Assert.Equal(0, Gg.dvig);
      Assert.Equal(0.04f, Play.Find("Player").transform.position.z, 3);
   }

   [Fact]
   public void WalkingFollowsTheCameraYawOnly()
   {
      World();
      // With the camera at yaw 90 and pitch 30, forward input moves 10 × 0.04 along +x and nothing
      // up or down, so only the yaw counts.
      Play.Find("Camera").transform.rotation = Quaternion.Euler(30, 90, 0);
      Walk("Vertical", 1, 10);
      Vector3 p = Play.Find("Player").transform.position;
      Assert.Equal(0.4f, p.x, 3);
      Assert.Equal(0, p.y, 3);
      Assert.Equal(0, p.z, 3);
   }

   [Fact]
   public void StepOntoGrassPlaysAStep()
   {
      World();
      Move("Player", -7, 0, 0);
      // Walking from x -7 toward -x for 30 frames ends near -8.2, and both feet last played step0.
      Walk("Horizontal", -1, 30);
      Assert.Equal("step0", Last("LeftFoot").name);
      Assert.Equal("step0", Last("RightFoot").name);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void StepsNeedMovingAndSoundOfSandOnGrass()
   {
      World();
      Move("Player", -9, 0, 0);
      // Two frames standing still play nothing, so steps need movement.
      Play.Frames(2);
      Assert.Null(Last("LeftFoot"));
      Move("Player", -16, 0, 0);
      // From x -16, 110 frames at 0.04 end near -11.6, and the left foot's last clip is step4.
      Walk("Horizontal", 1, 110);
      Assert.Equal("step4", Last("LeftFoot").name);
   }

   [Fact]
   public void AnotherFootOnSandKeepsTheSandStepOnGrass()
   {
      World();
      Play.Get<LeftFoot>("LeftFoot").isplayer = false;
      Move("Player", -16, 0, 0);
      Walk("Horizontal", 1, 110);
      Assert.Equal("step4", Last("LeftFoot").name);
   }

   [Fact]
   public void HandsFeelTheRailAndTheBodyHearsWater()
   {
      World();
      // At (-20,0,6) both mojn flags are set. At (-10,0,-6) both are clear and Telovvode plays
      // body0. At the origin it plays body1.
      Move("Player", -20, 0, 6);
      Play.Frames(1);
      Assert.True(Gg.mojn1 && Gg.mojn2);
      Move("Player", -10, 0, -6);
      Play.Frames(1);
      Assert.False(Gg.mojn1 || Gg.mojn2);
      Assert.Equal("body0", Last("Telovvode").name);
      Move("Player", 0, 0, 0);
      Play.Frames(1);
      Assert.Equal("body1", Last("Telovvode").name);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void HpSavedAndASlotLoadsOnce()
   {
      // Najato1: loads HP1: into HP and is cleared to 0, so the slot loads only once. Saves writes
      // HP: and Savesd writes HP1:. The reload with no flag starts at HP 1.
      World(("Najato1:", 1), ("HP1:", 0.25f));
      Assert.Equal(0.25f, Gg.HP);
      Assert.Equal(0, PlayerPrefs.GetInt("Najato1:"));
      Gg.HP = 0.5f;
      Play.Press("Saves");
      Assert.Equal(0.5f, PlayerPrefs.GetFloat("HP:"));
      Play.Press("Savesd");
      Assert.Equal(0.5f, PlayerPrefs.GetFloat("HP1:"));
      Engine.LoadScene(1);
      Play.Frames(1);
      Assert.Equal(1, Gg.HP);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void SecondSlotLoadsLastAndNoHpMeansDead()
   {
      // With both flags set, the second slot loads last. Its HP of 0 wins over 0.75 and marks the
      // player dead, and walking then moves nothing.
      World(("Najato:", 1), ("HP:", 0.75f), ("Najato1:", 1), ("HP1:", 0f));
      Assert.Equal(0, Gg.HP);
      Assert.True(Gg.mertv);
      Walk("Vertical", 1, 5);
      Assert.Equal(Vector3.zero, Play.Find("Player").transform.position);
   }

   [Fact]
   public void ThrownRiderGetsUpWhenPadRunsOut()
   {
      World();
      // With padau set and pad at 1, 45 frames of input move nothing. Within 10 more frames padau
      // clears, the controller and FootIK are re-enabled and Downs drops.
      Gg.padau = true;
      Gg.pad = 1;
      Gg.cc.enabled = false;
      Play.Get<FootIK>("Player").enabled = false;
      Gg.animator.SetBool("Downs", true);
      Walk("Vertical", 1, 45);
      Assert.True(Gg.padau);
      Assert.Equal(Vector3.zero, Play.Find("Player").transform.position);
      Play.Frames(10);
      Assert.False(Gg.padau);
      Assert.True(Gg.cc.enabled && Play.Get<FootIK>("Player").enabled);
      Assert.False(Gg.animator.GetBool("Downs"));
   }

   [Fact]
   public void PodborPicksTheHerb()
   {
      World();
      Move("Player", -10, 0, 11.5f);
      Play.Frames(1);
      Play.Press("Podbor");
      Assert.Equal(1, Gg.Ruka);
      Assert.Same(Play.Find("Herb/Model").transform, Gg.targets);
      // Forty-five frames after the press the model is hidden and audio[13] has played. Thirty
      // more bring audio[12] as the second play, and Ruka ends at -1.
      Play.Frames(45);
      Assert.False(Play.Find("Herb/Model").activeSelf);
      Assert.Same(Gg.audio[13], Last("Source"));
      Play.Frames(30);
      Assert.Same(Gg.audio[12], Last("Source"));
      Assert.Equal(2, Play.Get<AudioSource>("Source").playCount);
      Assert.Equal(-1, Gg.Ruka);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void HerbNeedsThePlayerInsideRegrowsAndIsSaved()
   {
      World();
      Play.Press("Podbor");
      // Pressing away from the herb leaves Ruka at 0.
      Assert.Equal(0, Gg.Ruka);
      Move("Player", -10, 0, 11.5f);
      Play.Frames(1);
      Play.Press("Podbor", 50);
      Play.Press("Saves");
      // The picked state is saved under Podp:0. A time of 0.1 regrows the herb within 10 frames,
      // while loading a slot with Podp:0 and Timep:0 of 300 keeps it hidden.
      Assert.Equal(1, PlayerPrefs.GetInt("Podp:0"));
      Play.Get<Podorojnik>("Herb").time = 0.1f;
      Play.Frames(10);
      Assert.True(Play.Find("Herb/Model").activeSelf);
      Play.Scene(1, ("Najato:", 1), ("Podp:0", 1), ("Timep:0", 300f));
      Play.Frames(1);
      Assert.False(Play.Find("Herb/Model").activeSelf);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void PodborCarriesTheBodyAndDropsIt()
   {
      World();
      Move("Player", -10, 0, 16);
      Play.Frames(1);
      Assert.True(Gg.Soobschenie.activeSelf);
      Play.Press("Podbor", 65);
      Transform body = Play.Find("Body").transform;
      Assert.True(Gg.animator.GetBool("GetMan"));
      // Sixty-five frames after Podbor the body sits at the right hand, turned 90 degrees further
      // in yaw. Sixty frames later it is parented to Hips.
      Assert.Equal(Play.Find("Player/RightHand").transform.position, body.position);
      Assert.Equal(Play.Find("Player/RightHand").transform.eulerAngles.y + 90, body.eulerAngles.y, 0.1f);
      Play.Frames(60);
      Assert.Same(Play.Find("Player/Hips").transform, body.parent);
      // The second Podbor drops the body: unparented, GetMan cleared, four ragdoll parts
      // non-kinematic, resting near y 0.1 with its first child within 1 unit.
      Play.Press("Podbor", 100);
      Assert.Null(body.parent);
      Assert.False(Gg.animator.GetBool("GetMan"));
      foreach (var part in new[] { "Body", "Body/Spine", "Body/Spine/Chest/Neck/Head", "Body/LeftUpLeg/LeftLeg" })
         Assert.False(Play.Get<Rigidbody>(part).isKinematic);
      Assert.Equal(0.1f, body.position.y, 2);
      Assert.True(Vector3.Distance(body.position, body.GetChild(0).position) < 1);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void BodyLyingSouthWestIsLiftedToo()
   {
      World();
      Move("Player", -9, 0, 20);
      Play.Press("Podbor", 110);
      Assert.Same(Play.Find("Player/Hips").transform, Play.Find("Body").transform.parent);
   }

   [Fact]
   public void CarryingOneBodyLeavesAnotherLying()
   {
      World();
      var other = Object.Instantiate(Play.Find("Body"), new Vector3(-10, 0.1f, 28), Quaternion.identity).GetComponent<Peretask>();
      // A second body as a scene would place it: its rest lists are filled on its first frame.
      other.signs.Clear();
      other.anchor.Clear();
      Move("Player", -10, 0, 16);
      Play.Press("Podbor", 110);
      Assert.Same(Play.Find("Player/Hips").transform, Play.Find("Body").transform.parent);
      // The clone at z 28 stays unparented and unmoved while the first body is carried.
      Assert.Null(other.transform.parent);
      Assert.Equal(new Vector3(-10, 0.1f, 28), other.transform.position);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void SlotWritesTheListAndClickRecordsIt()
   {
      World();
      var shown = new StringWriter();
      // Host.Execute runs text commands, and show writes object, path and value to the writer.
      Host.Execute("click Item Opredpredm.Cnopka", shown);
      Host.Execute("show Player gg_anim.list.2.id", shown);
      Assert.Equal("Player gg_anim.list.2.id 3", shown.ToString().Trim());
      Assert.Equal((2, 3), (Gg.vibrch, Gg.vibrchs));
      Assert.True(Play.Find("Otkl").activeSelf);
      Assert.False(Play.Find("FilledOtkl").activeSelf);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ChosenItemAbove34IsUsedUpNotListed()
   {
      World();
      // A chosen item above 34 adds no Item40 and resets vibr to -1, leaving list[2] as it was.
      // One frame later FilledOtkl is active.
      Gg.vibr = 40;
      Play.Frames(1);
      Assert.Null(Play.Find("Item40"));
      Assert.Equal(-1, Gg.vibr);
      Assert.Equal(3, Gg.list[2].id);
      Play.Frames(1);
      Assert.True(Play.Find("FilledOtkl").activeSelf);
   }
}
