// Scene 0, the menu, built in code: Menu with its panels, sliders, texts and toggle, the Loading panel
// with SceneLoading, the level caption, the sensitivity setting and the time-scale reset.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
   public static void Build()
   {
      var canvas = Make.Obj("Canvas");
      var menu = canvas.Add<Menu>();
      menu.Game = Make.Obj("Game", canvas, active: false);
      menu.GameProd = Make.Obj("GameProd", canvas, active: false);
      menu.Grafen = Make.Obj("Grafen", canvas, active: false);
      menu.Grafen1 = Make.Obj("Grafen1", canvas, active: false);
      menu.Button = Make.Image("Button", canvas);
      menu.BT = Make.Obj("BT", canvas, active: false);
      menu.Button1 = Make.Image("Button1", canvas);
      menu.BT1 = Make.Obj("BT1", canvas, active: false);
      menu.slider = Make.Slider("Volume", menu.Grafen);
      menu.valuevol = Make.Text("VolumeText", menu.Grafen);
      menu.chuv = Make.Slider("Chuv", menu.Grafen);
      menu.valuechuv = Make.Text("ChuvText", menu.Grafen);
      menu.resol = Make.Slider("Resolution", menu.Grafen1);
      menu.valueres = Make.Text("ResolutionText", menu.Grafen1);
      menu.far = Make.Slider("Distance", menu.Grafen1);
      menu.farre = Make.Text("DistanceText", menu.Grafen1);
      menu.FPS = Make.Obj("FPS", menu.Grafen1).Add<Toggle>();
      // The picker starts hidden; Menu shows it while no language is chosen.
      menu.Lang = new[] { Make.Obj("Lang0", canvas, active: false), Make.Obj("Lang1", canvas), Make.Obj("Lang2", canvas) };

      var loading = Make.Obj("Loading", canvas, active: false);
      var load = loading.Add<SceneLoading>();
      load.Scene = 1;
      load.Loading = Make.Image("Bar", loading);
      load.Loading2 = Make.Image("Bar2", loading);
      load.Percents = Make.Text("Percents", loading);
      menu.Loading = loading;

      var level = Make.Obj("Level", canvas).Add<Level>();
      level.level = "1";
      level.text = "lvl";
      level.tex = Make.Text("LevelText", level.gameObject);

      // The sensitivity setting shares the menu's slider and text.
      var chuv = Make.Obj("Sensitivity", canvas).Add<Chuvsctvitelnost>();
      chuv.chuv = menu.chuv;
      chuv.valuechuv = menu.valuechuv;

      Make.Obj("Vosproizvedvrem").Add<Vosproizvedvrem>();
   }
}
