// A small working replacement of the CN Controls on-screen input (CnControls.CnInputManager), which no
// registry serves: virtual buttons and axes that the host's on-screen controls (the example's
// commands, or a test) press, hold, release and move. Down and Up are true only in the frame the press
// or release happened.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
   public static class CnInputManager
   {
      class Button
      {
         public int down = int.MaxValue, up = int.MaxValue;
      }

      static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
      static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

      static Button Get(string name)
      {
         if (!buttons.TryGetValue(name, out var b)) buttons[name] = b = new Button();
         return b;
      }

      public static bool GetButton(string buttonName)
      {
         var b = Get(buttonName);
         return b.down <= Time.frameCount && Time.frameCount < b.up;
      }

      public static bool GetButtonDown(string buttonName) => Get(buttonName).down == Time.frameCount;
      public static bool GetButtonUp(string buttonName) => Get(buttonName).up == Time.frameCount;
      public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

      // The on-screen controls' side. A press holds the button for the next frame only.
      public static void Press(string buttonName)
      {
         var b = Get(buttonName);
         b.down = Time.frameCount + 1;
         b.up = Time.frameCount + 2;
      }

      public static void Hold(string buttonName)
      {
         var b = Get(buttonName);
         b.down = Time.frameCount + 1;
         b.up = int.MaxValue;
      }

      public static void Release(string buttonName)
      {
         if (GetButton(buttonName) || Get(buttonName).down > Time.frameCount) Get(buttonName).up = Time.frameCount + 1;
      }

      public static void SetAxis(string axisName, float value) => axes[axisName] = value;

      internal static void Clear()
      {
         buttons.Clear();
         axes.Clear();
      }
   }
}
