// The host's part of the game: registers the scenes, starts scene 0 (or the index given as the first
// argument) and reads commands from standard input, one a line, until the input ends.
using System;
using UnityEngine;

public static class Program
{
   public static void Main(string[] args)
   {
      Scenes.Register();
      Application.quitting += () =>
      {
         Console.Out.Flush();
         Environment.Exit(0);
      };
      Engine.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
      string line;
      while ((line = Console.ReadLine()) != null) Host.Execute(line, Console.Out);
      PlayerPrefs.Save();
   }
}
