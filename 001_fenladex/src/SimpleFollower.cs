using UnityEngine;

public class SimpleFollower : MonoBehaviour {

  public Transform target;
  public float moveSpeed = 1;
  public float rotationSpeed = 1;
  public float targetRotationOffset = 0;

  private float _rotationOffset = 0;
  public float skipDistance = 100; // if distance is higher, then object will just move to target instantly

  public bool FollowRotation = true;

  protected virtual void Start()
  {
  }

  /// <summary>
  /// LateUpdate lets the target finish moving this frame first.
  /// </summary>
  protected virtual void LateUpdate()
  {
    // if distance is too large then move instantly, because it could be a teleport & respawn
    if (Vector3.Distance(target.position, transform.position) > skipDistance)
      transform.position = target.position;

    _rotationOffset = targetRotationOffset;
    // Closes moveSpeed·deltaTime of the gap per frame, e.g. about 1.7% at speed 1 and 60 fps,
    // which gives an easing approach.
    transform.position += (target.position-transform.position) * moveSpeed * Time.deltaTime;

    if (FollowRotation)
    {
      Quaternion ang = target.rotation;
      Vector3 angles = ang.eulerAngles;
      // The offset is in radians and is added around the y axis on top of the target's rotation.
      // rotate() accumulates it.
      angles.y += _rotationOffset * Mathf.Rad2Deg;
      ang = Quaternion.Euler(angles);

      transform.rotation = Quaternion.Lerp(transform.rotation, ang, rotationSpeed * Time.deltaTime);
    }
  }

  public void rotate(float angle) 
  {
    targetRotationOffset += angle;
  }

}
