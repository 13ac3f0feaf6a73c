/*
 * Deactivates the whole game object in Awake when the running player is iOS, Android or WP8 and
 * the matching flag is set; every other platform leaves it active.
 */
using UnityEngine;
using fenladex;

public class DisableForPlatform : MonoBehaviour {

  public bool DisableForIOS;
  public bool DisableForAndroid;
  public bool DisableForWP8;

  void Awake () 
  {
    if (Application.platform == RuntimePlatform.IPhonePlayer && DisableForIOS)
      gameObject.SetActive(false);
    if (Application.platform == RuntimePlatform.Android && DisableForAndroid)
      gameObject.SetActive(false);
    if (Application.platform == RuntimePlatform.WP8Player && DisableForWP8)
      gameObject.SetActive(false);
  }
}
