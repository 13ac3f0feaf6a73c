/*
 * Snaps this object's world position onto the target's every frame.
 */
using UnityEngine;

public class PositionFollower : MonoBehaviour {

  public Transform target;

	void Start () 
  {
	}

	void Update () 
  {
    transform.position = target.position;
	}
}
