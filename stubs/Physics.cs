// Stand-in for UnityEngine's Physics, colliders and Camera: ray tests against axis-aligned boxes and camera projection.
using System;
using System.Linq;

namespace UnityEngine
{
  public abstract class Collider : Behaviour
  {
    public bool isTrigger;

    /// <summary>
    /// The world box: an axis-aligned box scaled by the transform.
    /// </summary>
    public abstract Bounds bounds { get; }

    internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
    {
      Vector3 scale = t.lossyScale;
      Vector3 s = Vector3.Scale(scale, size);
      return new Bounds(t.position + Vector3.Scale(scale, center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
    }

    /// <summary>
    /// The nearest entry into the box within maxDistance; a ray that starts inside does not hit.
    /// </summary>
    public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
      hit = new RaycastHit();
      Bounds b = bounds;
      float near = float.NegativeInfinity, far = float.PositiveInfinity;
      for (int i = 0; i < 3; i++)
      {
        float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
        if (Math.Abs(d) < 1e-8f)
        {
          if (o < lo || o > hi)
            return false;
          continue;
        }
        float t1 = (lo - o) / d, t2 = (hi - o) / d;
        near = Math.Max(near, Math.Min(t1, t2));
        far = Math.Min(far, Math.Max(t1, t2));
      }
      if (near > far || near < 0 || near > maxDistance)
        return false;
      hit.distance = near;
      hit.point = ray.GetPoint(near);
      hit.collider = this;
      if (this is MeshCollider)
        hit.lightmapCoord = new Vector2((hit.point.x - b.min.x) / b.size.x, (hit.point.z - b.min.z) / b.size.z);
      return true;
    }
  }

  public class BoxCollider : Collider
  {
    public Vector3 center;
    public Vector3 size = Vector3.one;

    public override Bounds bounds { get { return WorldBox(transform, center, size); } }
  }

  /// <summary>
  /// Collides as the box around its mesh's vertices.
  /// </summary>
  public class MeshCollider : Collider
  {
    public Mesh sharedMesh;

    public override Bounds bounds { get { return WorldBox(transform, sharedMesh.bounds.center, sharedMesh.bounds.size); } }
  }

  public static class Physics
  {
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
      return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }

    /// <summary>
    /// The nearest hit among enabled colliders of active objects whose layer is in the mask.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
      hitInfo = new RaycastHit();
      bool found = false;
      foreach (Collider c in Engine.Scene.Where(go => (layerMask & (1 << go.layer)) != 0).SelectMany(go => go.components.OfType<Collider>()))
      {
        RaycastHit hit;
        if (c.enabled && c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
        {
          hitInfo = hit;
          found = true;
        }
      }
      return found;
    }
  }

  public class Camera : Behaviour
  {
    public float fieldOfView = 60;
    public bool orthographic;
    public float orthographicSize = 5;

    /// <summary>
    /// The first enabled camera tagged "MainCamera".
    /// </summary>
    public static Camera main
    {
      get { return Engine.Scene.Where(go => go.tag == "MainCamera").SelectMany(go => go.components.OfType<Camera>()).FirstOrDefault(c => c.enabled); }
    }

    /// <summary>
    /// x and y run 0..1 across the view; z is the distance in front of the camera.
    /// </summary>
    public Vector3 ViewportToWorldPoint(Vector3 v)
    {
      float h = orthographic ? orthographicSize : v.z * (float) Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
      float w = h * Screen.width / Screen.height;
      return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * w, (v.y * 2 - 1) * h, v.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
      return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }

    public Ray ScreenPointToRay(Vector3 p)
    {
      Vector3 origin = orthographic ? ScreenToWorldPoint(new Vector3(p.x, p.y, 0)) : transform.position;
      return new Ray(origin, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - origin);
    }
  }
}
