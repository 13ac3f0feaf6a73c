/*
 * Shifts and then scales this mesh's UVs once in Start, then disables the component.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
public class UVModifier : MonoBehaviour {

    public Vector2 Move = new Vector2(0, 0);
    public Vector2 Scale = new Vector2(1, 1);

    // Use this for initialization
    void Start () {
        MeshFilter filter = GetComponent<MeshFilter>();

        Vector2[] uvs = filter.mesh.uv;
        for(int i=0;i<uvs.Length;i++) {
            // Example: uv (0.5,0.5) with Move (0.5,0) and Scale (2,1) becomes (2,0.5).
            uvs[i] += Move;
            uvs[i].x *= Scale.x;
            uvs[i].y *= Scale.y;
        }
        filter.mesh.uv = uvs;

        this.enabled = false;
    }
}
