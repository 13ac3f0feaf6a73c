/*
 * Logs URL and opens it through Application.OpenURL each time the sibling Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class URLOnClick : MonoBehaviour {
    public string URL = "";

	// Use this for initialization
	void Start () {
	    GetComponent<Button>().onClick.AddListener(OnButton);
	}

    void OnButton() {
        Debug.Log("Open url: " + URL);
        Application.OpenURL(URL);
    }
}
