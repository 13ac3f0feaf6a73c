/*
 * Registers itself in Dependencies at Awake. It shows the stored best distance once, then updates
 * the live WallManager distance every frame until GameOver freezes it. ShowRestartPanel adds the
 * restart panel under this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

	public Text DistanceText;
	public Text DistanceRecordText;
	public GameObject RestartPanelPrefab;

	private WallManager wallManager;
	private bool gameOver = false;

	void Awake(){
		Dependencies.Set (this);
	}

	public void ShowRestartPanel () {

		GameObject newPanel = Instantiate (RestartPanelPrefab)as GameObject;
		newPanel.transform.SetParent (transform, false);

	}


	void Start () {
		wallManager = Dependencies.Get<WallManager> ();
		// Formatted with one decimal, so a best of 123.456 shows as "(123.5)".
		DistanceRecordText.text = "("+Dependencies.Get<Persistent> ().GetFloat ("best_distance").ToString ("N1")+")";
	}

	void Update () {
	
		if (!gameOver)
			DistanceText.text = wallManager.DistanceTraveled.ToString ("N1");

	}

	public void GameOver(){
		gameOver = true;
	}


}
