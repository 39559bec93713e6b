using CnControls;
using UnityEngine;
using Xunit;

// One engine for the whole run: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example as the program does, with the given saved prefs.</summary>
public static class Play
{
   public static void Scene(int index, params (string key, object value)[] prefs)
   {
      PlayerPrefs.DeleteAll();
      Engine.Reset();
      Scenes.Register();
      foreach (var (key, value) in prefs)
      {
         if (value is int i) PlayerPrefs.SetInt(key, i);
         else PlayerPrefs.SetFloat(key, (float)value);
      }
      Engine.LoadScene(index);
   }

   public static void Frames(int n) => Engine.Frames(n);

   public static void Press(string button, int frames = 1)
   {
      CnInputManager.Press(button);
      Engine.Frames(frames);
   }

   public static GameObject Find(string name) => Engine.Find(name);
   public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
}
