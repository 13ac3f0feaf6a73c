/*
 * Tints a UI border image that fades in with distance and flashes white on a power-up pickup.
 * PowerUpCollected sets RGB to 1, and Update then decays each channel by 10% per frame toward
 * black.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BorderControl : MonoBehaviour
{
	private Image image;
	private WallManager wallManager;
	private Color color;

	private void Awake ()
	{
		Dependencies.Set<BorderControl> (this);
	}

	private void Start ()
	{
		image = GetComponent<Image> ();
		wallManager = Dependencies.Get<WallManager> ();
		color = Color.black;
	}

	public void PowerUpCollected ()
	{
		color.r = color.b = color.g = 1;
	}

	private void Update ()
	{
		var dist = wallManager.DistanceTraveled;
		// Alpha is 0 up to a distance of 20 and reaches 1 at 220; for example, 120 gives 0.5.
		float v = Mathf.Clamp01 ((dist - 20) * 0.005f);

		// The decay is per frame, so the flash fades faster at higher frame rates.
		color.r *= 0.9f;
		color.g *= 0.9f;
		color.b *= 0.9f;
		color.a = v;
		image.color = color;
	}
}
