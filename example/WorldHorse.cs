// The world's horse, east of the player: one body (controller, box, animator, Smertlosh, ragdoll
// parts, the Stoyat trigger at its chest) ridden through two Horse side triggers, its HP bar and name
// tag, the riding panel and prompts; a sword, a Death volume, a steep grass slope east of it and a
// stone ahead (+z). The player gets the mark the horse's triggers look for.
using UnityEngine;

public static partial class WorldScene
{
   static partial void BuildHorse()
   {
      var rider = Engine.Find("Player");
      rider.Add<player>().players = true;

      var horse = Make.Obj("Horse", null, 20, 0, -6, layer: 9);
      horse.Add<CharacterController>().center = new Vector3(0, 1, 0);
      Make.Box(horse, 1, 1.2f, 2.6f).center = new Vector3(0, 1.2f, 0);
      horse.Add<Animator>();
      // A ragdoll part: kept still by Ragdollian while the horse stands.
      Transform Part<T>(string name, float y, float z) where T : Collider, new()
      {
         var g = Make.Obj(name, horse, 0, y, z);
         g.Add<T>();
         g.Add<Rigidbody>();
         var r = g.Add<Ragdollian>();
         r.vr = horse;
         r.horse = true;
         r.sphere = typeof(T) == typeof(SphereCollider);
         r.cube = typeof(T) == typeof(BoxCollider);
         r.caps = typeof(T) == typeof(CapsuleCollider);
         return g.transform;
      }
      var hips = Part<SphereCollider>("Hips", 1.2f, -0.6f);
      var spina = Part<BoxCollider>("Spina", 1.3f, 0.3f);
      Part<CapsuleCollider>("Sheya", 1.8f, 1.1f);
      var stoyat = Make.Obj("Stoyat", horse, 0, 1, 1.6f);
      Make.Box(stoyat, 1, 1, 1, true);
      stoyat.Add<Stoyat>().ssd = new System.Collections.Generic.List<GameObject>();
      var ui = Make.Obj("UI", horse, 0, 2.5f, 0);
      var nick = Make.Text("UINICK", ui).gameObject;
      var hpBar = Make.Obj("UIhp", ui, active: false);
      var uiHP = Make.Image("UIHP", hpBar);

      var hud = Make.Obj("HorseHUD");
      var panzd = Make.Obj("panzd", hud, active: false);
      var zdor = Make.Image("Zdor", panzd);
      var soobh = Make.Obj("Soobh", hud, active: false);
      var shk = Make.Image("shk", soobh);
      var soobhen = Make.Obj("Soobhen", hud, active: false);
      var icon = Make.Obj("icon", hud, active: false);
      var dihan = Make.Obj("Dihan", horse);
      var jopa = Make.Obj("jopa", horse, 0, 1.85f, -0.1f).transform;
      var point = Make.Obj("point", horse, 0, 1.4f, -0.1f);
      var point1 = Make.Obj("point1", horse, 0, 1.4f, -0.3f);
      // Horse skips its riding part while the rider stands over cb: it is at the head, off the seat.
      var cb = Make.Obj("cb", horse, 0, 1.6f, 1.4f);
      // Two side triggers, each the other's dr, share the horse and all it shows; both save it
      // under nomer 0.
      var sides = new[] { Make.Obj("Left", horse, -1.1f, 1, 0), Make.Obj("Right", horse, 1.1f, 1, 0) };
      for (int i = 0; i < 2; i++)
      {
         Make.Box(sides[i], 1, 2, 2, true);
         var h = sides[i].Add<Horse>();
         h.horse = horse; h.dr = sides[1 - i]; h.bok = i == 1; h.player = rider;
         h.panzd = panzd; h.Zdor = zdor; h.UI = ui; h.UIHP = uiHP; h.UINICK = nick; h.UIhp = hpBar;
         h.Soobh = soobh; h.shk = shk; h.Soobhen = soobhen; h.icon = icon; h.Dihan = dihan;
         h.Hips = hips; h.spina = spina; h.jopa = jopa; h.point = point; h.point1 = point1; h.cb = cb; h.hna = stoyat;
         // The rider sits viso above the horse's feet, at point's local x and z.
         h.viso = 0.5f; h.pointchis2 = -0.1f;
      }
      horse.Add<Smertlosh>().obh = sides;

      var sword = Make.Obj("Sword", null, 20, 1, -12, tag: "Sword");
      Make.Box(sword, 0.1f, 0.1f, 1, true);
      sword.Add<UronMecha>().Uron = 0.1f;
      Make.Box(Make.Obj("Death", null, 34, 1, 10, tag: "Death"), 4, 2, 4, true);
      Make.Box(Make.Obj("Kamen", null, 20, 0.75f, 2, layer: 10), 3, 1.5f, 1);
      // Grass at 50 degrees, rising east from the ground line at x = 25.
      var slope = Make.Obj("Sklon", null, tag: "Grass");
      slope.transform.rotation = Quaternion.Euler(0, 0, 50);
      slope.transform.position = new Vector3(25, 0, -6) - slope.transform.rotation * new Vector3(-2, 0.5f, 0);
      Make.Box(slope, 8, 1, 6);
   }
}
