// Stand-in for Unity's value types (UnityEngine.Vector3, Vector2, Quaternion, Color, Mathf, Random):
// plain C# with the real math, left-handed and Y up as in Unity, degrees for angles.
using System;
using System.Globalization;

namespace UnityEngine
{
   public struct Vector3
   {
      public float x, y, z;
      public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

      public static Vector3 zero => new Vector3(0, 0, 0);
      public static Vector3 one => new Vector3(1, 1, 1);
      public static Vector3 up => new Vector3(0, 1, 0);
      public static Vector3 forward => new Vector3(0, 0, 1);
      public static Vector3 right => new Vector3(1, 0, 0);

      public float sqrMagnitude => x * x + y * y + z * z;
      public float magnitude => (float)Math.Sqrt(sqrMagnitude);
      public Vector3 normalized
      {
         get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
      }

      public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
      public static Vector3 Cross(Vector3 a, Vector3 b) =>
         new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
      public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
      public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
      public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

      public static float Angle(Vector3 from, Vector3 to)
      {
         float d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
         if (d < 1e-15f) return 0;
         return (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1, 1)) * Mathf.Rad2Deg);
      }

      public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
      {
         t = Mathf.Clamp01(t);
         return a + (b - a) * t;
      }

      public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
      {
         t = Mathf.Clamp01(t);
         float ma = a.magnitude, mb = b.magnitude;
         if (ma < 1e-6f || mb < 1e-6f) return Lerp(a, b, t);
         float angle = Angle(a, b) * Mathf.Deg2Rad;
         Vector3 axis = Cross(a, b);
         if (axis.sqrMagnitude < 1e-12f) return Lerp(a, b, t);
         Vector3 dir = Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis) * (a / ma);
         return dir * (ma + (mb - ma) * t);
      }

      public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
      {
         float mc = current.magnitude, mt = target.magnitude;
         if (mc < 1e-6f || mt < 1e-6f) return MoveTowards(current, target, maxMagnitudeDelta);
         float angle = Angle(current, target) * Mathf.Deg2Rad;
         float mag = mc + Mathf.Clamp(mt - mc, -maxMagnitudeDelta, maxMagnitudeDelta);
         if (angle <= maxRadiansDelta) return target / mt * mag;
         Vector3 axis = Cross(current, target);
         if (axis.sqrMagnitude < 1e-12f) axis = Cross(current, Math.Abs(current.y) < 0.99f * mc ? up : right);
         return (Quaternion.AngleAxis(maxRadiansDelta * Mathf.Rad2Deg, axis) * (current / mc)) * mag;
      }

      /// <summary>
      /// Private in this stub, unlike Unity's public Vector3.MoveTowards, so only RotateTowards can
      /// call it here.
      /// </summary>
      static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
      {
         Vector3 d = target - current;
         float m = d.magnitude;
         return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
      }

      public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
      public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
      public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
      public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
      public static Vector3 operator *(float d, Vector3 a) => a * d;
      public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
      // As in Unity: equal when closer than 1e-5.
      public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
      public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
      public override bool Equals(object o) => o is Vector3 v && this == v;
      public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
      public override string ToString() =>
         string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
   }

   /// <summary>
   /// Holds only its two fields and ToString here; Unity's Vector2 also has arithmetic operators,
   /// equality and the usual helpers.
   /// </summary>
   public struct Vector2
   {
      public float x, y;
      public Vector2(float x, float y) { this.x = x; this.y = y; }
      public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
   }

   /// <summary>
   /// No == or != is defined here, unlike Unity's Quaternion, which counts two rotations equal when
   /// their dot product is within a small epsilon of 1.
   /// </summary>
   public struct Quaternion
   {
      public float x, y, z, w;
      public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

      public static Quaternion identity => new Quaternion(0, 0, 0, 1);

      public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
         a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
         a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
         a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
         a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

      public static Vector3 operator *(Quaternion q, Vector3 v)
      {
         Vector3 u = new Vector3(q.x, q.y, q.z);
         Vector3 t = Vector3.Cross(u, v) * 2;
         return v + t * q.w + Vector3.Cross(u, t);
      }

      public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

      public static Quaternion Inverse(Quaternion q)
      {
         float n = Dot(q, q);
         return n < 1e-12f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
      }

      public static Quaternion Normalize(Quaternion q)
      {
         float m = (float)Math.Sqrt(Dot(q, q));
         return m < 1e-12f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
      }

      public static Quaternion AngleAxis(float angle, Vector3 axis)
      {
         axis = axis.normalized;
         if (axis.sqrMagnitude == 0) return identity;
         double h = angle * Mathf.Deg2Rad / 2;
         float s = (float)Math.Sin(h);
         return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
      }

      // Unity's order: Z first, then X, then Y.
      public static Quaternion Euler(float x, float y, float z) =>
         AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
      public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

      public Vector3 eulerAngles
      {
         get
         {
            Quaternion q = Normalize(this);
            float sx = 2 * (q.w * q.x - q.y * q.z);
            float ex = (float)(Math.Asin(Mathf.Clamp(sx, -1, 1)) * Mathf.Rad2Deg);
            float ey = (float)(Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y)) * Mathf.Rad2Deg);
            float ez = (float)(Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg);
            return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
         }
      }

      static float Wrap(float a)
      {
         a %= 360;
         return a < 0 ? a + 360 : a;
      }

      public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

      public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
      {
         Vector3 f = forward.normalized;
         if (f.sqrMagnitude == 0) return identity;
         Vector3 r = Vector3.Cross(upwards, f).normalized;
         if (r.sqrMagnitude == 0) return FromToRotation(Vector3.forward, f);
         Vector3 u = Vector3.Cross(f, r);
         float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
         float tr = m00 + m11 + m22;
         Quaternion q;
         if (tr > 0)
         {
            float s = (float)Math.Sqrt(tr + 1) * 2;
            q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4);
         }
         else if (m00 > m11 && m00 > m22)
         {
            float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
            q = new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
         }
         else if (m11 > m22)
         {
            float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
            q = new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s);
         }
         else
         {
            float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
            q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s);
         }
         return Normalize(q);
      }

      public static Quaternion FromToRotation(Vector3 from, Vector3 to)
      {
         Vector3 a = from.normalized, b = to.normalized;
         float d = Vector3.Dot(a, b);
         if (d < -0.999999f)
         {
            Vector3 axis = Vector3.Cross(Vector3.right, a);
            if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
            return AngleAxis(180, axis);
         }
         Vector3 c = Vector3.Cross(a, b);
         return Normalize(new Quaternion(c.x, c.y, c.z, 1 + d));
      }

      public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
      {
         t = Mathf.Clamp01(t);
         float sign = Dot(a, b) < 0 ? -1 : 1;
         return Normalize(new Quaternion(a.x + (b.x * sign - a.x) * t, a.y + (b.y * sign - a.y) * t,
            a.z + (b.z * sign - a.z) * t, a.w + (b.w * sign - a.w) * t));
      }

      public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
      {
         t = Mathf.Clamp01(t);
         a = Normalize(a); b = Normalize(b);
         float d = Dot(a, b);
         if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
         if (d > 0.9995f) return Lerp(a, b, t);
         double th = Math.Acos(d), sn = Math.Sin(th);
         float wa = (float)(Math.Sin((1 - t) * th) / sn), wb = (float)(Math.Sin(t * th) / sn);
         return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
      }

      public override string ToString() =>
         string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
   }

   public struct Color
   {
      public float r, g, b, a;
      public Color(float r, float g, float b) : this(r, g, b, 1) { }
      public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
      public static Color white => new Color(1, 1, 1, 1);
      public override string ToString() =>
         string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
   }

   public static class Mathf
   {
      public const float Infinity = float.PositiveInfinity;
      public const float Deg2Rad = (float)(Math.PI / 180);
      public const float Rad2Deg = (float)(180 / Math.PI);
      public static float Sign(float f) => f >= 0 ? 1 : -1;
      public static float Abs(float f) => Math.Abs(f);
      public static float Floor(float f) => (float)Math.Floor(f);
      public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
      public static float Clamp01(float v) => Clamp(v, 0, 1);
   }

   public static class Random
   {
      /// <summary>
      /// Seeded with a fixed 1, so every run draws the same sequence until InitState is called;
      /// Unity seeds its generator differently on each start.
      /// </summary>
      static System.Random rng = new System.Random(1);

      public static void InitState(int seed) => rng = new System.Random(seed);

      // The max is excluded; with max below min the range is (max, min], as in Unity.
      public static int Range(int min, int max)
      {
         if (max > min) return min + rng.Next(max - min);
         if (max < min) return max + 1 + rng.Next(min - max);
         return min;
      }

      /// <summary>
      /// NextDouble stays below 1, so max itself is never returned; Unity's float Range includes
      /// both min and max.
      /// </summary>
      public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
   }
}
