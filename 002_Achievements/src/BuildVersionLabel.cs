/*
 * Shows Version, a dot, then the integer read from the "buildVersion" text resource, e.g.
 * "0.1.57"; the text must parse as a whole number.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class BuildVersionLabel : MonoBehaviour {

	public string Version = "0.1";
	
	// Use this for initialization
	void Start () {
		TextAsset asset = Resources.Load("buildVersion") as TextAsset;
		int verCode = System.Convert.ToInt32(asset.ToString());
		GetComponent<Text>().text = Version+"."+verCode;
	}
}
