/*
 * Holds a pickup's speed-reduction settings and a Collected flag. Collect only sets the flag;
 * WallManager applies the effect and destroys the object.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	public float SpeedSlowDown = 2f;
	public float EffectDescreasePerPickup = 0.2f;
	public float MinEffect = 0.5f;

	public bool Collected { get; private set; }
	// Use this for initialization
	void Start () {
	
	}
	
	public void Collect(){
		this.Collected = true;
	}
}
