/*
 * Plays scenarios against the bandit, archer and knight AIs in scene 1. Each test builds the
 * world, moves the player or other objects, steps a set number of frames, and reads the AI's
 * public fields, animator flags and, through reflection, one private field. World loads the scene
 * and then sets the clock on the Sun object, because the AIs read the hour. The save test reloads
 * with Engine.LoadScene, so it calls Sun itself after each load. Volume and Hit place tagged
 * trigger boxes on a target to act as blows, water or hazards. Every test ends by asserting that
 * Engine.Exceptions is empty, so an exception raised during any frame fails it.
 */
using System.Reflection;
using CnControls;
using UnityEngine;
using Xunit;

public class EnemyTests
{
   // The AIs read the hour every frame from Changehoursofday.h on the object tagged "Sun". Without
   // the sky part of the world, a disabled stand-in holds the hour; with it, its clock is set.
   static void World(float hour = 12, params (string, object)[] prefs)
   {
      // The prefs pairs go to the scene load, which is how a test picks the language. The hour is
      // set after the load because the Sun object belongs to the new scene.
      Play.Scene(1, prefs);
      Sun(hour);
   }

   static void Sun(float hour)
   {
      var sun = GameObject.FindGameObjectWithTag("Sun");
      if (sun == null)
      {
         sun = new GameObject("Sun") { tag = "Sun" };
         sun.AddComponent<Changehoursofday>().enabled = false;
      }
      var day = sun.GetComponent<Changehoursofday>();
      // currentTime is a fraction of the day and h is the raw hour, so both must agree. For
      // example, hour 22 gives currentTime 22 / 24 ≈ 0.9167.
      day.currentTime = hour / 24;
      day.h = hour;
   }

   /// <summary>
   /// The path lookups run on every access, so after a scene reload they return the new scene's
   /// objects, not stale ones.
   /// </summary>
   static Transform Player => Play.Find("Player").transform;
   static void Put(string name, float x, float z) => Play.Find(name).transform.position = new Vector3(x, 0, z);
   /// <summary>
   /// The target is flattened to the object's own height, so only the yaw counts. A dot above 0.99
   /// allows about 8.1 degrees of error. A target straight above or below normalizes to a zero
   /// vector, which gives a dot of 0 and so false.
   /// </summary>
   static bool Faces(Transform t, Vector3 at) => Vector3.Dot(t.forward, new Vector3(at.x - t.position.x, 0, at.z - t.position.z).normalized) > 0.99f;
   /// <summary>
   /// Type.GetField returns null when no private instance field of that exact name exists on the
   /// runtime type, and GetValue then throws a NullReferenceException. A renamed field therefore
   /// fails the test with that exception rather than with an assertion.
   /// </summary>
   static object Private(object o, string field) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

   // A trigger with the given tag around the target, as a weapon, a hazard or water would be.
   static GameObject Volume(string tag, Component target, float size = 2)
   {
      Vector3 at = target.transform.position;
      // The object is named after its tag. It sits at the target's position at the moment of the
      // call and does not follow the target afterwards.
      var g = Make.Obj(tag, null, at.x, at.y, at.z, tag: tag);
      Make.Box(g, size, size, size, true);
      return g;
   }

   // One blow: the hit volume touches the target for a frame and goes.
   static void Hit(string tag, Component target)
   {
      var g = Volume(tag, target);
      // The volume must exist for a frame so the target can register the contact.
      Play.Frames(1);
      Object.Destroy(g);
      // The trailing frame lets the removal and anything that reacts to it settle before the
      // caller's assertions run.
      Play.Frames(1);
   }

