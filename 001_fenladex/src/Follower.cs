/*
 * Every frame, optionally copies the target's world position plus a fixed offset and its local or
 * world rotation onto this object; the target must be assigned.
 */
using UnityEngine;

public class Follower : MonoBehaviour {

  public Transform target;

  public bool followPosition;
  public bool followRotation;
  public bool localRotation;

  public Vector3 positionOffset = new Vector3();

  void Start ()
  {
	}
	
	void Update () 
  {
    if (followPosition)
      transform.position = target.position + positionOffset;

    if (followRotation)
    {
      if (localRotation)
        transform.localRotation = target.localRotation;
      else
        transform.rotation = target.rotation;
    }
	}
}
