/*
 * Moves the object toward negative z each frame by WallManager.TravelSpeed, which already includes
 * deltaTime. If DestroyWhenLeaving is set, it destroys the object once past z -10.
 */
using UnityEngine;

public class Traveller : MonoBehaviour {

	public bool DestroyWhenLeaving = false;
	private WallManager wallManager;

	void Start(){
		wallManager = Dependencies.Get<WallManager> ();
	}

	void Update () {
		float travelSpeed = wallManager.TravelSpeed;
		transform.position += - Vector3.forward * travelSpeed;

		if (DestroyWhenLeaving) {
			if (transform.position.z < -10){
				Destroy(this.gameObject);
			}
		}
	}
}
