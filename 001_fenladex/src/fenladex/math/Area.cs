/*
 * Builds a closed polygon from this object's children in child order. The 2D vertices use the XZ
 * plane for bounds, intersection and containment tests, and the 3D positions are used to measure
 * and walk the border. The bounds are cached until the vertices are rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

namespace fenladex.math
{
  [ExecuteInEditMode]
  public class Area : MonoBehaviour
  {
    private List<Vector2> verts = new List<Vector2>();
    private List<Vector3> verts3D = new List<Vector3>();
    private Rect boundsCache;
    private bool boundsDirty = true;

    public int GroupId = -1;
    public Color LineColor = Color.white;

    void Start()
    {
      // UpdateArea runs only here, so moving the children later does not change the polygon.
      UpdateArea();

      if (Application.isPlaying)
        for (int i = 0; i < transform.childCount; i++)
          transform.GetChild(i).gameObject.SetActive(false);
    }

    void UpdateArea() 
    {
      verts.Clear();
      int len = transform.childCount;
      for (int i = 0; i < len; i++)
      {
        Vector3 p1 = transform.GetChild(i).position;
        Vector3 p2 = transform.GetChild((i+1)%len).position;

        Debug.DrawLine(p1, p2, LineColor);

        // The 2D vertex takes x and z, so height plays no part in the area tests.
        verts.Add(new Vector2(p1.x, p1.z));
        verts3D.Add(p1);
      }
      boundsDirty = true;
    }

    public List<Vector2> Verts
    {
      get { return verts; }
    }

    public float GetBorderLength3D() 
    {
      int numVerts = verts3D.Count;
      float length = 0;

      for (int i = 0; i < numVerts; i++)
      {
        Vector3 p1 = verts3D[i];
        Vector3 p2 = verts3D[(i+1)%numVerts];

        length += Vector3.Distance(p1, p2);
      }
      return length;
    }

    public Vector3 GetBorderPos3D(float wayPosition) 
    {
      int numVerts = verts3D.Count;
      float cum = 0;

      for (int i = 0; i < numVerts; i++)
      {
        Vector3 p1 = verts3D[i];
        Vector3 p2 = verts3D[(i+1)%numVerts];

        float d = Vector3.Distance(p1, p2);

        // Edges of 3 and 4 with wayPosition 5 give cum 3, then l = (5-3)/4 = 0.5 along the second
        // edge.
        if (cum + d >= wayPosition) 
        {
          // point is between p1 & p2
          float l = (wayPosition - cum) / d;
          return Vector3.Lerp(p1, p2, l);
        }
        else
          cum += Vector3.Distance(p1, p2);

      }
      // Past the total border length, this logs an error and returns Vector3.zero.
      Debug.LogError("wayPosition > than border distance");
      return Vector3.zero;
    }

    public Rect GetBounds()
    {
      if (!boundsDirty)
        return boundsCache;

      float left, right, top, bottom;

      // At least one vertex is required; an empty list makes verts[0] throw.
      left    = verts[0].x;
      right   = verts[0].x;
      top     = verts[0].y;
      bottom  = verts[0].y;

      for (int i = 1; i < verts.Count; i++)
      {
        Vector2 p = verts[i];

        left    = Mathf.Min(p.x, left);
        right   = Mathf.Max(p.x, right);
        top     = Mathf.Min(p.y, top);
        bottom  = Mathf.Max(p.y, bottom);
      }

      boundsDirty = false;
      // Rect y is world z, so vertices (0,2) and (4,5) give Rect(0, 2, 4, 3).
      boundsCache = new Rect(left, top, right - left, bottom - top);
      return boundsCache;
    }

    public int LineVsBorder(Vector2 p1, Vector2 p2)
    { 
      Vector2 d1 = p2 - p1;

      for (int i = 0; i < verts.Count; i++)
      {
        Vector2 p3 = verts[i];
        Vector2 p4 = verts[(i+1) % verts.Count];

        Vector2 d2  = p3 - p4;
        Vector2 d3  = p1 - p3;

        // t is the crossing's fraction along p1→p2 and tn its fraction along the edge, both scaled
        // by the shared denominator dn; comparing them with 0 and dn for either sign of dn avoids
        // division, and the bounds are inclusive.
        float t  = d2.y*d3.x - d2.x*d3.y;

        float dn = d1.y * d2.x - d1.x * d2.y;
        float tn = d1.x * d3.y - d1.y * d3.x;
        float un = dn;

        bool intersects = true;
        // A zero denominator means the segment and edge are parallel or collinear, which never
        // counts as a crossing.
        if (dn == 0 || un == 0) 
        {
          intersects = false;
        }
        else 
        {
          if (dn > 0) 
          {
            if (t < 0 || t > dn) 
              intersects = false;
          }
          else if (t > 0 || t < dn) 
            intersects = false;
          if (intersects) 
          {
            if (un > 0) 
            {
              if (tn < 0 || tn > un) 
                intersects = false;
            }
            else if (tn > 0 || tn < un) 
              intersects = false;
          }
        }
        if (intersects) 
          return i;
      }
      return -1;
    }

    public bool IsPointInArea(Vector2 p)
    {
      Rect r = GetBounds();
      if (p.x < r.xMin || p.x > r.xMax || p.y < r.yMin || p.y > r.yMax)
        return false;

      bool result = false;
      // Even-odd test: j trails i by one vertex, and each edge that straddles p.y and crosses to
      // the right of p flips the result, so an odd count means inside.
      for (int i = 0, j = verts.Count-1; i < verts.Count; j = i++)
      {
        if ((verts[i].y > p.y) != (verts[j].y > p.y) && 
          (p.x < (verts[j].x - verts[i].x) * (p.y - verts[i].y) / (verts[j].y - verts[i].y) + verts[i].x)) 
        {
          result = !result;
        }
      }

      return result;
    }

    public static List<Area> GetAreas(string tag)
    {
      GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);

      List<Area> areas = new List<Area>();
      // A tagged object without an Area adds a null entry.
      foreach (var go in gos)
        areas.Add(go.GetComponent<Area>());

      if (areas.Count == 0)
        Debug.Log("No area found: " + tag);

      return areas;
    }

  }
}
