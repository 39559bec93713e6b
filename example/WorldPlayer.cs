// The world's player: gg_anim on a CharacterController with its animator, foot IK, sound source,
// HUD captions and inventory list, and the camera it walks by.
using UnityEngine;
using UnityEngine.UI;

public static partial class WorldScene
{
   static partial void BuildPlayer()
   {
      var camera = Make.Obj("Camera", null, 0, 3, -3, tag: "MainCamera");
      camera.Add<Camera>();

      var player = Make.Obj("Player", null, 0, 0, 0, tag: "Player");
      var cc = player.Add<CharacterController>();
      cc.center = new Vector3(0, 0.9f, 0);
      cc.height = 1.8f;
      cc.radius = 0.3f;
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
   }
}
