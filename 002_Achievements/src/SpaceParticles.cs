/*
 * Each frame sets the particles' start speed to the negated TravelSpeed divided by this frame's
 * deltaTime.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class SpaceParticles : MonoBehaviour
{
	private ParticleSystem particles;
	private WallManager wallManager;

	private void Start ()
	{
		particles = GetComponent<ParticleSystem> ();
		wallManager = Dependencies.Get<WallManager> ();
	}
	
	private void Update ()
	{
		particles.startSpeed = -wallManager.TravelSpeed / Time.deltaTime;
	}
}
