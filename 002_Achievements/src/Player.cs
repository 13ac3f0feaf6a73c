/*
 * Registers itself in Dependencies. Any key press or a single touch beginning flips the Jumper
 * direction, and tail particle emission grows with travelled distance.
 */
using UnityEngine;

[RequireComponent(typeof(Jumper))]
public class Player : MonoBehaviour
{

	private WallManager wallManager;

	public ParticleSystem TailParticles;
	public float MaxEmission = 50f;
	public float MaxIncreaseScale = 0.5f;
	private Jumper jumper;


	void Awake ()
	{
		Dependencies.Set (this);
	}

	void Start ()
	{
		jumper = GetComponent<Jumper> ();
		wallManager = Dependencies.Get<WallManager> ();
	}

	void Update ()
	{
		//Input
		if (Input.anyKeyDown || (Input.touchCount == 1 && Input.touches [0].phase == TouchPhase.Began)) {
			jumper.ChangeDirection ();
		}
		
		// Emission stays 0 for the first 10 units, then rises by MaxIncreaseScale per unit up to
		// MaxEmission; at distance 50 with defaults it is (50-10)*0.5 = 20.
		float scale = (wallManager.DistanceTraveled - 10);
		scale *= MaxIncreaseScale;
		scale = Mathf.Clamp (scale, 0, MaxEmission);
		TailParticles.emissionRate = scale;
	}



}
