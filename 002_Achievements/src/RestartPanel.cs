/*
 * Wires the two buttons: Restart runs Game.RestartGame as a coroutine, and Menu loads the "Menu"
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartPanel : MonoBehaviour {

	public Button RestartButton;
	public Button MenuButton;


	// Use this for initialization
	void Start () {
		RestartButton.onClick.AddListener (() => {OnButton(RestartButton);});
		MenuButton.onClick.AddListener (() => {OnButton(MenuButton);});
	}

	void OnButton(Button btn){
		if (btn == RestartButton){
			// The coroutine runs on this panel's MonoBehaviour, so Unity stops it if the panel is
			// destroyed or deactivated first.
			StartCoroutine(Dependencies.Get<Game>().RestartGame());
		}else if (btn == MenuButton){
			Application.LoadLevel("Menu");
		}
	}
}
