// Stand-in for UnityEngine.Transform and RectTransform: a real hierarchy of local positions, rotations and scales.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Transform : Component
  {
    [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
    [NonSerialized] private Transform parentTransform;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent
    {
      get { return parentTransform; }
      set { SetParent(value, true); }
    }

    public void SetParent(Transform value, bool worldPositionStays)
    {
      Vector3 pos = position, scale = lossyScale;
      Quaternion rot = rotation;
      if (parentTransform != null)
        parentTransform.children.Remove(this);
      parentTransform = value;
      if (value != null)
        value.children.Add(this);
      if (!worldPositionStays)
        return;
      position = pos;
      rotation = rot;
      Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
      localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
    }

    public Vector3 TransformPoint(Vector3 p)
    {
      Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
      return parent == null ? local : parent.TransformPoint(local);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
      Vector3 local = (Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition));
      return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
    }

    public Vector3 position
    {
      get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
      set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
      get { return parent == null ? localRotation : parent.rotation * localRotation; }
      set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
    }

    public Vector3 lossyScale
    {
      get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
    }

    public Vector3 forward
    {
      get { return rotation * Vector3.forward; }
      set { rotation = Quaternion.LookRotation(value); }
    }

    public int childCount { get { return children.Count; } }

    public Transform GetChild(int index) { return children[index]; }

    /// <summary>
    /// A direct child by name, or null.
    /// </summary>
    public Transform FindChild(string name)
    {
      // Only direct children match here; Unity's Find and FindChild also take a path of names
      // joined by '/'.
      return children.Find(c => c.name == name);
    }

    public void SetAsLastSibling()
    {
      if (parent == null)
        return;
      parent.children.Remove(this);
      parent.children.Add(this);
    }

    public void LookAt(Transform target)
    {
      rotation = Quaternion.LookRotation(target.position - position);
    }
  }

  public class RectTransform : Transform
  {
    /// <summary>
    /// Kept apart from localPosition here; in Unity the two are linked, and setting this moves the
    /// transform.
    /// </summary>
    public Vector2 anchoredPosition;
  }
}
