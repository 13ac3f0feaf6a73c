/*
 * On click, signs in the local Social user if needed, only logging the result; otherwise it opens
 * the leaderboard UI, so a second click after sign-in shows the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCenterBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener(OnBtn);
	}
	
	void OnBtn () {
		if (! Social.localUser.authenticated){
			Social.localUser.Authenticate(onAuth);
		} else {
			Social.ShowLeaderboardUI();
		}
	}
	
	void onAuth(bool success){
		Debug.Log("Social Auth: "+success+", "+Social.localUser.userName);
	}
}
