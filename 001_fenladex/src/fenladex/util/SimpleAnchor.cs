/*
 * Pins this object to an edge or the centre of the main camera's view, or CameraOverride's if set.
 * The viewport corners are projected into the world, x and y snap to the chosen alignment, and
 * Offset is added. It also runs in edit mode, and in play it stops after Start unless
 * UpdateEachFrame is set. With no camera, the position is left unchanged.
 */
using UnityEngine;

namespace fenladex.util
{
  [ExecuteInEditMode]
  public class SimpleAnchor : MonoBehaviour
  {
    public enum Align 
    {
      Min, 
      Center,
      Max
    }

    public Align Horizontal;
    public Align Vertical;
    public Vector3 Offset;

    [Header("Optional")]
    public Camera CameraOverride;

    public bool UpdateEachFrame = false;

    void Start()
    {
      UpdatePos();

      if (!UpdateEachFrame && Application.isPlaying)
        enabled = false;
    }

    private void UpdatePos()
    {
      // The viewport depth is measured from the camera, so using world z matches the object's
      // plane only when the camera sits at z 0 facing +z.
      float distanceToCamera = this.transform.position.z;

      Camera cam = Camera.main;
      if (CameraOverride != null)
        cam = CameraOverride;

      if (cam == null)
        return;

      Vector3 min = cam.ViewportToWorldPoint (new Vector3 (0,0,distanceToCamera));
      Vector3 max = cam.ViewportToWorldPoint (new Vector3 (1,1,distanceToCamera));

      Vector3 pos = this.transform.position;

      // horizontal
      if (Horizontal == Align.Min) 
        pos.x = min.x;
      else if (Horizontal == Align.Center)
        pos.x = (min.x + max.x) / 2;
      else  // Horizontal == Align.Max
        pos.x = max.x;

      // Vertical
      if (Vertical == Align.Min) 
        pos.y = min.y;
      else if (Vertical == Align.Center)
        pos.y = (min.y + max.y) / 2;
      else  // Vertical == Align.Max
        pos.y = max.y;

      transform.position = pos + Offset;
    }

    void Update()
    {
      UpdatePos();
    }

  }

}
