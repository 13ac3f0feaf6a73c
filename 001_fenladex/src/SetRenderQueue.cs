/*
 * Sets the mesh material's render queue to the chosen band plus OrderAdd once at start, then
 * removes itself; Middle with 5 gives 1005.
 */
using UnityEngine;

[RequireComponent(typeof (MeshRenderer))]
public class SetRenderQueue : MonoBehaviour {

  public enum RenderQueue 
  {
    Background  = 0,
    Middle      = 1000,
    Foreground  = 4000,
    OnTop       = 8000,
  }

  public int OrderAdd;
  public RenderQueue Order;

  void Start () 
  {
    GetComponent<MeshRenderer>().material.renderQueue = (int) Order + OrderAdd;
    Destroy(this);
  }

}
