/*
 * Loads the world scene and checks the day-night cycle, birds, moon, camera and minimap following,
 * graphics levels, the cave overlay, water and mesh denting. Day is the Changehoursofday component
 * on Sun, whose currentTime is the fraction of a day. Tests set currentTime and run a frame, then
 * read h, m, the sun and moon rotations and the skybox material, whose _Blend float Blend returns.
 * Near compares vectors by distance, so rounding in rotations and follow motion does not fail the
 * checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The world around the player: day-night cycle, birds and moon, graphics settings, water and dents.
public class WorldTests
{
   static Changehoursofday Day => Play.Get<Changehoursofday>("Sun");
   static float Blend => Day.mat.GetFloat("_Blend");
   static void Near(Vector3 expected, Vector3 actual, float within = 0.05f) =>
      Assert.True(Vector3.Distance(expected, actual) < within, $"{actual} is not near {expected}");

   [Fact]
   public void DayNightCycleRunsSkyLightSunAndMoon()
   {
      Play.Scene(1);
      Play.Frames(1);
      // The scene starts at night, so the sun gives no light.
      Assert.Equal(0, Play.Get<Light>("Sun").intensity);
      // The first night blends toward the night set, as after 22-24.
      Assert.Equal("sky11", Day.mat.GetTexture("_DownTex2").name);
      Day.currentTime = 0.2f;
      Play.Frames(1);
      // A currentTime of 0.2 gives h = 0.2 × 24 = 4.8 and m = 0.8 × 60 = 48. The sun's pitch is
      // 0.2 × 360 − 90 = −18 and the moon's is 72.
      Assert.Equal(4.8f, Day.h, 3);
      Assert.Equal(48, Day.m, 2);
      Assert.Equal(1, Play.Get<Light>("Sun").intensity);
      Assert.Equal(0.5f, Blend);
      Assert.Equal("sky0", Day.mat.GetTexture("_FrontTex").name);
      Assert.Equal("sky17", Day.mat.GetTexture("_DownTex2").name);
      Assert.Same(Day.mat, RenderSettings.skybox);
      Near(Quaternion.Euler(Day.currentTime * 360 - 90, 170, 0) * Vector3.forward, Play.Find("Sun").transform.forward, 0.001f);
      Near(Quaternion.Euler(Day.currentTime * 360, 180, 0) * Vector3.forward, Play.Find("Moon").transform.forward, 0.001f);
      // 0.7 h of 120 s each: the band's second half blend reaches the sky at 5:30.
      Play.Frames(4210);
      Assert.Equal(5, (int)Day.h);
      Assert.True(Day.m >= 30);
      Assert.Equal(0.6f, Blend);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void NightBandsSendTheirOwnBlend()
   {
      Play.Scene(1);
      Play.Frames(1);
      // 21.5 h and 22.5 h fall into bands with blends 0.5 and 0.8. After the last band the
      // textures are sky18 and sky6 and the sun is dark.
      foreach (var (hour, blend) in new[] { (21.5f, 0.5f), (22.5f, 0.8f) })
      {
         Day.currentTime = hour / 24;
         Play.Frames(1);
         Assert.Equal(blend, Blend);
      }
      Assert.Equal("sky18", Day.mat.GetTexture("_FrontTex").name);
      Assert.Equal("sky6", Day.mat.GetTexture("_FrontTex2").name);
      Assert.Equal(0, Play.Get<Light>("Sun").intensity);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void TimeSavedInBothSlotsAndLoadedBySlotFlag()
   {
      Play.Scene(1);
      Play.Frames(1);
      Day.currentTime = 0.75f;
      Play.Frames(1);
      Play.Press("Saves");
      // A currentTime of 0.75 is saved by Saves as Hour: 18, and 0.3 by Savesd as Hour1: 7.2.
      Assert.Equal(18, PlayerPrefs.GetFloat("Hour:"), 3);
      float slot1 = PlayerPrefs.GetFloat("Currenttime:");
      Day.currentTime = 0.3f;
      Play.Frames(1);
      Play.Press("Savesd");
      Assert.Equal(7.2f, PlayerPrefs.GetFloat("Hour1:"), 3);
      float slot2 = PlayerPrefs.GetFloat("Currenttime1:");

      PlayerPrefs.SetInt("Najato:", 1);
      Engine.LoadScene(1);
      Play.Frames(1);
      Assert.Equal(slot1, Day.currentTime, 3);
      Assert.Equal(18, Day.h, 2);
      // With both flags set, the second slot wins.
      PlayerPrefs.SetInt("Najato:", 1);
      PlayerPrefs.SetInt("Najato1:", 1);
      Engine.LoadScene(1);
      Play.Frames(1);
      Assert.Equal(slot2, Day.currentTime, 3);
      // The second slot's time of 7.2 h gives a blend of 0.55.
      Assert.Equal(0.55f, Blend);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void BirdsByHourMoonAndCameraFollowThePlayer()
   {
      Play.Scene(1);
      Play.Frames(1);
      // At night Birdsong0 is off and Moos is on. At a currentTime of 0.5 both birdsongs are on
      // within 11 frames.
      Assert.False(Play.Find("Birdsong0").activeSelf);
      Assert.True(Play.Find("Moos").activeSelf);
      Day.currentTime = 0.5f;
      Play.Frames(11);
      Assert.True(Play.Find("Birdsong0").activeSelf && Play.Find("Birdsong1").activeSelf);

      Play.Find("Player").transform.position = new Vector3(3, 0, 4);
      Play.Frames(100);
      Transform cam = Play.Find("Camera").transform, moos = Play.Find("Moos").transform;
      // After 100 frames the camera settles 3 up and 3 behind the player at (3,3,1) and looks at
      // the player. The moon sits at the player, the minimap is 30 above with the camera's yaw,
      // and Moos faces the camera.
      Near(new Vector3(3, 3, 1), cam.position);
      Near((new Vector3(3, 0, 4) - cam.position).normalized, cam.forward);
      Near(new Vector3(3, 0, 4), Play.Find("Moon").transform.position);
      Near(new Vector3(3, 30, 4), Play.Find("Minimap").transform.position);
      Assert.Equal(cam.eulerAngles.y, Play.Find("Minimap").transform.eulerAngles.y, 2);
      Near((cam.position - moos.position).normalized, moos.forward, 0.001f);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void GraphicsLevelAndCaveOverlay()
   {
      Play.Scene(1, ("Grafika:", 5), ("Dist:", 0.8f));
      Play.Frames(1);
      // Level 5 with Dist: 0.8 gives a far clip of 80, bloom on and finer terrain. Level 1 with
      // 0.5 in the next test gives 50, no bloom and coarser terrain.
      Assert.Equal(80, Play.Get<Camera>("Camera").farClipPlane, 3);
      Assert.True(Play.Get<BloomOptimized>("Camera").enabled);
      var terrain = Play.Get<Terrain>("Terrain");
      Assert.Equal((50f, 100f, 20f), (terrain.detailObjectDistance, terrain.basemapDistance, terrain.heightmapPixelError));

      Play.Find("Player").transform.position = new Vector3(20, 0, -27);
      Play.Frames(60);
      // At (20,0,-27) the overlay shows at alpha 0.3 with ambient red 0.1. An active Torch clears
      // the alpha, and leaving restores ambient red 0.37.
      Assert.True(Play.Find("Incave").activeSelf);
      Assert.Equal(0.3f, Play.Get<Image>("Incave").color.a);
      Assert.Equal(0.1f, RenderSettings.ambientSkyColor.r);
      Play.Find("Torch").SetActive(true);
      Play.Frames(1);
      Assert.Equal(0, Play.Get<Image>("Incave").color.a);
      Play.Find("Player").transform.position = Vector3.zero;
      Play.Frames(60);
      Assert.False(Play.Find("Incave").activeSelf);
      Assert.Equal(0.37f, RenderSettings.ambientSkyColor.r);
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void LowerGraphicsLevelKeepsBloomOffAndTerrainCoarse()
   {
      Play.Scene(1, ("Grafika:", 1), ("Dist:", 0.5f));
      Play.Frames(1);
      Assert.Equal(50, Play.Get<Camera>("Camera").farClipPlane, 3);
      Assert.False(Play.Get<BloomOptimized>("Camera").enabled);
      var terrain = Play.Get<Terrain>("Terrain");
      Assert.Equal((0f, 65f, 100f), (terrain.detailObjectDistance, terrain.basemapDistance, terrain.heightmapPixelError));
      Assert.Empty(Engine.Exceptions);
   }

   [Fact]
   public void WaterWobblesAndRestoresAndOnlyAFastHitDents()
   {
      Play.Scene(1);
      Mesh water = Play.Get<MeshFilter>("Lake").sharedMesh;
      var flat = water.vertices;
      Play.Frames(2);
      // The lake's mesh vertices change each frame, and setting iswork to true puts the flat ones
      // back.
      Assert.NotEqual(flat, water.vertices);
      Play.Get<RadiyWater>("Lake").iswork = true;
      Play.Frames(1);
      Assert.Equal(flat, water.vertices);

      // Dropped 1 unit onto the crate the ball is too slow; dropped 19 units it dents the top.
      Transform ball = Play.Find("Ball").transform;
      var crate = Play.Get<MeshFilter>("Crate");
      var shape = crate.sharedMesh.vertices;
      ball.position = new Vector3(-10, 2.25f, -30);
      Play.Frames(40);
      // Reading crate.mesh gives the crate its own mesh copy, which is compared with the shared
      // vertices read earlier.
      Assert.Equal(shape, crate.mesh.vertices);
      ball.position = new Vector3(-10, 20, -30);
      Play.Frames(110);
      var dented = crate.mesh.vertices;
      Assert.True(dented[12].y < 0.7f, $"centre at {dented[12]}");
      // Only vertex 12 sinks, every other vertex is unchanged, and the collider uses the dented
      // mesh.
      Assert.Equal(shape.Where((v, i) => i != 12), dented.Where((v, i) => i != 12));
      Assert.Same(crate.mesh, Play.Get<MeshCollider>("Crate").sharedMesh);
      Assert.Empty(Engine.Exceptions);
   }
}
