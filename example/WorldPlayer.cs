// The world's player: gg_anim on a CharacterController with its animator, foot IK, sound source,
// HUD captions and inventory list, and the camera it walks by; its feet, hands, body and bones; and
// the player's things in the west: a zone, ground surfaces, a rail, a herb and a body to carry.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class WorldScene
{
   static partial void BuildPlayer()
   {
      var camera = Make.Obj("Camera", null, 0, 3, -3, tag: "MainCamera");
      camera.Add<Camera>();

      var player = Make.Obj("Player", null, 0, 0, 0, tag: "Player");
      Make.Person(player);
      player.Add<Animator>();
      player.Add<FootIK>();
      var gg = player.Add<gg_anim>();
      gg.Cam = camera;
      gg.source = Make.Obj("Source", player);
      gg.source.Add<AudioSource>();
      gg.audio = Make.Clips("player", 14);
      var hud = Make.Obj("HUD");
      gg.zona = Make.Text("Zona", hud);
      gg.zona2 = Make.Text("Zona2", hud);
      gg.Soobschenie = Make.Obj("Soobschenie", hud, active: false);
      gg.list = new Predmet[10];
      for (int i = 0; i < gg.list.Length; i++) gg.list[i] = new Predmet();

      BuildBody(player);
      BuildPlaces(player);
      BuildInventory(player, hud);
   }

   // Feet (each with a second trigger that sounds while running: nogi[0] runs, nogi[1] walks),
   // hands that feel a rail, the body's water sounds, and the Hips and Hand bones a carried body uses.
   static void BuildBody(GameObject player)
   {
      var steps = Make.Clips("step", 7);
      foreach (var (name, x) in new[] { ("LeftFoot", -0.15f), ("RightFoot", 0.15f) })
      {
         var foot = Make.Obj(name, player, x, 0.1f);
         var run = Make.Obj("Run", foot, 0, 0, 0.1f);
         var source = foot.Add<AudioSource>();
         var nogi = new[] { run, foot };
         foreach (var g in new[] { foot, run })
         {
            Make.Box(g, 0.15f, 0.2f, 0.3f, true);
            if (name == "LeftFoot")
            {
               var f = g.Add<LeftFoot>();
               (f.audio, f.player, f.source, f.isplayer, f.nogi) = (steps, player, source, true, nogi);
            }
            else
            {
               var f = g.Add<RightFoot>();
               (f.audio, f.player, f.source, f.isplayer, f.nogi) = (steps, player, source, true, nogi);
            }
         }
      }

      var left = Make.Obj("LeftHand", player, -0.4f, 1);
      Make.Box(left, 0.15f, 0.15f, 0.15f, true);
      left.Add<LeftHand>().player = player;
      var right = Make.Obj("RightHand", player, 0.4f, 1);
      Make.Box(right, 0.15f, 0.15f, 0.15f, true);
      right.Add<RightHand>().player = player;
      right.Add<Rigidbody>().isKinematic = true;

      var body = Make.Obj("Telovvode", player, 0, 0.9f);
      Make.Box(body, 0.4f, 0.4f, 0.3f, true);
      var water = body.Add<Telovvode>();
      water.audio = Make.Clips("body", 3);
      water.source = body.Add<AudioSource>();
      water.player = player;

      Make.Obj("Hips", player, 0, 0.9f).Add<Rigidbody>().isKinematic = true;
   }

   // West of the player: the zone caption, the ground surfaces and the rail, the herb and the body.
   static void BuildPlaces(GameObject player)
   {
      var zone = Make.Obj("Zone", null, -6, 1, 0);
      Make.Box(zone, 2, 2, 2, true);
      var karta = zone.Add<Karta>();
      karta.player = player;
      karta.Name = "Лес";
      karta.Namee = "Forest";
      karta.space = 2;
      karta.spacee = 1;
      (karta.Color1, karta.Color2, karta.Color3) = (0.9f, 0.8f, 0.5f);

      foreach (var (tag, x, z, height) in new[] { ("Grass", -10, 0, 0.2f), ("Sand", -13, 0, 0.2f), ("Wood", -10, 6, 0.2f), ("Water", -10, -6, 2) })
         Make.Box(Make.Obj(tag, null, x, height / 2, z, tag: tag), tag == "Sand" ? 2 : 4, height, 4, true);
      Make.Box(Make.Obj("Rail", null, -20, 1, 6, tag: "Poruchen"), 4, 0.1f, 1);

      var herb = Make.Obj("Herb", null, -10, 0.25f, 12);
      Make.Box(herb, 1.5f, 1, 1.5f, true);
      var podorojnik = herb.Add<Podorojnik>();
      podorojnik.Model = Make.Obj("Model", herb);

      // The ragdoll lies on the ground; Peretask reaches its parts by child index, so the order of
      // the children is the order of the Bone calls.
      var root = Bone<BoxCollider>("Body", null, 0, 0, null);
      root.transform.position = new Vector3(-10, 0.1f, 18);
      var hips = root.GetComponent<Rigidbody>();
      var spine = Bone<BoxCollider>("Spine", root, 0.3f, 0, hips);
      var chest = Make.Obj("Chest", spine, 0.2f);
      Bone<SphereCollider>("Head", Make.Obj("Neck", chest, 0.15f), 0.1f, 0, spine.GetComponent<Rigidbody>());
      foreach (var (side, z) in new[] { ("Left", 0.2f), ("Right", -0.2f) })
      {
         var arm = Bone<CapsuleCollider>(side + "Arm", chest, 0, z, spine.GetComponent<Rigidbody>());
         Bone<CapsuleCollider>(side + "ForeArm", arm, 0.25f, 0, arm.GetComponent<Rigidbody>());
      }
      foreach (var (side, z) in new[] { ("Left", 0.1f), ("Right", -0.1f) })
      {
         var leg = Bone<CapsuleCollider>(side + "UpLeg", root, -0.3f, z, hips);
         Bone<CapsuleCollider>(side + "Leg", leg, -0.4f, 0, leg.GetComponent<Rigidbody>());
      }
      var carry = root.Add<Peretask>();
      carry.player = player;
      carry.Hips = Engine.Find("Player/Hips");
      carry.Hand = Engine.Find("Player/RightHand");
      carry.signs = new List<Vector3>();
      carry.anchor = new List<Vector3>();
   }

   // A ragdoll part 0.2 across with a Rigidbody, jointed to the body it hangs from.
   static GameObject Bone<T>(string name, GameObject parent, float x, float z, Rigidbody to) where T : Collider, new()
   {
      var g = Make.Obj(name, parent, x, 0, z);
      switch (g.Add<T>())
      {
         case BoxCollider b: b.size = Vector3.one * 0.2f; break;
         case SphereCollider s: s.radius = 0.1f; break;
         case CapsuleCollider c: (c.radius, c.height) = (0.1f, 0.2f); break;
      }
      if (to != null) g.Add<CharacterJoint>().connectedBody = to;
      g.Add<Rigidbody>();
      return g;
   }

   // An item in slot 2 of the player's list; two custom slots, each showing its Otkl while empty:
   // CustomSlot, empty, and FilledSlot, holding Item40, an item to use up (ids above 34 are never listed).
   static void BuildInventory(GameObject player, GameObject hud)
   {
      var slots = Make.Obj("Inventory", hud);
      Opredpredm Slot(string name, GameObject parent)
      {
         var slot = Make.Obj(name, parent).Add<Opredpredm>();
         slot.player = player;
         return slot;
      }
      var item = Slot("Item", slots);
      (item.id, item.bil, item.yachn) = (3, 2, true);
      var custom = Slot("CustomSlot", slots);
      (custom.custom, custom.otkl) = (true, Make.Obj("Otkl", slots, active: false));
      var filled = Slot("FilledSlot", slots);
      (filled.custom, filled.otkl) = (true, Make.Obj("FilledOtkl", slots));
      var used = Slot("Item40", filled.gameObject);
      (used.id, used.yachn) = (40, true);
   }
}
