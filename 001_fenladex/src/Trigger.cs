/*
 * Sets Triggered when any collider enters this trigger; nothing here clears it.
 */
using UnityEngine;

[RequireComponent (typeof (Collider))]
public class Trigger : MonoBehaviour {

    public bool Triggered = false;

	void OnTriggerEnter(Collider other) {
        Triggered = true;
    }
}
