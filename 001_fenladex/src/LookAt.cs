/*
 * Each frame turns this object to face Target, or the main camera if chosen, optionally facing
 * directly away.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

  public Transform Target;
  public bool UserMainCamera = false;
  public bool Reverse = false;

  void Start () 
  {
    if (UserMainCamera)
      Target = Camera.main.transform;
  }

  void Update () 
  {
    transform.LookAt(Target);
    if (Reverse)
      transform.forward = -transform.forward;
  }

}
