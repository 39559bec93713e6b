/*
 * Tests the rideable horse in scene 1 by driving input: the stick axes set with Ride, and buttons
 * held with Hold or pressed. Mount puts the player in the left trigger and holds Podbor long
 * enough to sit. Pace measures one frame's forward travel. Hit moves the scene's Sword, retagged,
 * through the horse for one frame. The tests cover mounting from each side, the speeds, jumping,
 * blocking stones, dismounting, throws, damage, death and saving. Every test ends by checking
 * Engine.Exceptions.
 */
using CnControls;
using UnityEngine;
using Xunit;

public class HorseTests
{
   /// <summary>
   /// Both sides of the horse carry their own Horse component. Left is the one mounted from x 18.5,
   /// and these accessors look it up again on every access, so they stay valid after reloads.
   /// </summary>
   static Horse Left => Play.Get<Horse>("Horse/Left");
   static GameObject Rider => Play.Find("Player");
   static float Z => Play.Find("Horse").transform.position.z;

   static void Hold(string button, int frames)
   {
      // The button is released without a further frame. The frame after a Hold is left to the
      // caller.
      CnInputManager.Hold(button);
      Play.Frames(frames);
      CnInputManager.Release(button);
   }

   // The player stands in the left trigger, holds Podbor until seated; the controller then enters
   // the riding blend tree, as it does after the get-on clip.
   static void Mount()
   {
      Rider.transform.position = new Vector3(18.5f, 0, -6);
      // A 30-frame hold is enough to mount, while the 20-frame check in the first test is not yet
      // seated. The following 40 frames let the get-on finish before the riding state is forced on
      // layer 2.
      Hold("Podbor", 30);
      Play.Frames(40);
      Play.Get<Animator>("Player").Play("Blend Tree", 2);
   }

   static void Ride(float vertical, float horizontal, int frames)
   {
      CnInputManager.SetAxis("Vertical", vertical);
      CnInputManager.SetAxis("Horizontal", horizontal);
      Play.Frames(frames);
   }

   // The speed of one frame's ride, per unit of the stick's forward share after the camera's pitch.
   static float Pace()
   {
      float z = Z;
      Play.Frames(1);
      // Dividing by moveVector.z gives the speed per full stick. For example, 0.0667 units in 1/60
      // s with moveVector.z at 1 gives 4.
      return (Z - z) / (Time.deltaTime * Left.moveVector.z);
   }

   static void Hit(string tag)
   {
      var sword = Play.Find("Sword");
      sword.tag = tag;
      // The sword sits 1.1 ahead of the horse at height 1.2 for one frame, then moves far back to
      // (20, 1, -12). Each call is therefore a fresh entry into the horse.
      sword.transform.position = new Vector3(20, 1.2f, Z + 1.1f);
      Play.Frames(1);
      sword.transform.position = new Vector3(20, 1, -12);
      Play.Frames(1);
   }

