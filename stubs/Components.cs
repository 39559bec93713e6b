// Stand-in for Unity's other engine parts (UnityEngine.Animator, AudioSource, Camera, Light, Terrain,
// Material, Texture, Mesh, MeshFilter, RenderSettings, QualitySettings, Screen, AudioListener,
// PlayerPrefs, Input): they hold what is set and draw, play or animate nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
   public enum HumanBodyBones { Hips, Spine, Chest, Head }

   public struct AnimatorStateInfo
   {
      internal string name;
      public bool IsName(string name) => this.name == name;
   }

   /// <summary>Keeps parameters and the current state of each layer; Play sets the state, as the
   /// animation controller would on entering it.</summary>
   public class Animator : Behaviour
   {
      Dictionary<string, bool> bools = new Dictionary<string, bool>();
      Dictionary<string, float> floats = new Dictionary<string, float>();
      Dictionary<int, string> states = new Dictionary<int, string>();

      public void SetBool(string name, bool value) => bools[name] = value;
      public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
      // A trigger stays set (no controller here uses it); GetBool reads it, as in Unity.
      public void SetTrigger(string name) => bools[name] = true;
      public void SetFloat(string name, float value, float dampTime, float deltaTime) => floats[name] = value;
      public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
      public void Play(string stateName, int layer) => states[layer] = stateName;

      public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
         new AnimatorStateInfo { name = states.TryGetValue(layerIndex, out var s) ? s : "" };

      /// <summary>The descendant named after the bone, such as "Chest".</summary>
      public Transform GetBoneTransform(HumanBodyBones humanBoneId) => FindChild(transform, humanBoneId.ToString());

      static Transform FindChild(Transform t, string name)
      {
         foreach (Transform c in t)
         {
            if (c.name == name) return c;
            var found = FindChild(c, name);
            if (found != null) return found;
         }
         return null;
      }

      internal override Component CloneFor(GameObject target)
      {
         var a = (Animator)base.CloneFor(target);
         a.bools = new Dictionary<string, bool>(bools);
         a.floats = new Dictionary<string, float>(floats);
         a.states = new Dictionary<int, string>(states);
         return a;
      }
   }

   public class AudioClip : Object
   {
      public AudioClip(string name) { this.name = name; }
   }

   /// <summary>Plays nothing; records the clip last played and how many were played.</summary>
   public class AudioSource : Behaviour
   {
      public AudioClip lastPlayed;
      public int playCount;
      public bool isPlaying;

      public void PlayOneShot(AudioClip clip, float volumeScale)
      {
         lastPlayed = clip;
         playCount++;
         isPlaying = true;
      }

      public void Stop() => isPlaying = false;
   }

   public static class AudioListener
   {
      public static float volume = 1;
   }

   public class Camera : Behaviour
   {
      public float farClipPlane = 1000;
      public float fieldOfView = 60;

      [Obsolete("use farClipPlane")]
      public float far { get => farClipPlane; set => farClipPlane = value; }

      /// <summary>The first enabled camera tagged "MainCamera".</summary>
      public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
         .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

      public Vector3 WorldToScreenPoint(Vector3 position)
      {
         Vector3 p = transform.InverseTransformPoint(position);
         float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
         float z = Math.Abs(p.z) < 1e-5f ? 1e-5f : p.z;
         return new Vector3(Screen.width / 2f + p.x / z * f, Screen.height / 2f + p.y / z * f, p.z);
      }
   }

   public class Light : Behaviour
   {
      public float intensity = 1;
   }

   public class Terrain : Behaviour
   {
      public float detailObjectDistance = 80;
      public float basemapDistance = 1000;
      public float heightmapPixelError = 5;
   }

   public class Texture : Object
   {
      public Texture(string name) { this.name = name; }
   }

   public class Texture2D : Texture
   {
      public Texture2D(string name) : base(name) { }
   }

   public class Material : Object
   {
      readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
      readonly Dictionary<string, float> floats = new Dictionary<string, float>();

      public Material(string name) { this.name = name; }
      public void SetTexture(string name, Texture value) => textures[name] = value;
      public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
      public void SetFloat(string name, float value) => floats[name] = value;
      public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
   }

   public class Mesh : Object
   {
      Vector3[] verts = new Vector3[0];

      /// <summary>A copy of the vertices, as in Unity; assigning stores a copy.</summary>
      public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
      public int vertexCount => verts.Length;
      public void RecalculateNormals() { }
      public void RecalculateBounds() { }

      internal Bounds LocalBounds() =>
         new Bounds(verts.Aggregate(verts[0], Vector3.Min), verts.Aggregate(verts[0], Vector3.Max));
   }

   public class MeshFilter : Component
   {
      Mesh own;
      public Mesh sharedMesh;

      /// <summary>This object's own copy of the shared mesh, made on first use, as in Unity.</summary>
      public Mesh mesh
      {
         get
         {
            if (own == null && sharedMesh != null)
            {
               own = new Mesh { name = sharedMesh.name + " Instance", vertices = sharedMesh.vertices };
               sharedMesh = own;
            }
            return own;
         }
      }
   }

   public static class RenderSettings
   {
      public static Material skybox;
      public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
   }

   public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

   public static class QualitySettings
   {
      [Obsolete("use SetQualityLevel")]
      public static QualityLevel currentLevel { get => (QualityLevel)level; set => level = (int)value; }
      static int level;
   }

   public static class Screen
   {
      public static int width { get; private set; } = 1920;
      public static int height { get; private set; } = 1080;
      public static bool fullScreen { get; private set; } = true;

      public static void SetResolution(int width, int height, bool fullscreen)
      {
         Screen.width = width;
         Screen.height = height;
         fullScreen = fullscreen;
      }
   }

   public enum KeyCode { None, LeftControl }

   /// <summary>The keyboard and sticks; this host has none, so axes read 0 and keys are up.
   /// The game's on-screen input comes through CnControls.</summary>
   public static class Input
   {
      public static float GetAxis(string axisName) => 0;
      public static bool GetKeyDown(KeyCode key) => false;
   }

   /// <summary>Ints and floats by key; a missing key, or one stored as the other type, reads 0.
   /// Stored in PlayerPrefs.txt in the working directory by Save, on quit and at the host's end.</summary>
   public static class PlayerPrefs
   {
      const string File = "PlayerPrefs.txt";
      static Dictionary<string, object> values;

      static Dictionary<string, object> Values
      {
         get
         {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (!System.IO.File.Exists(File)) return values;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
               var p = line.Split('\t');
               if (p.Length != 3) continue;
               values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
            }
            return values;
         }
      }

      public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
      public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && v is float f ? f : 0;
      public static void SetInt(string key, int value) => Values[key] = value;
      public static void SetFloat(string key, float value) => Values[key] = value;
      public static void DeleteAll() => values = new Dictionary<string, object>();

      public static void Save() =>
         System.IO.File.WriteAllLines(File, Values.Select(kv => string.Join("\t", kv.Key, kv.Value is int ? "int" : "float",
            Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
   }
}
