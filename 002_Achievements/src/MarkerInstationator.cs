/*
 * Places Count distance markers Interval apart along z and reuses them. When the front marker
 * falls behind z -10, it jumps Count*Interval ahead, is relabeled with the travelled distance plus
 * its new z, and moves to the back of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarkerInstationator : MonoBehaviour
{
	public GameObject MarkerPrefab;
	public int Count = 10;
	public float Interval = 5f;
	private List<GameObject> markers;


	void Start ()
	{
		markers = new List<GameObject> ();
		for (int i = 0; i < Count; i++) {
			GameObject go = GameObject.Instantiate (MarkerPrefab)as GameObject;
			go.transform.parent = this.transform;
			go.transform.localPosition = new Vector3 (0, 0, i * Interval);
			TextMesh txtL = go.GetComponentInChildren<TextMesh> ();
			txtL.text = go.transform.position.z.ToString ("N0");
			markers.Add (go);
		}
		
	}


	void Update ()
	{
		// Only the first marker is checked each frame. With the defaults of 10 markers 5 apart, a
		// marker at -10.2 moves to 39.8.
		if (markers [0].transform.position.z < -10) {
			GameObject go = markers [0];
			go.transform.position += Vector3.forward * Count * Interval;
			go.GetComponentInChildren<TextMesh> ().text = (Dependencies.Get<WallManager> ().DistanceTraveled + go.transform.position.z).ToString ("N0");
			markers.RemoveAt (0);
			markers.Add (go);
		}
	}
}
