/*
 * Jitters the camera around its starting position once the run passes StartShakingAt. The strength
 * grows by ShakeIncrease per unit of distance, up to MaxShake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public float StartShakingAt = 300;
	public float MaxShake = 4;
	public float ShakeIncrease = 0.01f;

	private Vector3 orgPos;
	private WallManager wallMan;

	// Use this for initialization
	void Start ()
	{
		orgPos = transform.position;
		wallMan = Dependencies.Get<WallManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Updates stop once Game slows time to near zero, so the last offset stays in place.
		if (wallMan.DistanceTraveled > StartShakingAt && Time.timeScale > 0.1f)
		{
			// For example, at a distance of 500 with the defaults, (500-300)*0.01 = 2.
			float amount = (wallMan.DistanceTraveled - StartShakingAt)*ShakeIncrease;
			amount = Mathf.Clamp (amount, 0, MaxShake);

			// Random.value lies in 0..1, so each axis is offset only in the positive direction.
			// The position is rebuilt from orgPos each frame, so it does not drift.
			transform.position = orgPos + new Vector3 (Random.value, Random.value, Random.value) * amount;
		}
	}

}