   [Fact]
   public void BanditSeesTheWalkingPlayerChasesAndAttacks()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      Put("Player", -4.6f, 47);
      Play.Frames(50);
      // vragi is -1 while the bandit has no enemy and becomes 0 once it takes the player as its
      // enemy.
      Assert.Equal(-1, bandit.vragi);
      // The player is moved with the horizontal stick for 50 frames, which brings it into the
      // bandit's sight. The stick is then zeroed so the player stops.
      CnInputManager.SetAxis("Horizontal", 1);
      Play.Frames(50);
      CnInputManager.SetAxis("Horizontal", 0);
      Assert.Equal(1, Play.Get<glaza_bandita>("Bandit/cube1").gon);
      Assert.Equal(0, bandit.vragi);
      Play.Frames(300);
      // After 300 frames the chase has ended at striking range, between 1 and 1.2 units.
      Assert.InRange(bandit.dist, 1, 1.2f);
      Assert.True(bandit.animator.GetBool("Attack"));
      Assert.True(Play.Find("Bandit/Sword").activeSelf);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void CrouchingPlayerIsSeenOnlyByTheCrouchEye()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      // With prisel set to 1 the player crouches. At z 40 the standing eye cube1 is inactive and
      // nothing sees the player; at z 46 only the crouch eye cube2 reports it.
      Play.Get<gg_anim>("Player").prisel = 1;
      Put("Player", 0, 40);
      Play.Frames(20);
      Assert.False(Play.Find("Bandit/cube1").activeSelf);
      Assert.Equal(-1, bandit.vragi);
      Put("Player", 0, 46);
      Play.Frames(5);
      Assert.Equal(1, Play.Get<glaza_bandita_pised>("Bandit/cube2").gon2);
      Assert.Equal(0, bandit.vragi);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void AtNightTheNightEyeSees()
   {
      // Hour 22 counts as night here: cube1 is off and the night eye cube5 does the seeing.
      World(22);
      var bandit = Play.Get<II_BANDIT>("Bandit");
      Play.Frames(20);
      Assert.False(Play.Find("Bandit/cube1").activeSelf);
      Put("Player", 0, 44);
      Play.Frames(5);
      Assert.Equal(1, Play.Get<glaza_bandita>("Bandit/cube5").gon);
      Assert.Equal(0, bandit.vragi);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void BehindTheWallTheBanditLosesThePlayerAndSearchesTheMarker()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      Put("Player", 3, 45);
      Play.Frames(20);
      Assert.Equal(0, bandit.vragi);
      Vector3 wall = Play.Find("Wall").transform.position, from = bandit.transform.position;
      // The player is set 2 units beyond the wall, on the flat line running from the bandit
      // through the wall. For example, a bandit at z 50 and a wall at z 44 put the player at z 42,
      // at the wall's height.
      Player.position = wall + new Vector3(wall.x - from.x, 0, wall.z - from.z).normalized * 2;
      Play.Frames(10);
      Assert.True(bandit.pregrada);
      Assert.False(bandit.cube1.activeSelf);
      Assert.Equal(-1, bandit.vragi);
      var marker = Play.Find("BanditMarker(Clone)");
      // The marker spawns exactly where the player was last seen. The player is moved away
      // afterwards, so the marker stays put.
      Assert.Equal(Player.position, marker.transform.position);
      Assert.True(bandit.bejit);
      Put("Player", 0, 0);
      // A destroyed Unity object converts to false, so the loop stops as soon as the bandit has
      // reached and removed the marker. The 2000-frame cap keeps the test from hanging if that
      // never happens.
      for (int i = 0; i < 2000 && marker; i++) Play.Frames(1);
      Assert.False(marker);
      Assert.False(bandit.bejit);
      Assert.True(bandit.animator.GetBool("Oglyad"));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void BanditPatrolsAndTakesHits()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      // After 620 frames of patrol the bandit has moved on to the second route point: puti is 1,
      // the first point's object is off and the second is on.
      Play.Frames(620);
      Assert.Equal(1, bandit.puti);
      Assert.False(bandit.pat[0].activeSelf);
      Assert.True(bandit.pat[1].activeSelf);
      // A blow from a player it does not see sends it to look where the player stands.
      Hit("ud", bandit);
      // The ud blow takes 0.015 of HP, from 1 to 0.985, and gives the player 2 Exp.
      Assert.Equal(0.985f, bandit.HP, 4);
      Assert.Equal(2, Play.Get<gg_anim>("Player").Exp);
      Assert.True(bandit.bejit);
      // A second blow in a row makes it roll back.
      Hit("Supud", bandit);
      // The Supud blow takes a further 0.05, from 0.985 to 0.935. The second blow in a row also
      // resets the udari counter to 0.
      Assert.Equal(0.935f, bandit.HP, 4);
      Assert.True(bandit.animator.GetBool("Otkat"));
      Assert.Equal(0, bandit.udari);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ABanditWithASinglePointRouteRestsThere()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      // The route is cut to its first point only, which leaves a patrol with nowhere else to go.
      bandit.pat = new[] { bandit.pat[0] };
      Put("Bandit", 0, 46);
      Play.Frames(250);
      Assert.True(Vector3.Distance(bandit.pat[0].transform.position, bandit.transform.position) < 1);
      // Resting means the NavMeshAgent speed is 0, not merely a reached destination.
      Assert.Equal(0, bandit.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ShieldBlocksTakeStaminaAndDurabilityUntilItBreaks()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      // shit turns on the shield. After 200 frames near the player the bandit holds it up, with
      // zah at 1.
      bandit.shit = true;
      Put("Player", 0, 48);
      Play.Frames(200);
      Assert.Equal(1, bandit.zah);
      Assert.True(bandit.shield.activeSelf);
      Hit("ud", bandit);
      Assert.Equal(1, bandit.HP);
      // A blocked ud blow leaves HP at 1, takes 0.05 of Vinos (to 0.95) and 0.2 of kolshit (from 5
      // to 4.8), and gives the player only 1 Exp.
      Assert.Equal(0.95f, bandit.Vinos, 4);
      Assert.Equal(4.8f, bandit.kolshit, 4);
      Assert.Equal(1, Play.Get<gg_anim>("Player").Exp);
      // kolshit is dropped to 1, so the next SwordRic block breaks the shield. The broken shield,
      // shitos, then shows up detached from the bandit.
      bandit.kolshit = 1;
      Hit("SwordRic", bandit);
      Assert.False(bandit.shit);
      Assert.True(bandit.shitos.activeSelf);
      Assert.Null(bandit.shitos.transform.parent);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void BanditRunsToAnAllyListedByItsZone()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      var archer = Play.Get<II_LUCHNIK>("Archer");
      // Two frames are enough for each AI to list the other as an ally by zone. Each list holds
      // exactly one object.
      Play.Frames(2);
      Assert.Equal(new[] { archer.gameObject }, bandit.ostalniye);
      Assert.Equal(new[] { bandit.gameObject }, archer.ostalniye);
      // A neutral bandit still answers an ally's fight. Helping clears neytral, and pomoh stays
      // true while the agent heads to the archer.
      bandit.neytral = true;
      Put("Player", 12, 48);
      Play.Frames(11);
      Assert.Equal(0, archer.vragi);
      Assert.True((bool)Private(bandit, "pomoh"));
      Assert.Equal(archer.transform.position, bandit.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
      Assert.False(bandit.neytral);
      // The archer (id 2) dies still fighting: the bandit stops helping it.
      archer.HP = 0;
      Play.Frames(2);
      Assert.False((bool)Private(bandit, "pomoh"));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void HazardsAndDeath()
   {
      World();
      var bandit = Play.Get<II_BANDIT>("Bandit");
      // The 40-unit boxes are far larger than the bandit, so it stays inside them.
      var water = Volume("Water", bandit, 40);
      Play.Frames(2);
      Assert.True(bandit.vvod);
      Assert.True(bandit.animator.GetBool("Swim"));
      Object.Destroy(water);
      Volume("Death", bandit, 40);
      // Standing 51 frames in the Death volume takes HP to 0.9, checked to two decimals.
      Play.Frames(51);
      Assert.Equal(0.9f, bandit.HP, 2);
      // At 0.01 HP the next damage kills the bandit. Death records its id in mertv, untags it,
      // shows the cross, drops the sword and turns off the CharacterController.
      bandit.HP = 0.01f;
      Play.Frames(10);
      Assert.Equal(bandit.id, bandit.mertv);
      Assert.Equal("Untagged", bandit.tag);
      Assert.True(bandit.krest.activeSelf);
      Assert.Null(bandit.sword.transform.parent);
      Assert.False(bandit.GetComponent<CharacterController>().enabled);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ArcherShootsAPooledArrowThatPinsAndReturns()
   {
      World();
      var archer = Play.Get<II_LUCHNIK>("Archer");
      Put("Player", 12, 45);
      Play.Frames(60);
      Assert.Equal(0, archer.vragi);
      Assert.True(archer.shield.activeSelf);
      // The arrows start in a pool, all inactive, while reset stays true.
      Assert.All(archer.Arrovv, a => Assert.False(a.activeSelf));
      // Clearing reset lets the archer shoot. A frame later the first pooled arrow is active,
      // unparented and moving toward negative z at more than 30 units per second.
      archer.reset = false;
      Play.Frames(1);
      var arrow = archer.Arrovv[0];
      Assert.True(arrow.activeSelf);
      Assert.Null(arrow.transform.parent);
      Assert.True(arrow.GetComponent<Rigidbody>().velocity.z < -30);
      // The player steps aside, and the arrow pins into the ground.
      Put("Player", 30, 45);
      Play.Frames(30);
      // Once pinned, the arrow is parented to the Terrain at ground height, retagged Leviy and
      // made kinematic. No second arrow is taken from the pool.
      Assert.Equal(Play.Find("Terrain").transform, arrow.transform.parent);
      Assert.Equal(0, arrow.transform.position.y, 3);
      Assert.Equal("Leviy", arrow.tag);
      Assert.True(arrow.GetComponent<Rigidbody>().isKinematic);
      Assert.False(archer.Arrovv[1].activeSelf);
      // After 500 frames the arrow has gone back to the pool: inactive and tagged Arrow again.
      Play.Frames(500);
      Assert.False(arrow.activeSelf);
      Assert.Equal("Arrow", arrow.tag);
      // Back in the pool, it is the next one shot.
      Put("Player", 12, 45);
      // The reset is raised for 30 frames and then cleared, so the archer shoots once more. The
      // returned arrow is the one reused.
      archer.reset = true;
      Play.Frames(30);
      archer.reset = false;
      Play.Frames(1);
      Assert.True(arrow.activeSelf);
      Assert.Empty(Engine.Exceptions);
   }

   [Theory]
   [InlineData("Knight", 0.975f)]
   [InlineData("Horse", 0.98f)]
   public void AnArrowWoundsTheKnightOrHorseItPinsInto(string target, float hp)
   {
      World();
      var archer = Play.Get<II_LUCHNIK>("Archer");
      Put("Player", 12, 45);
      Play.Frames(60);
      // The target is set at z 53, in the shot's path, before the arrow is released, so the arrow
      // pins into it instead of the player.
      Put(target, 12, 53);
      archer.reset = false;
      Play.Frames(10);
      Assert.Equal(Play.Find(target).transform, archer.Arrovv[0].transform.parent);
      // The wound differs by target: the knight ends at 0.975 and the horse's left side at 0.98.
      Assert.Equal(hp, target == "Knight" ? Play.Get<II_RICAR>("Knight").HP : Play.Get<Horse>("Horse/Left").HP, 4);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ArcherKeepsItsDistanceAndDropsItsBowAtDeath()
   {
      World();
      var archer = Play.Get<II_LUCHNIK>("Archer");
      Put("Player", 12, 56.5f);
      Play.Frames(50);
      // With the player at z 56.5 the archer backs off: it walks (ide), its agent aims at the
      // cube5 marker, and it ends beyond z 60.
      Assert.True(archer.ide);
      Assert.Equal(archer.cube5.transform.position, archer.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
      Assert.True(archer.transform.position.z > 60);
      archer.HP = 0;
      Play.Frames(1);
      // Death at 0 HP takes effect within one frame: mertv takes the id and the bow is dropped,
      // active and unparented.
      Assert.Equal(archer.id, archer.mertv);
      Assert.True(archer.bow.activeSelf);
      Assert.Null(archer.bow.transform.parent);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void UdHitTurnsTheArcherOnThePlayer()
   {
      World();
      var archer = Play.Get<II_LUCHNIK>("Archer");
      Play.Frames(5);
      Hit("ud", archer);
      Assert.Equal(0, archer.vragi);
      Assert.Equal(0.985f, archer.HP, 4);
      // The same ud blow that gives 2 Exp on the bandit gives 6 on the archer.
      Assert.Equal(6, Play.Get<gg_anim>("Player").Exp);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ABlowFromAKnightTheArcherHasNotSeenWoundsIt()
   {
      World();
      var archer = Play.Get<II_LUCHNIK>("Archer");
      var bandit = Play.Get<II_BANDIT>("Bandit");
      Put("Player", 12, 70);
      // The player at z 70 is out of the picture, so neither AI knows the knight whose SwordRic
      // blows follow.
      Play.Frames(5);
      Hit("SwordRic", archer);
      Hit("SwordRic", bandit);
      Assert.Null(archer.knight);
      Assert.False(archer.zan2);
      // Each SwordRic blow takes 0.15, from 1 to 0.85. The archer neither stores a knight nor sets
      // zan2.
      Assert.Equal(0.85f, archer.HP, 4);
      // Wounded but not fixed on a knight it does not know, the bandit still goes for the player.
      Assert.Equal(0.85f, bandit.HP, 4);
      Put("Player", 0, 45);
      Play.Frames(20);
      Assert.Equal(0, bandit.vragi);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void ArcherHelpingAnAllyDoesNotShootAKnightBehindAWall()
   {
      World();
      var archer = Play.Get<II_LUCHNIK>("Archer");
      var knight = Play.Find("Knight").transform;
      // At z 38.5 the bandit engages the player, and the archer, as its ally, sets pomoh to help.
      Put("Player", 0, 38.5f);
      Play.Frames(20);
      Assert.Equal(0, Play.Get<II_BANDIT>("Bandit").vragi);
      Assert.True((bool)Private(archer, "pomoh"));
      // The knight is placed 10 units straight ahead of the archer, facing +z. Within 15 frames
      // the archer takes it as its enemy, with vragi at 1.
      knight.position = archer.transform.position + archer.transform.forward * 10;
      knight.rotation = Quaternion.identity;
      Play.Frames(15);
      Assert.Equal(1, archer.vragi);
      // Halfway between the archer and the knight, the wall cuts the line of fire. pregradas
      // reports the block, and clearing reset then releases no arrow.
      Play.Find("Wall").transform.position = (archer.transform.position + knight.position) / 2;
      Play.Frames(5);
      Assert.True(archer.pregradas);
      archer.reset = false;
      Play.Frames(2);
      Assert.All(archer.Arrovv, a => Assert.False(a.activeSelf));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void KnightIsPeacefulUntilHitThenAttacks()
   {
      World();
      var knight = Play.Get<II_RICAR>("Knight");
      Put("Player", -20, 67.5f);
      Play.Frames(20);
      Assert.Equal(1, Play.Get<glaza_ricarya>("Knight/cube1").gon);
      Assert.Equal(-1, knight.vragi);
      Hit("ud", knight);
      Assert.True(knight.attak);
      Assert.Equal(0, knight.vragi);
      Assert.Equal(0.99f, knight.HP, 4);
      Play.Frames(200);
      Assert.True(knight.dist <= 1.2f);
      Assert.True(knight.animator.GetBool("Attack"));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void KnightRepliesInTheChosenLanguage()
   {
      foreach (int lan in new[] { 1, 2 })
      {
         // Each pass reloads the world with Lan: set to 1 or 2.
         World(12, ("Lan:", lan));
         var knight = Play.Get<II_RICAR>("Knight");
         Put("Player", -20, 68.5f);
         Play.Frames(5);
         Assert.True(Play.Get<gg_anim>("Player").Soobschenie.activeSelf);
         // Podbor pressed next to the knight, while the player's prompt shows, opens the knight's
         // reply.
         Play.Press("Podbor");
         Assert.True(knight.Otvet.activeSelf);
         // Language 1 shows otvetss after two spaces; any other shows otvee after one.
         Assert.Equal(lan == 1 ? "  " + knight.otvetss : " " + knight.otvee, knight.otvets.text);
         // At z 60 the player is far enough away that the reply closes within two frames.
         Put("Player", -20, 60);
         Play.Frames(2);
         Assert.False(knight.Otvet.activeSelf);
      }
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void KnightAndBanditFightWhenTheySeeEachOtherByDayAndNight()
   {
      foreach (float hour in new[] { 12f, 22f })
      {
         World(hour);
         var knight = Play.Get<II_RICAR>("Knight");
         var bandit = Play.Get<II_BANDIT>("Bandit");
         Play.Frames(20);
         // The knight is set 5 units behind the bandit on z and turned to +z, so it faces the
         // bandit. Each then records the other as its enemy, with vragi 1, by day and by night.
         knight.transform.position = bandit.transform.position - new Vector3(0, 0, 5);
         knight.transform.rotation = Quaternion.identity;
         Play.Frames(12);
         Assert.Equal(bandit.gameObject, knight.bandit);
         Assert.Equal(1, knight.vragi);
         Assert.Equal(knight.gameObject, bandit.knight);
         Assert.Equal(1, bandit.vragi);
         Assert.Empty(Engine.Exceptions);
      }
   }

   [Fact]
   public void EachBladeSwungIntoTheOtherWoundsIt()
   {
      World();
      var knight = Play.Get<II_RICAR>("Knight");
      var bandit = Play.Get<II_BANDIT>("Bandit");
      Play.Frames(20);
      Put("Bandit", -20, 65);
      Play.Frames(12);
      // A swing: the blade meets the other for a frame.
      Play.Find("Bandit/Blade").transform.position = knight.transform.position + Vector3.up;
      Play.Frames(1);
      Assert.Equal(0.9f, knight.HP, 4);
      Play.Find("Knight/Blade").transform.position = bandit.transform.position + Vector3.up;
      Play.Frames(1);
      Assert.Equal(0.85f, bandit.HP, 4);
      Assert.Empty(Engine.Exceptions);
   }

   // The knight set down facing the archer, until it takes the archer as its enemy.
   static II_RICAR KnightAfterTheArcher()
   {
      World();
      var knight = Play.Get<II_RICAR>("Knight");
      // At (12, 0, 52) facing +z the knight has the archer in sight. Within 30 frames it takes the
      // archer as its enemy, with vragi 1.
      knight.transform.position = new Vector3(12, 0, 52);
      knight.transform.rotation = Quaternion.identity;
      Play.Frames(30);
      Assert.Equal(1, knight.vragi);
      return knight;
   }

   [Fact]
   public void KnightSearchesForALostLiveArcher()
   {
      var knight = KnightAfterTheArcher();
      // The archer is carried out of sight to (30, 60). Within three frames the knight is hunting
      // a marker at that spot.
      Put("Archer", 30, 60);
      Play.Frames(3);
      Assert.True(knight.bejit);
      var marker = Play.Find("KnightMarker(Clone)");
      Assert.True(Vector3.Distance(new Vector3(30, 0, 60), marker.transform.position) < 0.1f);
      Assert.Equal(marker.transform.position, knight.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void KnightSearchesForAnArcherLostBehindTheWall()
   {
      var knight = KnightAfterTheArcher();
      // A prefab holds no scene object: the template's owner is unset until a knight sets it.
      knight.poter.GetComponent<PresledovRic>().vrag = null;
      Vector3 at = Play.Find("Archer").transform.position;
      // The wall between them hides the archer. The marker then lands within 0.5 units of where
      // the archer stands.
      Play.Find("Wall").transform.position = (knight.transform.position + at) / 2;
      Play.Frames(10);
      var marker = Play.Find("KnightMarker(Clone)");
      Assert.True(Vector3.Distance(at, marker.transform.position) < 0.5f);
      Assert.Equal(marker.transform.position, knight.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void KnightTurnsAtItsPostKeepsToItsLeashAndDrowns()
   {
      World();
      var knight = Play.Get<II_RICAR>("Knight");
      Play.Frames(2);
      // Two frames after the load the knight is already at its post (vto).
      Assert.True(knight.vto);
      // The idle state is forced so the knight begins turning toward its first povorot point.
      // Within 100 frames it faces that point.
      knight.animator.Play("Idle", 0);
      Play.Frames(100);
      Assert.True(Faces(knight.transform, knight.povorot[0].transform.position));
      // At z 171 the knight is beyond its leash, and its agent heads back to the first patrol
      // point.
      knight.transform.position = new Vector3(-20, 0, 171);
      Play.Frames(1);
      Assert.Equal(knight.pat[0].transform.position, knight.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
      Hit("ud", knight);
      // A ud blow while the knight is returning leaves HP at 1.
      Assert.Equal(1, knight.HP);
      Volume("Water", knight, 6);
      Play.Frames(2);
      // Drowning is recorded in the separate mertv1 and id1 fields, and the knight's UI is hidden.
      Assert.Equal(knight.id1, knight.mertv1);
      Assert.False(knight.UI.activeSelf);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void EnemySavesLoadBackHpPositionAndDeath()
   {
      World();
      Play.Frames(5);
      // The HP changes and turns are taken up in the next frame. The bandit's place and facing are
      // read only after that frame, so the expected values match what is saved.
      Play.Get<II_BANDIT>("Bandit").HP = 0.6f;
      Play.Get<II_RICAR>("Knight").HP = 0.3f;
      Play.Get<II_LUCHNIK>("Archer").HP = 0;
      Play.Find("Bandit").transform.rotation = Quaternion.Euler(0, 200, 0);
      Play.Find("Knight").transform.rotation = Quaternion.Euler(0, 120, 0);
      Play.Frames(1);
      Vector3 at = Play.Find("Bandit").transform.position;
      Vector3 facing = Play.Find("Bandit").transform.forward, knightFacing = Play.Find("Knight").transform.forward;
      // Saves stores the state with the bandit at 0.6. The bandit is then set to 0.4 and Savesd
      // stores that. Loading slot Najato: must bring back 0.6, and Najato1: must bring back 0.4.
      Play.Press("Saves");
      Play.Get<II_BANDIT>("Bandit").HP = 0.4f;
      Play.Press("Savesd");
      foreach (var (slot, hp) in new[] { ("Najato:", 0.6f), ("Najato1:", 0.4f) })
      {
         // Setting the slot's pref to 1 before the load is what makes the next load restore that
         // slot.
         PlayerPrefs.SetInt(slot, 1);
         Engine.LoadScene(1);
         // A reload replaces the Sun object, so the clock has to be set again before any frame
         // runs.
         Sun(12);
         Play.Frames(1);
         var bandit = Play.Get<II_BANDIT>("Bandit");
         Assert.Equal(hp, bandit.HP);
         Assert.True(Vector3.Distance(at, bandit.transform.position) < 0.1f);
         Assert.True(Vector3.Dot(facing, bandit.transform.forward) > 0.99f);
         Assert.True(Vector3.Dot(knightFacing, Play.Find("Knight").transform.forward) > 0.99f);
         Assert.Equal(0.3f, Play.Get<II_RICAR>("Knight").HP);
         // The archer saved at 0 HP loads inactive.
         Assert.False(Play.Find("Archer").activeSelf);
      }
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void LockOnTakesTheNearestEnemyAndSmenaTheNext()
   {
      World();
      Put("Player", 6, 54);
      Play.Frames(5);
      // Mohud, held with the player at (6, 54), locks onto the nearest enemy, the bandit. Smena
      // then switches the lock to the archer.
      Play.Press("Mohud", 40);
      Assert.True(Faces(Player, Play.Find("Bandit").transform.position));
      Play.Press("Smena", 40);
      Assert.True(Faces(Player, Play.Find("Archer").transform.position));
      // Each Perekl press flips viibr, so two presses return it to false.
      Play.Press("Perekl");
      Assert.True(Play.Get<gg_anim>("Player").viibr);
      Play.Press("Perekl");
      Assert.False(Play.Get<gg_anim>("Player").viibr);
      Assert.Empty(Engine.Exceptions);
   }
}
