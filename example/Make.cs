// Small helpers the scene builders use to lay out objects in code, as the editor would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
   public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0,
      string tag = "Untagged", int layer = 0, bool active = true)
   {
      var g = new GameObject(name) { tag = tag, layer = layer };
      // Parenting comes first so x, y, z are local to the parent; with no parent they are world
      // coordinates.
      if (parent != null) g.transform.parent = parent.transform;
      g.transform.localPosition = new Vector3(x, y, z);
      // An object built with active false also stays inactive in the hierarchy for every child
      // later parented under it.
      g.SetActive(active);
      return g;
   }

   /// <summary>
   /// An extension form of AddComponent, so builders can chain calls like
   /// Make.Obj(...).Add&lt;T&gt;().
   /// </summary>
   public static T Add<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

   public static Text Text(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();
   public static Image Image(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Image>();
   public static Slider Slider(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Slider>();

   /// <summary>A person's CharacterController: 1.8 high, 0.3 wide, standing on its pivot.</summary>
   public static CharacterController Person(GameObject g)
   {
      var cc = g.AddComponent<CharacterController>();
      // The center is half the height, so the capsule's bottom sits on the pivot.
      cc.center = new Vector3(0, 0.9f, 0);
      cc.height = 1.8f;
      cc.radius = 0.3f;
      return cc;
   }

   public static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
   {
      var b = g.AddComponent<BoxCollider>();
      b.size = new Vector3(sx, sy, sz);
      b.isTrigger = trigger;
      return b;
   }

   /// <summary>Blank placeholders for missing art and sounds.</summary>
   public static AudioClip[] Clips(string prefix, int n) => Enumerable.Range(0, n).Select(i => new AudioClip(prefix + i)).ToArray();
   /// <summary>
   /// Names are the prefix plus an index, so Textures("t", 2) gives t0 and t1; n = 0 gives an empty
   /// array.
   /// </summary>
   public static Texture2D[] Textures(string prefix, int n) => Enumerable.Range(0, n).Select(i => new Texture2D(prefix + i)).ToArray();
}
