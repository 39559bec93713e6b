// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): objects by name, tag and layer, components by type, a parent/child hierarchy with
// world and local poses, Instantiate and Destroy. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
   public class Object
   {
      static int nextId;
      readonly int id = ++nextId;
      internal bool destroyed;
      string ownName = "";

      public virtual string name { get => ownName; set => ownName = value; }
      public int GetInstanceID() => id;

      static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
      public static implicit operator bool(Object o) => !IsNull(o);
      public static bool operator ==(Object a, Object b)
      {
         bool an = IsNull(a), bn = IsNull(b);
         return an || bn ? an && bn : ReferenceEquals(a, b);
      }
      public static bool operator !=(Object a, Object b) => !(a == b);
      public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
      public override int GetHashCode() => id;
      public override string ToString() => name;

      // Deferred to the end of the frame, as in Unity.
      public static void Destroy(Object obj) => Engine.Destroy(obj);

      public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
      {
         GameObject source = original as GameObject ?? (original as Component)?.gameObject;
         GameObject copy = Engine.Copy(source);
         copy.name = source.name + "(Clone)";
         copy.transform.position = position;
         copy.transform.rotation = rotation;
         if (original is GameObject) return copy as T;
         return copy.GetComponent(original.GetType()) as T;
      }
   }

   public sealed class GameObject : Object
   {
      internal readonly List<Component> components = new List<Component>();
      bool active = true;
      public string tag = "Untagged";
      public int layer;

      public GameObject() : this("New Game Object") { }
      public GameObject(string name)
      {
         this.name = name;
         AddComponent<Transform>();
         Engine.Register(this);
      }

      public Transform transform => (Transform)components[0];
      public GameObject gameObject => this;
      public bool activeSelf => active;
      public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

      /// <summary>
      /// Only flips the flag; Unity's SetActive also calls OnEnable or OnDisable on the scripts
      /// whose active state changes.
      /// </summary>
      public void SetActive(bool value) => active = value;

      public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

      public Component AddComponent(Type type)
      {
         var c = (Component)Activator.CreateInstance(type);
         c.gameObject = this;
         components.Add(c);
         if (c is MonoBehaviour mb) Engine.Register(mb);
         return c;
      }

      public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

      public Component GetComponent(Type type)
      {
         foreach (var c in components)
            if (!c.destroyed && type.IsInstanceOfType(c)) return c;
         return null;
      }

      /// <summary>
      /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
      /// </summary>
      public static GameObject FindGameObjectWithTag(string tag) =>
         Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
   }

   public class Component : Object
   {
      public GameObject gameObject { get; internal set; }
      public Transform transform => gameObject.transform;
      public string tag { get => gameObject.tag; set => gameObject.tag = value; }
      public override string name { get => gameObject.name; set => gameObject.name = value; }
      public T GetComponent<T>() => gameObject.GetComponent<T>();

      // A copy for Instantiate: the engine's own components copy their whole state.
      internal virtual Component CloneFor(GameObject target)
      {
         var c = (Component)MemberwiseClone();
         c.gameObject = target;
         return c;
      }
   }

   public sealed class Transform : Component, IEnumerable
   {
      Transform parentT;
      internal readonly List<Transform> children = new List<Transform>();
      public Vector3 localPosition;
      Quaternion localRot = Quaternion.identity;

      /// <summary>Kept normalized, as Unity's Transform keeps the raw quaternions scripts build.</summary>
      public Quaternion localRotation { get => localRot; set => localRot = Quaternion.Normalize(value); }

      public Transform parent
      {
         get => parentT;
         set
         {
            Vector3 p = position;
            Quaternion r = rotation;
            parentT?.children.Remove(this);
            parentT = value;
            parentT?.children.Add(this);
            position = p;
            rotation = r;
         }
      }

      public Transform root => parentT == null ? this : parentT.root;

      public Vector3 position
      {
         get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
         set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
      }

      public Quaternion rotation
      {
         get => parentT == null ? localRotation : parentT.rotation * localRotation;
         set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
      }

      public Vector3 eulerAngles => rotation.eulerAngles;
      public Vector3 forward => rotation * Vector3.forward;
      public Vector3 up => rotation * Vector3.up;
      public Vector3 right => rotation * Vector3.right;
      public int childCount => children.Count;
      public Transform GetChild(int index) => children[index];
      public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

      public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
      public void LookAt(Transform target) => LookAt(target, Vector3.up);
      public void LookAt(Transform target, Vector3 worldUp)
      {
         if (target.position != position) rotation = Quaternion.LookRotation(target.position - position, worldUp);
      }

      /// <summary>
      /// No scale is kept, so points move only by rotation and position, where Unity's
      /// TransformPoint also applies scale.
      /// </summary>
      public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
      public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
      public Vector3 TransformDirection(Vector3 d) => rotation * d;
      public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
      public Vector3 InverseTransformVector(Vector3 v) => Quaternion.Inverse(rotation) * v;
   }

   public class Behaviour : Component
   {
      /// <summary>
      /// A plain field, so setting it calls nothing; in Unity enabled is a property that calls
      /// OnEnable or OnDisable on a script.
      /// </summary>
      public bool enabled = true;
      public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
   }

   public class MonoBehaviour : Behaviour
   {
      internal bool started;

      public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

      // Instantiate's copy of a script: a new instance (private fields keep their initial values),
      // with the public, serialized fields copied and arrays and lists copied too, as Unity does.
      internal override Component CloneFor(GameObject target)
      {
         var c = (MonoBehaviour)Activator.CreateInstance(GetType());
         c.gameObject = target;
         c.enabled = enabled;
         // Unlike Unity, private fields marked SerializeField are not copied, public NonSerialized
         // fields are, and other reference-type field values are shared with the original rather
         // than deep-copied.
         foreach (var f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
         {
            object v = f.GetValue(this);
            if (v is Array a) v = a.Clone();
            else if (v is IList l && v.GetType().IsGenericType)
               v = Activator.CreateInstance(v.GetType(), l);
            f.SetValue(c, v);
         }
         return c;
      }
   }

   public sealed class Coroutine
   {
      internal IEnumerator routine;
      internal MonoBehaviour owner;
      internal float resumeAt;
      internal int frame;
   }

   public class YieldInstruction { }

   public sealed class WaitForSeconds : YieldInstruction
   {
      internal readonly float seconds;
      public WaitForSeconds(float seconds) { this.seconds = seconds; }
   }

   [AttributeUsage(AttributeTargets.Field)]
   public sealed class RangeAttribute : Attribute
   {
      public readonly float min, max;
      public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
   }
}
