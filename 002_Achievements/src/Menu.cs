/*
 * Drives the main menu. Start wires each active menu button to OnButton, drops inactive ones,
 * hides Back, logs the screen and shows ads. About and Achievements open a sub-panel while
 * HideBtns slides the menu out and Back in. Back or Escape runs a coroutine that plays every Anim
 * in the panel outward, waits for all of them to finish, destroys the panel and slides the menu
 * back. Other buttons load the game scene, open a store page chosen by platform, show leaderboards
 * or quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using fenladex.gui;

public class Menu : MonoBehaviour {
	
	[Header("Button refs")]
	public Button PlayBtn;
	public  Button AchievementsBtn;
	public  Button MoreGamesBtn;
	public  Button AboutBtn;
	public Button GameCenterBtn;
	public Button QuitBtn;
	public Button BackBtn;
	
	[Header("Prefabs")]
	public GameObject AboutPanel;
	public GameObject AchievementsPanel;
	
	[Header("Other")] 
	public List<GameObject> HideObjects;
	
	List<Button> menuBtns;
	GameObject subPanel;
	
	
	// Use this for initialization
	void Start () {
		
		Application.targetFrameRate = 60;
		Time.timeScale = 1.0f;
		
		menuBtns = new List<Button>(){PlayBtn, AchievementsBtn, MoreGamesBtn, AboutBtn, GameCenterBtn, QuitBtn};
		
		// Iterating backwards lets RemoveAt drop inactive buttons without skipping any. btn is
		// declared inside the loop, so each listener captures its own button.
		for (int i = menuBtns.Count-1; i >= 0; i--) {
			Button btn = menuBtns[i];
			if (!btn.gameObject.activeSelf){
				menuBtns.RemoveAt(i);
				continue;
			}
			
			btn.onClick.AddListener(() => {OnButton(btn);});
		}
		
		BackBtn.onClick.AddListener(OnBackButton);
		BackBtn.gameObject.SetActive(false);

		GoogleAnalytics.Instance.LogScreen (GoogleAnalytics.ScreenID.MainMenu);

		Dependencies.Get<IAdsManager> ().Show (true);


	}
	
	void OnButton(Button btn){
		if (btn == PlayBtn){
			Application.LoadLevel("Game");
		} else if (btn == AboutBtn){
			OpenSubPanel(AboutPanel);
			
		} else if (btn == AchievementsBtn){
			OpenSubPanel(AchievementsPanel);
			
		} else if (btn == MoreGamesBtn){
			string url = "http://games.example";
			if (Application.platform == RuntimePlatform.Android){
				url = "http://play.google.com/store/search?q=pub:Example Studio";
			}else if (Application.platform == RuntimePlatform.IPhonePlayer){
				url = "http://appstore.com/examplestudio";
			}
			Application.OpenURL(url);
		} else if (btn == GameCenterBtn){
			Social.ShowLeaderboardUI();
		} else if (btn == QuitBtn){
			Application.Quit();
		}
	}
	
	void OpenSubPanel(GameObject prefab){
		// Any open sub-panel is destroyed first, so only one exists at a time.
		if (subPanel != null){
			Destroy(subPanel);
		}
		
		subPanel = GameObject.Instantiate(prefab)as GameObject;
		subPanel.transform.SetParent(this.transform, false);
		
		HideBtns(true);
		
	}
	
	IEnumerator CloseSubScreen(){
		Anim[] anims = subPanel.GetComponentsInChildren<Anim>();
		// Each Done callback bumps numDone, and the loop yields one frame at a time until all
		// started animations have reported. With no Anim children, it finishes at once.
		int numDone = 0, numWaitingFor = 0;
		foreach (Anim anim in anims) {
			anim.Done += (() => {numDone ++;});
			numWaitingFor ++;
			anim.StartAnim(Anim.InOut.Out);
		}
		
		while(numWaitingFor > numDone){
			yield return null;
		}
		
		if (subPanel != null){
			Destroy(subPanel);
		}
		HideBtns(false);
	}
	
	void Update () {
		// Escape only acts while a sub-panel is open.
		if (Input.GetKeyDown(KeyCode.Escape) && subPanel != null){
			OnBackButton();
		}
	}
	
	void HideBtns(bool hide){
		
		foreach (Button btn in menuBtns) {
			
			// Buttons are reactivated before animating; every menu button, each HideObjects entry
			// and Back need a SlideInOut.
			btn.gameObject.SetActive(true);
			btn.GetComponent<SlideInOut>().StartAnim((hide) ? Anim.InOut.Out : Anim.InOut.In);	
		}
		
		foreach (GameObject go in HideObjects) {
			go.GetComponent<SlideInOut>().StartAnim((hide) ? Anim.InOut.Out : Anim.InOut.In);	
		}
		
		// Back always animates opposite to the menu buttons, but it is only activated when hiding.
		// SetAsLastSibling draws it above a sub-panel added under the same parent.
		BackBtn.GetComponent<SlideInOut>().StartAnim((!hide) ? Anim.InOut.Out : Anim.InOut.In);
		if (hide){
			BackBtn.gameObject.SetActive(true);
		}
		
		BackBtn.transform.SetAsLastSibling();
	}
	
	
	
	public void OnBackButton(){
		StartCoroutine(CloseSubScreen());
	} 
}
