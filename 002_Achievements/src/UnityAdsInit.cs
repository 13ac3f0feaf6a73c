/*
 * Initialises the ads SDK on Android when ads are supported, with precaching on and test mode off.
 * It then sets ShowUnityAds, which Game.RestartGame checks before showing an ad.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class UnityAdsInit : MonoBehaviour
{
	/// <summary>
	/// Stays false on every other platform and when ads are unsupported.
	/// </summary>
	public static bool ShowUnityAds{ get; private set; }
	private void Awake()
	{
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			bool isTestMode = false;
			if (Application.platform == RuntimePlatform.Android)
			{
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", isTestMode);
				Debug.Log("Init ads for android");
				ShowUnityAds = true;
			}
			else
			{
				Debug.Log("UnityAds - Platform not supported");
			}
		} else {
			Debug.Log("UnityAds - Platform not supported");
		}
	}
}
