/*
 * Drives the background, wall and grid colours from a colour-map texture, sampling a column that
 * moves with distance traveled. Each layer reads its own row at its own speed, starts at a
 * different column offset, and wraps at the map width. Glow and grid alpha also fade in with
 * distance, and the background's second texture scrolls.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
	public Material BackgroundMaterial;
	public Material WallMaterial;
	public Texture2D ColorMap;

	public Color BackgroundColor;
	public Color WallColor;
	public Color GridColor;

	public int BackgroundColorMapY = 1;
	public int WallColorMapY = 1;
	public int GridColorMapY = 1;

	public float BackgroundSpeed = 2;
	public float WallSpeed = 3;
	public float GridSpeed = 3;

	private WallManager wallManager;

	// Use this for initialization
	void Start ()
	{
		wallManager = Dependencies.Get<WallManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		var dist = wallManager.DistanceTraveled;

		var colorMapPos = (int)(dist*BackgroundSpeed);
		// Wraps to the texture width; for example, width 512 and position 600 give 88.
		colorMapPos %= ColorMap.width;
		BackgroundColor = ColorMap.GetPixel (colorMapPos, BackgroundColorMapY);
		BackgroundMaterial.color = BackgroundColor;

		colorMapPos = (int)(dist * WallSpeed) + 128 + 64;
		colorMapPos %= ColorMap.width;
		WallColor = ColorMap.GetPixel (colorMapPos, WallColorMapY);
		WallMaterial.SetColor ("_Color", WallColor);
		// The glow reaches full white at a distance of 100.
		Color col = Color.white*Mathf.Clamp01(dist*0.01f);
		WallMaterial.SetColor ("_GlowMul", col);

		// The grid moves the other way. C# % keeps the sign, so once dist*GridSpeed exceeds 320
		// the column is negative and is handled by the texture's wrap mode.
		colorMapPos = -(int)(dist * GridSpeed) + 64 + 256;
		colorMapPos %= ColorMap.width;

		// Uses the same 20-to-220 ramp as BorderControl.
		float alpha = Mathf.Clamp01((dist-20)*0.005f);

		GridColor = ColorMap.GetPixel (colorMapPos, GridColorMapY);
		GridColor *= alpha;

		BackgroundMaterial.SetColor ("_Color2", GridColor);

		// use this value for the background scroll: dist*0.08f;
		BackgroundMaterial.SetVector ("_Tex2Scroll", new Vector4 (0, -dist*0.08f));
	}
}
