/*
 * Stops the attached particle system after Delay seconds of scaled time, then disables itself.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemStopper : MonoBehaviour {

  public float Delay = 1f;
	// Use this for initialization
	IEnumerator Start () 
  {
    yield return new WaitForSeconds(Delay);
    GetComponent<ParticleSystem>().Stop();
    this.enabled = false;
	}
}
