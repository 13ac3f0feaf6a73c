/*
 * Each frame advances a distance counter by 4 per second and samples two colors from fixed
 * ColorMap rows. The background column moves forward at BackgroundSpeed and the grid column
 * backward at GridSpeed. Both colors and a horizontal texture scroll are written to
 * BackgroundMaterial.
 */
using UnityEngine;

public class MenuFx : MonoBehaviour
{
	
	public Texture2D ColorMap;
	public Color BackgroundColor;
	public Color GridColor;
	public Material BackgroundMaterial;
    public int BackgroundColorMapY = 80;
    public int GridColorMapY = 120;
	public float BackgroundSpeed =1;
	public float GridSpeed = 2;
	
	private float dist =0;
	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{
		dist += Time.deltaTime * 4.0f;
		int dx = (int)(dist * BackgroundSpeed);
		// The column wraps around the map width, e.g. 300 on a 256-wide map samples column 44.
		dx = dx % ColorMap.width;
		BackgroundColor = ColorMap.GetPixel(dx, BackgroundColorMapY);
		BackgroundMaterial.color = BackgroundColor;

		dx = (-(int)(dist * GridSpeed) + 64 + 256);
		dx = dx % ColorMap.width;
		GridColor = ColorMap.GetPixel(dx, GridColorMapY);
		
		BackgroundMaterial.SetColor("_Color2", GridColor);
		BackgroundMaterial.SetVector("_Tex2Scroll", new Vector4(-dist*.08f, 0)); 
	}
}
