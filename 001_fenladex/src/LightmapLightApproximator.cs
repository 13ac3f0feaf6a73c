using UnityEngine;
using System.Collections.Generic;
using fenladex;
using Promises;

/// <summary>
/// Scales lights by the brightness of the baked lightmap below the ray origins, so dynamic lights
/// follow baked light and shadow.
/// </summary>
public class LightmapLightApproximator : MonoBehaviour 
{
  public List<Light> lights; // affected lights
  public List<Transform> rayCasterTransforms; // provide the start points of the rays

  public Vector3 rayDirection = new Vector3(0, -1, 0); // direction of fixed (not-visible) ray
  public float rayMaxDistance = 3f; // max length to get from ray-cast (range where lightmap still has influence)
  public LayerMask mask = -1; // mask which objects are influenced by the lightmap

  public float intensityMultip = 1; // additional option to change the light-strength lightmap has on lights

  public float fadeSpeed = 4f; // smooting speed
  public Color avgLight; // resulting average lightmap color based on all rays

  private float _lightmapIntensity = 1;
  private List<float> _originalIntensities; // intensities of lights, assigned at startup

  
  void Start () 
  {
    // Recorded once so each frame scales from the original values instead of compounding.
    _originalIntensities = new List<float>();
    for (int i = 0; i < lights.Count; i++)
      _originalIntensities.Add(lights[i].intensity);
  }
  
  void Update () 
  {   
    avgLight = Color.black;
    int hit = 0;

    for (int i = 0; i < rayCasterTransforms.Count; i++)
    {
      RaycastHit hitInfo;
      if (Physics.Raycast(rayCasterTransforms[i].position, rayDirection, out hitInfo, rayMaxDistance, mask)) // if hit
      {
        // RaycastHit.lightmapCoord only carries values for mesh colliders, hence the MeshCollider
        // requirement.
        MeshCollider mc = hitInfo.collider as MeshCollider;
        Renderer r = hitInfo.collider.GetComponent<Renderer>();

        // check if object is not null and has a lightmap-index (= lightmap light affects it)
        // 255 = no lightmap, 254 = lightprobes
        if (r != null && mc != null && r.lightmapIndex < 250)
        {
          LightmapData lightmap = LightmapSettings.lightmaps[r.lightmapIndex]; 
          Texture2D tex = lightmap.lightmapFar; // choose between lightmapFar & lightmapNear
          
          Vector2 uv = hitInfo.lightmapCoord; // get uv-coordinate at given position
          // lightmapCoord runs 0..1 and is scaled to pixels. Example: (0.5, 0.25) on a 1024×1024
          // map reads pixel (512, 256). GetPixel needs a readable texture.
          uv.x *= tex.width;
          uv.y *= tex.height;
          
          Color color = tex.GetPixel((int) uv.x, (int) uv.y);
          avgLight += color;
          hit++;
        }

      }
    }

    // When no ray hits, the lights keep their last intensity.
    if (hit > 0)
    {
      avgLight /= hit; // set average color (~ lightmap light strength)
      // Moves fadeSpeed·deltaTime of the gap per frame, e.g. about 0.067 at speed 4 and 60 fps.
      // Lerp clamps the factor at 1, so very slow frames jump straight to the target.
      _lightmapIntensity = Mathf.Lerp(_lightmapIntensity, avgLight.grayscale, fadeSpeed * Time.deltaTime); // smoothen change

      for (int i = 0; i < lights.Count; i++) // adjust intensities of lights accordingly
        lights[i].intensity = _originalIntensities[i] * (_lightmapIntensity) * intensityMultip;
    }
  }

}
