// Stand-in for UnityEngine's maths types: vectors, quaternions, colours, rects, bounds, rays, curves, Mathf, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero { get { return new Vector2(0, 0); } }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
  }

  public struct Vector3
  {
    public float x, y, z;

    public Vector3(float x, float y, float z = 0)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

    /// <summary>
    /// Any index other than 0 or 1 reads z in this stub, and the indexer has no setter; Unity
    /// throws IndexOutOfRangeException for an index outside 0 to 2 and also lets you assign through
    /// the indexer.
    /// </summary>
    public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float) Math.Sqrt(sqrMagnitude); } }
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

    public void Normalize()
    {
      this = normalized;
    }

    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
    public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
    public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    public static Vector3 operator *(float f, Vector3 a) { return a * f; }
    public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
  }

  public struct Vector4
  {
    public float x, y, z, w;

    public Vector4(float x, float y, float z = 0, float w = 0)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }
  }

  public struct Quaternion
  {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    /// <summary>
    /// Rotates z degrees around z, then x around x, then y around y.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z)
    {
      return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
    }

    public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

    static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
      double h = degrees * Mathf.Deg2Rad / 2;
      float s = (float) Math.Sin(h);
      return new Quaternion(ax * s, ay * s, az * s, (float) Math.Cos(h));
    }

    public Vector3 eulerAngles
    {
      get
      {
        float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
        double ex = Math.Asin(sx), ey, ez = 0;
        if (Math.Abs(sx) < 0.9999f)
        {
          ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
          ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
        }
        else
          ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
        return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
      }
    }

    static float Wrap(double radians)
    {
      float d = (float) (radians * Mathf.Rad2Deg) % 360;
      return d < 0 ? d + 360 : d;
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
      t = Mathf.Clamp01(t);
      float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
      var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
      float m = (float) Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
      return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    /// <summary>
    /// The rotation whose forward is the given direction, with its up as close to up as possible.
    /// </summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
      Vector3 f = forward.normalized;
      if (f.sqrMagnitude == 0)
        return identity;
      Vector3 r = Vector3.Cross(up, f).normalized;
      if (r.sqrMagnitude == 0)
        r = Vector3.Cross(Vector3.forward, f).normalized;
      Vector3 u = Vector3.Cross(f, r);
      float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
      float trace = m00 + m11 + m22;
      if (trace > 0)
      {
        float s = (float) Math.Sqrt(trace + 1) * 2;
        return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4);
      }
      if (m00 > m11 && m00 > m22)
      {
        float s = (float) Math.Sqrt(1 + m00 - m11 - m22) * 2;
        return new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
      }
      if (m11 > m22)
      {
        float s = (float) Math.Sqrt(1 + m11 - m00 - m22) * 2;
        return new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s);
      }
      float s2 = (float) Math.Sqrt(1 + m22 - m00 - m11) * 2;
      return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, s2 / 4, (m10 - m01) / s2);
    }

    public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
      return new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      var u = new Vector3(q.x, q.y, q.z);
      Vector3 t = 2 * Vector3.Cross(u, v);
      return v + q.w * t + Vector3.Cross(u, t);
    }
  }

  public struct Color
  {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color black { get { return new Color(0, 0, 0); } }
    public static Color white { get { return new Color(1, 1, 1); } }
    public static Color red { get { return new Color(1, 0, 0); } }
    public static Color green { get { return new Color(0, 1, 0); } }
    public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }

    public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }

    public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
    public static Color operator *(Color x, float f) { return new Color(x.r * f, x.g * f, x.b * f, x.a * f); }
    public static Color operator /(Color x, float f) { return new Color(x.r / f, x.g / f, x.b / f, x.a / f); }
  }

  public struct Rect
  {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    public float xMin { get { return x; } }
    public float xMax { get { return x + width; } }
    public float yMin { get { return y; } }
    public float yMax { get { return y + height; } }
  }

  public struct Bounds
  {
    public Vector3 center, extents;

    public Bounds(Vector3 center, Vector3 size)
    {
      this.center = center;
      extents = size / 2;
    }

    public Vector3 size { get { return extents * 2; } }
    public Vector3 min { get { return center - extents; } }
    public Vector3 max { get { return center + extents; } }

    /// <summary>
    /// Intersects is internal in this stub, so game code outside this assembly cannot call it; in
    /// Unity, Bounds.Intersects is public.
    /// </summary>
    internal bool Intersects(Bounds o)
    {
      return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    }
  }

  public struct Ray
  {
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
      this.origin = origin;
      this.direction = direction.normalized;
    }

    public Vector3 GetPoint(float distance) { return origin + direction * distance; }
  }

  public struct RaycastHit
  {
    public Vector3 point;
    public float distance;
    public Collider collider;
    public Vector2 lightmapCoord;
  }

  public struct LayerMask
  {
    public int value;

    public static implicit operator int(LayerMask m) { return m.value; }
    public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
  }

  public struct Keyframe
  {
    public float time, value;

    public Keyframe(float time, float value)
    {
      this.time = time;
      this.value = value;
    }
  }

  /// <summary>
  /// Linear between keys, held outside them.
  /// </summary>
  public class AnimationCurve
  {
    private readonly List<Keyframe> keys = new List<Keyframe>();

    public AnimationCurve(params Keyframe[] keys)
    {
      this.keys.AddRange(keys);
      this.keys.Sort((p, q) => p.time.CompareTo(q.time));
    }

    public float Evaluate(float time)
    {
      if (keys.Count == 0)
        return 0;
      if (time <= keys[0].time)
        return keys[0].value;
      for (int i = 1; i < keys.Count; i++)
        if (time <= keys[i].time)
          return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
      return keys[keys.Count - 1].value;
    }
  }

  public static class Mathf
  {
    public const float Deg2Rad = (float) (Math.PI / 180);
    public const float Rad2Deg = (float) (180 / Math.PI);

    public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
    public static float Clamp01(float v) { return Clamp(v, 0, 1); }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static float Abs(float v) { return Math.Abs(v); }
    public static int FloorToInt(float v) { return (int) Math.Floor(v); }
  }

  public static class Random
  {
    private static System.Random random = new System.Random();

    /// <summary>
    /// (stand-in) Makes the draws repeat, for tests.
    /// </summary>
    public static void InitState(int seed)
    {
      random = new System.Random(seed);
    }

    /// <summary>
    /// NextDouble never returns 1, so value stays below 1 and Range stays below max in this stub;
    /// Unity's Random.value and its float Range include both ends.
    /// </summary>
    public static float value { get { return (float) random.NextDouble(); } }

    public static float Range(float min, float max) { return min + (max - min) * value; }
  }
}
