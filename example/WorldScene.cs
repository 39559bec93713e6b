// Scene 1, the world, built in code. Each part of the world is laid out in its own file.
public static partial class WorldScene
{
   public static void Build()
   {
      BuildPlayer();
      BuildSky();
      BuildHorse();
      BuildEnemies();
   }

   static partial void BuildPlayer();
   static partial void BuildSky();
   static partial void BuildHorse();
   static partial void BuildEnemies();
}
