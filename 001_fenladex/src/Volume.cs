/*
 * Describes a box centered on this object's position, with localScale as its half-size on each
 * axis. It returns the box's corners and random points inside it, and runs in the editor too. Any
 * type other than Box throws NotSupportedException.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Volume : MonoBehaviour {

    public enum VolumeType {
        Box = 0,
    }

    public VolumeType Type;

    void Start() {
    }

    /// <summary>
    /// The minimum available position in the volume.
    /// </summary>
    public Vector3 Min {
        get
        {
            // localScale acts as the half-size, so scale (1,2,3) at the origin gives Min
            // (-1,-2,-3) and Max (1,2,3); rotation is not applied.
            Vector3 bounds = transform.localScale;
            Vector3 min = new Vector3();
            if (Type==VolumeType.Box) {
                min.x = -bounds.x;
                min.y = -bounds.y;
                min.z = -bounds.z;
                return min + transform.position;
            }
            // Reached only for a VolumeType value other than Box.
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// The maximum available position in the volume.
    /// </summary>
    public Vector3 Max
    {
        get
        {
            Vector3 bounds = transform.localScale;
            Vector3 max = new Vector3();
            if (Type == VolumeType.Box) {
                max.x = bounds.x;
                max.y = bounds.y;
                max.z = bounds.z;
                return max + transform.position;
            }
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Get a random point that's inside the volume.
    /// </summary>
    public Vector3 RandomPointInVolume() {
        Vector3 bounds = transform.localScale;
        Vector3 pos = new Vector3();
        if (Type == VolumeType.Box) {
            // Each axis is drawn independently and uniformly, so points spread evenly through the
            // box.
            pos.x = Random.Range(-bounds.x,bounds.x);
            pos.y = Random.Range(-bounds.y,bounds.y);
            pos.z = Random.Range(-bounds.z,bounds.z);
            return pos + transform.position;
        }
        throw new System.NotSupportedException();
    }
}
