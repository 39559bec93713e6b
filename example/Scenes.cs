// The build's scene list: 0 the menu, 1 the world.
using UnityEngine;

public static class Scenes
{
   public static void Register()
   {
      Engine.RegisterScene(0, MenuScene.Build);
      Engine.RegisterScene(1, WorldScene.Build);
   }
}
