/*
 * Sets the sibling Text to Key's localized string once at start, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using fenladex;

[RequireComponent(typeof(Text))]
public class LocalizeText : MonoBehaviour {

  public string Key;

  void Start()
  {
    GetComponent<Text>().text = Localization.Get(this.Key);
    this.enabled = false;
  }

}
