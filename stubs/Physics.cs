// Stand-in for Unity's physics (UnityEngine.Collider and its kinds, Rigidbody, CharacterController,
// CharacterJoint, Physics, Collision, RaycastHit), kept plain: every collider is an axis-aligned box
// around its shape (a ray meets a BoxCollider as turned), the ground is flat at y = 0 (a
// TerrainCollider is that ground as a collider), bodies fall with gravity and stop where they meet a
// solid collider, and trigger messages, then collision messages, go to the scripts of both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
   internal struct Bounds
   {
      public Vector3 min, max;
      public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
      public Vector3 center => (min + max) / 2;

      public static Bounds Around(Transform t, Vector3 center, Vector3 extents)
      {
         Quaternion r = t.rotation;
         Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
         var e = new Vector3(
            Math.Abs(ax.x) * extents.x + Math.Abs(ay.x) * extents.y + Math.Abs(az.x) * extents.z,
            Math.Abs(ax.y) * extents.x + Math.Abs(ay.y) * extents.y + Math.Abs(az.y) * extents.z,
            Math.Abs(ax.z) * extents.x + Math.Abs(ay.z) * extents.y + Math.Abs(az.z) * extents.z);
         Vector3 c = t.TransformPoint(center);
         return new Bounds(c - e, c + e);
      }

      public bool Contains(Vector3 p) =>
         p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;

      public bool Intersects(Bounds b) =>
         min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;

      public Vector3 ClosestPoint(Vector3 p) => Vector3.Min(Vector3.Max(p, min), max);

      // Slab test: distance along a unit direction to where the ray enters, and the face normal.
      public bool IntersectRay(Vector3 o, Vector3 d, out float dist, out Vector3 normal)
      {
         float tmin = 0, tmax = float.MaxValue;
         normal = Vector3.zero;
         float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
         for (int i = 0; i < 3; i++)
         {
            if (Math.Abs(dd[i]) < 1e-9f)
            {
               if (oo[i] < lo[i] || oo[i] > hi[i]) { dist = 0; return false; }
               continue;
            }
            float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
            float sign = -1;
            if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1; }
            if (t1 > tmin)
            {
               tmin = t1;
               normal = new Vector3(i == 0 ? sign : 0, i == 1 ? sign : 0, i == 2 ? sign : 0);
            }
            tmax = Math.Min(tmax, t2);
            if (tmin > tmax) { dist = 0; return false; }
         }
         dist = tmin;
         return true;
      }
   }

   public class Collider : Component
   {
      public bool enabled = true;
      public bool isTrigger;
      internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
      internal virtual Bounds WorldBounds => Bounds.Around(transform, Vector3.zero, Vector3.one / 2);

      internal virtual bool RayHit(Vector3 origin, Vector3 d, out float dist, out Vector3 normal)
      {
         Bounds b = WorldBounds;
         normal = Vector3.zero;
         dist = 0;
         return !b.Contains(origin) && b.IntersectRay(origin, d, out dist, out normal);
      }
   }

   public class BoxCollider : Collider
   {
      public Vector3 center;
      public Vector3 size = Vector3.one;
      internal override Bounds WorldBounds => Bounds.Around(transform, center, size / 2);

      // A ray meets the box as turned, so a sloped box gives a sloped normal.
      internal override bool RayHit(Vector3 origin, Vector3 d, out float dist, out Vector3 normal)
      {
         Quaternion r = transform.rotation, inv = Quaternion.Inverse(r);
         var b = new Bounds(center - size / 2, center + size / 2);
         Vector3 o = inv * (origin - transform.position);
         normal = Vector3.zero;
         dist = 0;
         bool hit = !b.Contains(o) && b.IntersectRay(o, inv * d, out dist, out normal);
         normal = r * normal;
         return hit;
      }
   }

   public class SphereCollider : Collider
   {
      public Vector3 center;
      public float radius = 0.5f;
      internal override Bounds WorldBounds => Bounds.Around(transform, center, Vector3.one * radius);
   }

   public class CapsuleCollider : Collider
   {
      public Vector3 center;
      public float radius = 0.5f;
      public float height = 2;
      internal override Bounds WorldBounds =>
         Bounds.Around(transform, center, new Vector3(radius, Math.Max(height / 2, radius), radius));
   }

   public class MeshCollider : Collider
   {
      public Mesh sharedMesh;
      internal override Bounds WorldBounds
      {
         get
         {
            // A MeshCollider with no mesh still counts here as a unit box around the transform; in
            // Unity it has no shape and touches nothing.
            if (sharedMesh == null || sharedMesh.vertexCount == 0) return base.WorldBounds;
            Bounds b = sharedMesh.LocalBounds();
            return Bounds.Around(transform, b.center, (b.max - b.min) / 2);
         }
      }
   }

   /// <summary>The terrain's collider: the flat ground at y = 0, solid below it.</summary>
   public class TerrainCollider : Collider
   {
      internal override Bounds WorldBounds => new Bounds(new Vector3(-1e5f, -1e3f, -1e5f), new Vector3(1e5f, 0, 1e5f));
   }

   public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

   public class CharacterController : Collider
   {
      public Vector3 center;
      public float radius = 0.5f;
      public float height = 2;
      float fall;
      public bool isGrounded { get; private set; }
      public Vector3 velocity { get; private set; }
      internal override Bounds WorldBounds =>
         Bounds.Around(transform, center, new Vector3(radius, Math.Max(height / 2, radius), radius));

      /// <summary>Moves by motion and keeps the capsule's bottom on or above the ground at y = 0.</summary>
      public CollisionFlags Move(Vector3 motion)
      {
         if (!Live) return CollisionFlags.None;
         // Only the ground at y = 0 stops it: unlike Unity's, this Move passes through other
         // colliders and never returns Sides or Above.
         Vector3 before = transform.position, p = before + motion;
         float bottom = p.y + center.y - height / 2;
         if (bottom < 0) p.y -= bottom;
         isGrounded = bottom <= 0.001f;
         transform.position = p;
         velocity = (p - before) / Time.deltaTime;
         return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
      }

      /// <summary>Moves at speed (units a second) across, while gravity pulls it down until it is grounded.</summary>
      public bool SimpleMove(Vector3 speed)
      {
         fall = isGrounded ? 0 : fall + Physics.gravity.y * Time.deltaTime;
         Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
         return isGrounded;
      }
   }

   public class Rigidbody : Component
   {
      public bool isKinematic;
      public bool useGravity = true;
      public float mass = 1;
      public Vector3 velocity;
      internal Vector3 impact;

      /// <summary>A force over one physics step: velocity += force / mass × fixedDeltaTime.</summary>
      public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
   }

   /// <summary>
   /// connectedBody and the anchors are only stored; the simulation here never reads them, so
   /// jointed bodies move independently, while Unity's joints hold them together.
   /// </summary>
   public class Joint : Component
   {
      public Rigidbody connectedBody;
      public Vector3 connectedAnchor;
      public bool autoConfigureConnectedAnchor = true;
   }

   public class CharacterJoint : Joint { }

   public struct ContactPoint
   {
      public Vector3 point;
      public Vector3 normal;
   }

   public class Collision
   {
      public Collider collider { get; internal set; }
      public Transform transform => collider.transform;
      public GameObject gameObject => collider.gameObject;
      public Vector3 relativeVelocity { get; internal set; }
      public ContactPoint[] contacts { get; internal set; }
   }

   public struct RaycastHit
   {
      public Collider collider { get; internal set; }
      public Vector3 point { get; internal set; }
      public Vector3 normal { get; internal set; }
      public float distance { get; internal set; }
      public Transform transform => collider?.transform;
   }

   public static class Physics
   {
      public const int DefaultRaycastLayers = ~(1 << 2);
      public static Vector3 gravity = new Vector3(0, -9.81f, 0);
      static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

      static List<Collider> LiveColliders() =>
         Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

      public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
         Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);

      /// <summary>The nearest collider on the mask along the ray; colliders around the origin are skipped.</summary>
      public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
      {
         hitInfo = default;
         Vector3 d = direction.normalized;
         if (d.sqrMagnitude == 0) return false;
         float best = maxDistance;
         bool found = false;
         foreach (var c in LiveColliders())
         {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
            if (!c.RayHit(origin, d, out float t, out Vector3 n) || t > best) continue;
            best = t;
            found = true;
            hitInfo = new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t };
         }
         return found;
      }

      public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
         LiveColliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
            && Vector3.Distance(c.WorldBounds.ClosestPoint(position), position) <= radius).ToArray();

      internal static void Clear() => contacts.Clear();

      static Vector3 VelocityOf(Collider c)
      {
         var rb = c.GetComponent<Rigidbody>();
         if (rb != null) return rb.velocity.sqrMagnitude > 0 ? rb.velocity : rb.impact;
         return c is CharacterController cc ? cc.velocity : Vector3.zero;
      }

      static bool Moving(Collider c)
      {
         var rb = c.GetComponent<Rigidbody>();
         return rb != null && !rb.isKinematic;
      }

      /// <summary>One physics step: moves the bodies, then sends trigger and collision messages.</summary>
      internal static void Simulate()
      {
         var live = LiveColliders();
         var solids = live.Where(c => !c.isTrigger).Select(c => (c, c.WorldBounds)).ToList();
         foreach (var rb in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
         {
            rb.impact = Vector3.zero;
            if (!rb.isKinematic) MoveBody(rb, solids);
         }

         var boxes = live.Select(c => c.WorldBounds).ToArray();
         var moving = live.Select(Moving).ToArray();
         var seen = new HashSet<(Collider, Collider)>();
         var touched = new List<(Collider, Collider)>();
         for (int i = 0; i < live.Count; i++)
            for (int j = i + 1; j < live.Count; j++)
            {
               Collider a = live[i], b = live[j];
               // Layers play no part here, so every pair of layers can touch; Unity skips pairs
               // turned off in its layer collision matrix.
               if (a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j])) continue;
               bool trigger = a.isTrigger || b.isTrigger, still = !(moving[i] || moving[j]);
               // Trigger pairs go on even with no Rigidbody on either side, while Unity needs a
               // Rigidbody or a CharacterController on one of the two.
               if (!trigger && (still || a.transform.root == b.transform.root)) continue;
               // The ground touches only bodies that physics moves, as a static collider does.
               if ((a is TerrainCollider || b is TerrainCollider) && still) continue;
               var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
               seen.Add(key);
               // Only Enter and Exit messages go out for triggers and only Enter for collisions;
               // Unity also sends OnTriggerStay, OnCollisionStay and OnCollisionExit.
               if (contacts.ContainsKey(key)) continue;
               contacts[key] = trigger;
               if (trigger)
               {
                  Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                  Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
               }
               else touched.Add((a, b));
            }
         // A step's collision messages follow all of its trigger messages, as in Unity.
         foreach (var (a, b) in touched)
         {
            SendCollision(a, b);
            SendCollision(b, a);
         }

         foreach (var pair in contacts.Keys.ToList())
         {
            if (seen.Contains(pair)) continue;
            bool wasTrigger = contacts[pair];
            contacts.Remove(pair);
            var (a, b) = pair;
            if (!wasTrigger || !a.Live || !b.Live) continue;
            Engine.SendToObject(a.gameObject, "OnTriggerExit", b);
            Engine.SendToObject(b.gameObject, "OnTriggerExit", a);
         }
      }

      static void SendCollision(Collider self, Collider other)
      {
         if (!self.Live || !other.Live) return;
         Bounds a = self.WorldBounds, b = other.WorldBounds;
         var overlap = new Bounds(Vector3.Max(a.min, b.min), Vector3.Min(a.max, b.max));
         Vector3 rel = VelocityOf(other) - VelocityOf(self);
         // One contact at the centre of the two boxes' overlap, with its normal against the
         // relative velocity; Unity's contacts lie on the touching surfaces.
         var collision = new Collision
         {
            collider = other,
            relativeVelocity = rel,
            contacts = new[] { new ContactPoint { point = overlap.center, normal = -rel.normalized } }
         };
         Engine.SendToObject(self.gameObject, "OnCollisionEnter", collision);
      }

      // Gravity and velocity move the body in small steps; it stops where it first meets a solid
      // collider of another object, or the ground.
      static void MoveBody(Rigidbody rb, List<(Collider c, Bounds b)> allSolids)
      {
         // Only position changes: unlike a Unity Rigidbody, there is no rotation, drag or bounce,
         // and meeting a solid or the ground sets velocity to zero.
         if (rb.useGravity) rb.velocity += gravity * Time.fixedDeltaTime;
         var own = rb.gameObject.components.OfType<Collider>().Where(c => c.Live).ToList();
         Transform root = rb.transform.root;
         var solids = allSolids.Where(s => s.c.transform.root != root).ToList();
         Vector3 move = rb.velocity * Time.fixedDeltaTime;
         float size = own.Count == 0 ? 1 : own.Min(c => { var b = c.WorldBounds; var e = b.max - b.min; return Math.Min(e.x, Math.Min(e.y, e.z)); });
         int steps = Math.Min(32, Math.Max(1, (int)Math.Ceiling(move.magnitude / Math.Max(size / 2, 1e-3f))));
         var body = own.Where(c => !c.isTrigger).ToList();
         bool Touches(Bounds s) => body.Any(o => o.WorldBounds.Intersects(s));
         // Solids it already overlaps don't stop it, so a body can leave what it starts in.
         var before = new HashSet<Collider>(solids.Where(s => Touches(s.b)).Select(s => s.c));
         for (int i = 0; i < steps && body.Count > 0; i++)
         {
            rb.transform.position += move / steps;
            if (solids.Any(s => !before.Contains(s.c) && Touches(s.b)))
            {
               rb.impact = rb.velocity;
               rb.velocity = Vector3.zero;
               break;
            }
         }
         if (body.Count == 0) rb.transform.position += move;
         float bottom = own.Count == 0 ? rb.transform.position.y : own.Min(c => c.WorldBounds.min.y);
         if (bottom < 0)
         {
            rb.transform.position += new Vector3(0, -bottom, 0);
            rb.velocity = Vector3.zero;
         }
      }
   }
}
