/*
 * Stretches a wall along z to a given length. The Length setter lazily caches the original
 * vertices, resizes the box collider, and pushes vertices with positive z forward and the rest
 * backward.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(BoxCollider))]
public class Wall : MonoBehaviour {

	public enum WallType{
		Left, Center, Right
	}

	public WallType Type;

	private float length = 1.0f;
	MeshFilter meshFilter;
	BoxCollider collider;
	Vector3[] orgVerts;

	void Start () {

		// Length may be set before Start runs, so Init happens on whichever comes first.
		if (meshFilter == null)
			Init ();
	}

	private void Init(){
		collider = GetComponent<BoxCollider> ();
		meshFilter = GetComponent<MeshFilter> ();
		orgVerts = meshFilter.mesh.vertices;

	}

	public float Length{
		get { return length;}
		set { 
			length = value; 
			if (meshFilter == null)
				Init ();

			collider.size = new Vector3 (1.0f, 1.0f, value);
			Vector3[] verts = new Vector3[orgVerts.Length];
			orgVerts.CopyTo (verts, 0);

			for (int i = 0; i < verts.Length; i++) {
				if (verts[i].z > 0){
					// Each side moves by Length/2 - 0.5, so a mesh spanning -0.5..0.5 becomes
					// -2..2 at Length 4, matching the collider's z size.
					verts[i].z += value * .5f -0.5f;
				}
				else {
					verts[i].z -= value * .5f-0.5f;
				}
			}
			meshFilter.mesh.vertices = verts;
			meshFilter.mesh.RecalculateBounds();
		}
	}
}
