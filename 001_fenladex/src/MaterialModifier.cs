/*
 * Sets the texture tiling on this renderer's own material instance once at start, then removes
 * this component.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MaterialModifier : MonoBehaviour {

  public Vector2 TextureScale = new Vector2(1,1);

  void Start () 
  {
    GetComponent<Renderer>().material.mainTextureScale = TextureScale;
    Destroy(this);
  }
}
