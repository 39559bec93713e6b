// The world's enemies, north of the player: a patrolling bandit, an archer with its arrow pool and a
// knight at its guard post, each with its eyes, ally zone, weapons, overhead bars and chase marker;
// their savers; a wall that blocks the sight rays; and the lock-on on the player.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class WorldScene
{
   static partial void BuildEnemies()
   {
      var player = Engine.Find("Player");
      var lockOn = player.Add<TargetSystem>();
      lockOn.player = player.transform;
      lockOn.Players = player;
      lockOn.enemyLayer = 9;

      // Layer 8 is on the sight rays' mask; the eyes and the rest stay on layer 0, off it.
      var wall = Make.Obj("Wall", null, 5, 0, 42, layer: 8);
      Make.Box(wall, 2, 4, 2).center = new Vector3(0, 2, 0);
      // The chase markers are prefabs: templates under an inactive holder, live only as copies.
      var prefabs = Make.Obj("Prefabs", active: false);

      var bandit = Enemy("Bandit", "Bandit", 0, 50);
      bandit.Add<Bandos>();
      var b = bandit.Add<II_BANDIT>();
      b.id = 1;
      b.player = player;
      b.audio = Make.Clips("bandit", 6);
      b.source = bandit.GetComponent<AudioSource>();
      b.cube1 = Eye<glaza_bandita>(bandit, "cube1", 12);
      b.cube2 = Eye<glaza_bandita_pised>(bandit, "cube2", 6, false);
      b.cube3 = Eye<glazaBandita_dlyadr>(bandit, "cube3", 12);
      b.cube5 = Eye<glaza_bandita>(bandit, "cube5", 8, false);
      b.cube6 = Eye<glazaBandita_dlyadr>(bandit, "cube6", 8, false);
      b.patr = true;
      b.pat = new[] { Waypoint("BanditPath0", 0, 44, true), Waypoint("BanditPath1", 0, 50, false) };
      b.ostalniye = new List<GameObject>();
      Allies(bandit, 2);
      b.poter = Marker(prefabs, "BanditMarker");
      b.poter.Add<Presledov>().vrag = bandit;
      // The sword starts sheathed (bilu); the shield is used only when shit is set.
      b.sword = Weapon(bandit, "Sword");
      b.bilu = true;
      Blade(bandit, "ToporBandita");
      b.shield = Weapon(bandit, "Shield");
      b.shield2 = Make.Obj("Shield2", bandit, active: false);
      b.shitos = Make.Obj("Shitos", bandit, active: false);
      b.kolshit = 5;
      b.UI = Bars(bandit, out b.UIHP, out b.UINICK, out b.UIhp, out b.UIVINOS);
      b.icon = Make.Obj("Icon", bandit);
      b.krest = Make.Obj("Krest", bandit, active: false);
      b.zvtop = Make.Obj("Zvtop", bandit);
      b.topcb = Make.Obj("Top", bandit, tag: "Bandit");

      var archer = Enemy("Archer", "Bandit", 12, 60);
      archer.Add<Bandos>().Luchnik = true;
      var a = archer.Add<II_LUCHNIK>();
      a.id = 2;
      a.player = player;
      a.players = player.transform;
      a.audio = Make.Clips("archer", 2);
      a.source = archer.GetComponent<AudioSource>();
      Make.Obj("Chest", archer, 0, 1.3f, 0);
      a.cube1 = Eye<glaza_bandita>(archer, "cube1", 20);
      a.cube2 = Eye<glaza_bandita_pised>(archer, "cube2", 6, false);
      a.cube3 = Eye<glazaBandita_dlyadr>(archer, "cube3", 20);
      a.cube6 = Eye<glaza_bandita>(archer, "cube6", 8, false);
      a.cube7 = Eye<glazaBandita_dlyadr>(archer, "cube7", 8, false);
      // The retreat point, 10 units out on a pivot at the post that the archer turns now and then.
      a.cube5 = Make.Obj("cube5", Make.Obj("ArcherRetreat", null, 12, 0, 60), 0, 0, 10);
      a.pat = new[] { Waypoint("ArcherPost", 12, 60, true) };
      a.ostalniye = new List<GameObject>();
      Allies(archer, 2);
      a.poter = Marker(prefabs, "ArcherMarker");
      a.poter.Add<Presledov>().vrag = archer;
      // shield is the bow in hand, stowed at first (bilub); bow is the one dropped at death.
      a.shield = Make.Obj("Bow", archer, active: false);
      a.bilub = true;
      a.bow = Make.Obj("BowDrop", archer, active: false);
      a.Arrov = Make.Obj("Nock", archer, 0, 1.4f, 0.7f);
      a.Arrovv = new GameObject[3];
      for (int i = 0; i < a.Arrovv.Length; i++) a.Arrovv[i] = PoolArrow("Arrow" + i);
      a.UI = Bars(archer, out a.UIHP, out a.UINICK, out a.UIhp, out a.UIVINOS);
      a.icon = Make.Obj("Icon", archer);
      a.krest = Make.Obj("Krest", archer, active: false);

      var knight = Enemy("Knight", "Knight", -20, 70);
      var k = knight.Add<II_RICAR>();
      k.id1 = 3;
      k.player = player;
      k.audio = Make.Clips("knight", 5);
      k.source = knight.GetComponent<AudioSource>();
      k.cube1 = Eye<glaza_ricarya>(knight, "cube1", 12);
      k.cube2 = Eye<glaza_ricaryaprised>(knight, "cube2", 6, false);
      k.cube3 = Eye<glazaRicarya_dlyadr>(knight, "cube3", 12);
      k.cube5 = Eye<glaza_ricarya>(knight, "cube5", 8, false);
      k.cube6 = Eye<glazaRicarya_dlyadr>(knight, "cube6", 8, false);
      // A single waypoint is a guard post; standing there, the knight turns toward the povorot point.
      var post = Waypoint("KnightPost", -20, 70, true);
      k.patr = true;
      k.pat = new[] { post };
      k.povorot = new[] { Make.Obj("Look", post, -5, 0, 0) };
      k.ostalniye = new List<GameObject>();
      Allies(knight, 1);
      k.poter = Marker(prefabs, "KnightMarker");
      k.poter.Add<PresledovRic>().vrag = knight;
      k.sword = Weapon(knight, "Sword");
      k.bilu = true;
      Blade(knight, "SwordRic");
      k.ischezm = Make.Obj("Sheath", knight);
      k.golov = Make.Obj("Head", knight, 0, 1.7f, 0);
      Make.Box(k.golov, 0.3f, 0.3f, 0.3f, true);
      k.golov.Add<TOnetRic>();
      k.UI = Bars(knight, out k.UIHP, out k.UINICK, out k.UIhp, out _);
      k.Otvet = Make.Obj("Otvet", k.UI, active: false);
      k.otvets = Make.Text("Reply", k.Otvet);
      k.otvetss = "Проходи, путник. Дальше на севере разбойники.";
      k.otvee = "Move along, traveller. There are bandits up north.";
      k.space = 2;
      k.spacee = 1;
      k.icon = Make.Obj("Icon", knight);
      k.krest = Make.Obj("Krest", knight, active: false);
      k.zvtop = Make.Obj("Zvtop", knight);
      k.topcb = Make.Obj("Top", knight, tag: "Knight");

      // Turned to face south once built, so the eyes and the rest turn with them.
      foreach (var e in new[] { bandit, archer, knight }) e.transform.rotation = Quaternion.Euler(0, 180, 0);
      Make.Obj("BanditSave").Add<Bandit>().ob = bandit;
      Make.Obj("ArcherSave").Add<Luchnik>().ob = archer;
      Make.Obj("KnightSave").Add<Ricar>().ob = knight;
   }

   // A root on the enemy layer 9 with its controller, agent, animator and sound.
   static GameObject Enemy(string name, string tag, float x, float z)
   {
      var g = Make.Obj(name, null, x, 0, z, tag: tag, layer: 9);
      Make.Person(g);
      g.Add<NavMeshAgent>();
      g.Add<Animator>();
      g.Add<AudioSource>();
      return g;
   }

   // An eye: a trigger box 8 wide and 2 high reaching depth units ahead.
   static GameObject Eye<T>(GameObject owner, string name, float depth, bool active = true) where T : Component, new()
   {
      var eye = Make.Obj(name, owner, active: active);
      Make.Box(eye, 8, 2, depth, true).center = new Vector3(0, 1, depth / 2);
      eye.Add<T>();
      return eye;
   }

   static GameObject Waypoint(string name, float x, float z, bool active)
   {
      var w = Make.Obj(name, null, x, 0, z, tag: "Путь1", active: active);
      Make.Box(w, 0.5f, 2, 0.5f, true).center = new Vector3(0, 1, 0);
      return w;
   }

   // The ally zone: ZonaUznav lists the knights (1) or bandits (2) inside it on its owner.
   static void Allies(GameObject owner, int nomervraga)
   {
      var zone = Make.Obj("Allies", owner);
      Make.Box(zone, 30, 4, 30, true);
      var z = zone.Add<ZonaUznav>();
      z.nomervraga = nomervraga;
      z.vrag = owner;
   }

   static GameObject Marker(GameObject prefabs, string name)
   {
      var m = Make.Obj(name, prefabs);
      Make.Box(m, 1, 2, 1, true).center = new Vector3(0, 1, 0);
      return m;
   }

   // A weapon in hand, put away at first: its collider and physics wake only when it is dropped.
   static GameObject Weapon(GameObject owner, string name)
   {
      var w = Make.Obj(name, owner, 0.3f, 1, 0.3f, active: false);
      Make.Box(w, 0.1f, 0.1f, 1).enabled = false;
      w.Add<Rigidbody>().isKinematic = true;
      return w;
   }

   // The blade's edge: a trigger tagged as its victims' handlers expect, held beside the owner's body
   // so it never touches the owner. A swing is the animation's part; the example moves the blade.
   static void Blade(GameObject owner, string tag) =>
      Make.Box(Make.Obj("Blade", owner, 0.5f, 1, 0.45f, tag: tag), 0.1f, 0.1f, 0.7f, true);

   // The overhead bars: the name tag while calm, the health and stamina fills in a fight.
   static GameObject Bars(GameObject owner, out Image hp, out GameObject nick, out GameObject bar, out Image vinos)
   {
      var ui = Make.Obj("UI", owner, 0, 2.2f, 0);
      nick = Make.Obj("Nick", ui);
      bar = Make.Obj("Bar", ui, active: false);
      hp = Make.Image("HP", bar);
      vinos = Make.Image("Vinos", bar);
      return ui;
   }

   // A pooled arrow: a solid box that pins it where it hits, and the trigger capsule that wounds.
   static GameObject PoolArrow(string name)
   {
      var g = Make.Obj(name, null, tag: "Arrow", active: false);
      Make.Box(g, 0.05f, 0.6f, 0.05f);
      g.Add<Rigidbody>();
      g.Add<AudioSource>();
      var caps = Make.Obj("Caps", g, tag: "Arrow");
      var c = caps.Add<CapsuleCollider>();
      c.radius = 0.05f;
      c.height = 0.6f;
      c.isTrigger = true;
      g.Add<Arrow>().caps = caps;
      return g;
   }
}
