/*
 * After Delay seconds of scaled time, destroys the chosen component outright, then switches this
 * script off.
 */
using UnityEngine;
using fenladex;
using System.Collections.Generic;
using System.Collections;

public class DisableComponent : MonoBehaviour {

  public Component ComponentToBeDisabled;
  public float Delay = 0.5f;

  IEnumerator Start()
  {
    yield return new WaitForSeconds(Delay);
    Destroy(ComponentToBeDisabled);
    this.enabled = false;
  }

}