   [Fact]
   public void WalkingUpShowsThePromptAndHoldingPodborMounts()
   {
      Play.Scene(1);
      Rider.transform.position = new Vector3(16, 0, -6);
      Play.Find("Camera").transform.position = new Vector3(16, 3, -9);
      // Walking east from x 16 for 60 frames brings the player into the left trigger. The camera
      // is set first, presumably because movement is camera-relative.
      Ride(0, 1, 60);
      Ride(0, 0, 1);
      // The near side shows the prompt and icon, and the far side is marked by mojk.
      Assert.True(Left.Soobhen.activeSelf && Left.icon.activeSelf && Play.Get<Horse>("Horse/Right").mojk);
      CnInputManager.Hold("Podbor");
      Play.Frames(20);
      Assert.Equal(0, Left.zalez);
      // After 20 of the held frames the player is not yet on, and the bar is past 0.7. By 30 held
      // frames zalez is 1 and the player is parented to the horse with its CharacterController
      // off.
      Assert.True(Left.Soobh.activeSelf && Left.shk.fillAmount > 0.7f);
      Play.Frames(10);
      Assert.Equal(1, Left.zalez);
      Assert.True(Play.Get<Animator>("Player").GetBool("Geton"));
      Assert.Same(Play.Find("Horse").transform, Rider.transform.parent);
      Assert.False(Play.Get<CharacterController>("Player").enabled);
      // While ridden, the horse is tagged Krov on layer 13. The dismount test shows it back to
      // Untagged on layer 9.
      Assert.Equal(("Krov", 13), (Play.Find("Horse").tag, Play.Find("Horse").layer));
      Assert.True(Left.panzd.activeSelf && !Left.icon.activeSelf);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void AShortHoldIsForgottenAndTheRightSideMountsWithGetons()
   {
      Play.Scene(1);
      Rider.transform.position = new Vector3(21.5f, 0, -6);
      // Two 20-frame holds 30 frames apart do not add up to a mount, because the progress of a
      // released hold is dropped. A single 30-frame hold then mounts from the right.
      Hold("Podbor", 20);
      Play.Frames(30);
      Hold("Podbor", 20);
      Play.Frames(30);
      Assert.Equal(0, Play.Get<Horse>("Horse/Right").zalez);
      Hold("Podbor", 30);
      Assert.Equal(1, Play.Get<Horse>("Horse/Right").zalez);
      Assert.True(Play.Get<Animator>("Player").GetBool("Getons"));
      Assert.True(Left.mojk);
      // Walking away from an unridden horse hides the prompt and frees the other side.
      Play.Scene(1);
      Rider.transform.position = new Vector3(18.5f, 0, -6);
      Play.Frames(2);
      Rider.transform.position = new Vector3(10, 0, -6);
      Play.Frames(2);
      // Stepping from x 18.5 to x 10 with nobody riding hides the left prompt and clears the right
      // side's mojk.
      Assert.False(Left.Soobhen.activeSelf || Play.Get<Horse>("Horse/Right").mojk);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void RidingWalksAtFourGallopsAtEightAndTheStoneStopsIt()
   {
      Play.Scene(1);
      Mount();
      Ride(1, 0, 10);
      // Walking gives a pace of 4 and Uskoren gives 8, each checked to three decimals.
      Assert.Equal(4, Pace(), 3);
      CnInputManager.Press("Uskoren");
      Assert.Equal(8, Pace(), 3);
      Play.Frames(60);
      // The gallop runs into the Kamen stone. Stoyat sets hn, and Z then stays exactly the same
      // over 10 frames.
      Assert.True(Play.Get<Stoyat>("Horse/Stoyat").hn);
      float stopped = Z;
      Play.Frames(10);
      Assert.Equal(stopped, Z);
      Assert.Same(Play.Find("Kamen"), Play.Get<Stoyat>("Horse/Stoyat").ssd[0]);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void AJumpLiftsTheRiderAndClearsTheStoneAndUdarHoldsTheGallopASecond()
   {
      Play.Scene(1);
      Mount();
      Play.Frames(1);
      float seat = Rider.transform.position.y;
      CnInputManager.Press("Jumping");
      Play.Frames(20);
      Assert.True(Rider.transform.position.y > seat + 0.5f);
      Play.Frames(40);
      // A precision of 0 rounds Z to a whole number, so the jump must end between z 3.5 and 4.5,
      // past the stone.
      Assert.Equal(4, Z, 0);
      Assert.False(Play.Get<Animator>("Player").GetBool("Gallop"));
      CnInputManager.Press("Udar");
      // Udar restarts the gallop flag. It is still on after 45 frames and off after 55.
      Play.Frames(45);
      Assert.True(Play.Get<Animator>("Player").GetBool("Gallop"));
      Play.Frames(10);
      Assert.False(Play.Get<Animator>("Player").GetBool("Gallop"));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void StoyatListsNeitherItsOwnHorseNorObstaclesThatAreGone()
   {
      Play.Scene(1);
      // The horse's own layer-13 body and an arrow clone on layer 12 at the horse are both in
      // reach. Stoyat must list neither and keep hn false.
      Play.Find("Horse").layer = 13;
      var arrow = Make.Obj("arrow(Clone)", null, 20, 1, -4, layer: 12);
      Make.Box(arrow, 0.1f, 0.1f, 1);
      Play.Frames(2);
      Assert.Empty(Play.Get<Stoyat>("Horse/Stoyat").ssd);
      Assert.False(Play.Get<Stoyat>("Horse/Stoyat").hn);
      Play.Scene(1);
      Mount();
      Ride(1, 0, 150);
      Assert.True(Play.Get<Stoyat>("Horse/Stoyat").hn);
      // Turning the stone off removes it from the obstacles within a frame, and the horse moves
      // on.
      Play.Find("Kamen").SetActive(false);
      Play.Frames(1);
      Assert.False(Play.Get<Stoyat>("Horse/Stoyat").hn);
      float stopped = Z;
      Play.Frames(10);
      Assert.True(Z > stopped);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void HoldingPodborAtAStandstillDismounts()
   {
      Play.Scene(1);
      Mount();
      // Holding Podbor with the stick at rest dismounts: the rider's controller turns on and the
      // horse's turns off until the getoff ends 40 frames later.
      Hold("Podbor", 30);
      Assert.Equal(0, Left.zalez);
      Assert.Null(Rider.transform.parent);
      Assert.True(Play.Get<Animator>("Player").GetBool("Getoff"));
      Assert.True(Play.Get<CharacterController>("Player").enabled);
      Assert.False(Play.Get<CharacterController>("Horse").enabled);
      Play.Frames(40);
      Assert.Equal(0, Rider.transform.position.y, 3);
      Assert.True(Play.Get<CharacterController>("Horse").enabled && Play.Get<BoxCollider>("Horse").enabled);
      Assert.Equal(("Untagged", 9), (Play.Find("Horse").tag, Play.Find("Horse").layer));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void AHardLandingHurtsHorseAndHalfAsMuchTheRiderWhoIsThrownAndWalksAgain()
   {
      Play.Scene(1);
      Mount();
      // A 1-unit drop does no harm, and the rider stays on.
      Play.Find("Horse").transform.position = new Vector3(20, 1, -6);
      Play.Frames(30);
      Assert.Equal((1f, 1), (Left.HP, Left.zalez));
      Play.Find("Horse").transform.position = new Vector3(20, 20, -6);
      // From 20 units up, the frames run until the rider comes off, with a cap of 100 frames.
      for (int i = 0; i < 100 && Left.zalez == 1; i++) Play.Frames(1);
      var gg = Play.Get<gg_anim>("Player");
      Assert.InRange(Left.HP, 0.3f, 0.6f);
      // The horse loses twice what the rider loses. For example, a horse at 0.5 leaves the rider
      // at 0.75.
      Assert.Equal(1 - Left.HP, 2 * (1 - gg.HP), 3);
      Assert.Equal(0, Left.zalez);
      Assert.Null(Rider.transform.parent);
      // The rider lies for 2.5 s, then walks again.
      float x = Rider.transform.position.x;
      Ride(0, -1, 20);
      Assert.False(Play.Get<Rigidbody>("Horse/Hips").isKinematic);
      // After 120 frames the thrown rider is still down and has not moved in x. After 30 more
      // frames it walks west again.
      Ride(0, -1, 100);
      Assert.True(gg.padau);
      Assert.Equal(x, Rider.transform.position.x);
      Ride(0, -1, 30);
      Assert.False(gg.padau);
      Assert.True(Rider.transform.position.x < x - 0.5f);
      Ride(0, 0, 150);
      // After 150 idle frames the horse's hips are kinematic again and its controller is back on.
      Assert.True(Play.Get<Rigidbody>("Horse/Hips").isKinematic);
      Assert.True(Play.Get<CharacterController>("Horse").enabled);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void HoldingPodborOnTheMoveOrRidingOntoSteepGrassThrowsTheRider()
   {
      Play.Scene(1);
      Mount();
      // The forward stick stays at 1 during the hold, so the hold throws the rider instead of
      // dismounting. slosh and padau are set, and padau clears between 100 and 130 frames later.
      CnInputManager.SetAxis("Vertical", 1);
      Hold("Podbor", 30);
      var gg = Play.Get<gg_anim>("Player");
      Assert.Equal(0, Left.zalez);
      Assert.True(gg.padau && Play.Get<Animator>("Player").GetBool("slosh"));
      Play.Frames(100);
      Assert.True(gg.padau);
      Play.Frames(30);
      Assert.False(gg.padau);
      Assert.True(gg.cc.enabled);
      // The grass slope rises east from x = 25.
      Play.Scene(1);
      Mount();
      Play.Find("Horse").transform.position = new Vector3(24.99f, 0, -6);
      Ride(1, 0, 4);
      // Four frames of riding east onto the slope read an angle of 50, rounded to a whole degree.
      // That throws the rider and sets the horse's own padau.
      Assert.Equal(50, Left.angle, 0);
      Assert.Equal(0, Left.zalez);
      Assert.True(Left.padau);
      Assert.Null(Rider.transform.parent);
      Play.Frames(100);
      Assert.True(Play.Get<gg_anim>("Player").padau);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void SwordsAndADeathVolumeKillTheHorseAndItGoesRagdoll()
   {
      Play.Scene(1);
      Play.Frames(1);
      Hit("Sword");
      // A single Sword blow takes 0.3 from both sides, which stay equal. It shows the health bar
      // at 0.7 and hides the nickname. The bar is gone after 100 frames.
      Assert.Equal(0.7f, Left.HP, 4);
      Assert.Equal(0.7f, Play.Get<Horse>("Horse/Right").HP, 4);
      Assert.True(Left.UIhp.activeSelf && !Left.UINICK.activeSelf);
      Assert.Equal(0.7f, Left.UIHP.fillAmount, 4);
      Play.Frames(100);
      Assert.False(Left.UIhp.activeSelf);
      Hit("Sword");
      Hit("Sword");
      // After two more blows the horse is moved to (34, 0, 10). Within 60 frames it must be at or
      // below zero HP and dead, with its animator off and its Hips, Spina and Sheya bodies
      // non-kinematic on layer 0.
      Play.Find("Horse").transform.position = new Vector3(34, 0, 10);
      Play.Frames(60);
      Assert.True(Left.HP <= 0);
      Assert.True(Play.Get<Smertlosh>("Horse").umer);
      Assert.False(Left.UI.activeSelf || Play.Get<Animator>("Horse").enabled);
      foreach (var part in new[] { "Hips", "Spina", "Sheya" })
      {
         Assert.False(Play.Get<Rigidbody>("Horse/" + part).isKinematic);
         Assert.Equal(0, Play.Find("Horse/" + part).layer);
      }
      Assert.True(Play.Get<BoxCollider>("Horse/Spina").enabled);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void RiddenOnlyAxesKnightSwordsAndArrowsHurtAndDeathThrowsTheRider()
   {
      Play.Scene(1);
      Mount();
      // While ridden, ud, Supud and Sword leave the horse at full health.
      foreach (var tag in new[] { "ud", "Supud", "Sword" }) Hit(tag);
      Assert.Equal(1f, Left.HP);
      Hit("ToporBandita");
      Hit("SwordRic");
      Hit("Arrow");
      // Each of the three blows counts twice in the expected value: 1 - 2 × (0.025 + 0.05 + 0.01)
      // = 0.83.
      Assert.Equal(1 - 2 * (0.025f + 0.05f + 0.01f), Left.HP, 4);
      // The loop stops as soon as HP reaches 0, with a cap of 10 blows. The extra frame lets the
      // death throw the rider and untag the horse.
      for (int i = 0; i < 10 && Left.HP > 0; i++) Hit("SwordRic");
      Play.Frames(1);
      var gg = Play.Get<gg_anim>("Player");
      Assert.Equal(0, Left.zalez);
      Assert.Null(Rider.transform.parent);
      Assert.Equal("Untagged", Play.Find("Horse").tag);
      Assert.True(gg.padau);
      Play.Frames(130);
      Assert.False(gg.padau);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void BothSlotsSaveAndLoadRidingHealthAndPlace()
   {
      Play.Scene(1);
      Play.Frames(1);
      // Savesd stores the unmounted horse at 0.7 HP and z -6. Saves later stores it ridden,
      // further along and turned to 200 degrees.
      Hit("Sword");
      CnInputManager.Press("Savesd");
      Play.Frames(1);
      Mount();
      Ride(1, 0, 25);
      // A frame with the stick at rest stops the horse, so the saved Z matches the reading taken
      // next.
      Ride(0, 0, 1);
      float rode = Z;
      Play.Find("Horse").transform.rotation = Quaternion.Euler(0, 200, 0);
      CnInputManager.Press("Saves");
      Play.Frames(1);
      Vector3 facing = Play.Find("Horse").transform.forward;

      PlayerPrefs.SetInt("Najato:", 1);
      Engine.LoadScene(1);
      // The mounted slot needs two frames after the load to re-seat the rider on the horse.
      Play.Frames(2);
      Assert.Equal(1, Left.zalez);
      Assert.Equal(0.7f, Left.HP, 4);
      Assert.Equal(rode, Z, 3);
      Assert.True(Vector3.Dot(facing, Play.Find("Horse").transform.forward) > 0.99f);
      Assert.Same(Play.Find("Horse").transform, Rider.transform.parent);
      Assert.Equal("Krov", Play.Find("Horse").tag);

      PlayerPrefs.SetInt("Najato1:", 1);
      Engine.LoadScene(1);
      Play.Frames(1);
      Assert.Equal(0, Left.zalez);
      Assert.Equal(0.7f, Left.HP, 4);
      // The Najato1: slot brings back the unmounted horse at its starting z of -6, keeping the 0.7
      // HP from before.
      Assert.Equal(-6, Z, 3);
      Assert.Null(Rider.transform.parent);
      Assert.Empty(Engine.Exceptions);
   }
}
