// The world around the player: the sun and its day-night cycle, the moon, birdsong, the camera's
// effects and follow, the terrain, the water and a body that dents where something fast hits it.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static partial class WorldScene
{
   static partial void BuildSky()
   {
      var player = Engine.Find("Player");
      var camera = Engine.Find("Camera");

      var sun = Make.Obj("Sun", null, 0, 10, 0, tag: "Sun");
      sun.Add<Light>();
      var moon = Make.Obj("Moon");
      moon.Add<Moon>().player = player;
      var moos = Make.Obj("Moos", moon, 0, 0, 300, active: false);
      moon.Add<Moonas>().moos = moos;
      var look = moos.Add<LookAt>();
      look.camera = camera.transform;
      look.target = moos.transform;
      var day = sun.Add<Changehoursofday>();
      day.mat = new Material("Skybox");
      day.directionalLight = sun.transform;
      day.skyboxes = Make.Textures("sky", 24);
      day.moon = moon.transform;

      var birds = Make.Obj("Birds");
      var song = birds.Add<Penieptic>();
      song.sun = sun;
      song.zvuk = new[] { Make.Obj("Birdsong0", birds, -5, 4, 5), Make.Obj("Birdsong1", birds, 5, 4, 5) };
      foreach (var b in song.zvuk) b.Add<AudioSource>();

      var map = Make.Obj("Minimap").Add<Rotate>();
      map.player = player.transform;
      map.high = 30;
      map.cam = camera.transform;

      // The camera's cave overlay darkens the view inside a "Cave" trigger unless the torch is lit.
      camera.Add<BloomOptimized>();
      Make.Box(camera, 0.2f, 0.2f, 0.2f, trigger: true);
      var persa = camera.Add<Camerapersa>();
      persa.incaves = Make.Image("Incave", Engine.Find("HUD"));
      persa.incaves.color = new Color(0, 0, 0);
      persa.incave = persa.incaves.gameObject;
      persa.incave.SetActive(false);
      persa.torch = Make.Obj("Torch", player, 0.3f, 1.2f, 0.3f, active: false);
      camera.Add<SmoothFollow>().target = player.transform;
      Make.Box(Make.Obj("Cave", null, 20, 2, -30), 8, 6, 8, trigger: true);

      var terrain = Make.Obj("Terrain");
      terrain.Add<Terrain>();
      terrain.Add<TerrainCollider>();
      terrain.Add<dlyazemli>();

      var water = Make.Obj("Lake", null, 0, 0, -30);
      water.Add<MeshFilter>().sharedMesh = Grid("Lake", 5, 0);
      var wobble = water.Add<RadiyWater>();
      wobble.min = -1;
      wobble.max = 1;

      // A crate: a grid top at y 1 over four bottom corners, and a ball to drop on it.
      var crate = Make.Obj("Crate", null, -10, 0, -30);
      var shape = Grid("Crate", 1, 1);
      shape.vertices = shape.vertices.Concat(new[] { new Vector3(-1, 0, -1), new Vector3(1, 0, -1), new Vector3(-1, 0, 1), new Vector3(1, 0, 1) }).ToArray();
      crate.Add<MeshFilter>().sharedMesh = shape;
      crate.Add<MeshCollider>().sharedMesh = shape;
      crate.Add<Smyatie>();
      var ball = Make.Obj("Ball", null, -10, 0.25f, -27);
      ball.Add<SphereCollider>().radius = 0.25f;
      ball.Add<Rigidbody>();
   }

   /// <summary>A square grid of vertices at height y, from -half to half on x and z, 0.5 apart.</summary>
   static Mesh Grid(string name, int half, float y) => new Mesh
   {
      name = name,
      vertices = (from x in Enumerable.Range(-2 * half, 4 * half + 1)
                  from z in Enumerable.Range(-2 * half, 4 * half + 1)
                  select new Vector3(x / 2f, y, z / 2f)).ToArray()
   };
}
