/*
 * Spawns pooled impact effects. Start fills a pool with two instances of the prefab. SpawnImpact
 * takes the next instance, restarts its Scaler, and faces it toward negative x on the right side
 * and positive x on the left.
 */
using UnityEngine;
using fenladex.util;

public class FxManager : MonoBehaviour
{
	public GameObject ImpactFXPrefab;
	private ObjectPool<GameObject> impactPool;

	private void Awake()
	{
		Dependencies.Set<FxManager> (this);
	}

	private void Start ()
	{
		impactPool = new ObjectPool<GameObject> (2);
		impactPool.FillWithPrefab (ImpactFXPrefab, transform);
	}
	
	private void Update ()
	{
	}

	public void SpawnImpact(Vector3 pos)
	{
		var inst = impactPool.Next ();
		inst.transform.position = pos;
		inst.GetComponent<Scaler> ().Restart ();
		if (pos.x > 0)
			inst.transform.forward = -Vector3.right;
		else
			inst.transform.forward = Vector3.right;
	}
}
