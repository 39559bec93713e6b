// Stand-in for Unity's UI (UnityEngine.UI Graphic, Image, Text, Slider, Toggle): the components hold
// what is set and draw nothing.
namespace UnityEngine.UI
{
   public class Graphic : MonoBehaviour
   {
      public Color color = Color.white;
      public bool raycastTarget = true;
   }

   public class Image : Graphic
   {
      public float fillAmount = 1;
   }

   public class Text : Graphic
   {
      public string text = "";
   }

   /// <summary>The value stays between minValue and maxValue (0 and 1 unless set), as in Unity.</summary>
   public class Slider : MonoBehaviour
   {
      float current;
      public float minValue;
      public float maxValue = 1;
      public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
   }

   public class Toggle : MonoBehaviour
   {
      public bool isOn;
   }
}
