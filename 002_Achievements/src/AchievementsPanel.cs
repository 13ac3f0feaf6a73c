/*
 * Builds the achievements list. For each ID in a fixed order, it looks up the matching config
 * entry in the AchievementsManager taken from Dependencies. It then instantiates an entry prefab
 * under the container and fills the title and description from localization keys. The progress
 * text depends on whether the achievement is done, repeated or still in progress. Entries stack
 * downward, and each starts a slide-in animation whose delay grows with its list index.
 */
using UnityEngine;
using UnityEngine.UI;
using fenladex.gui;
using Achievements;

public class AchievementsPanel : MonoBehaviour {

	/// <summary>
	/// Display order of the entries; an ID with no matching config entry is skipped.
	/// </summary>
	AchievementData.ID[] AchievementsToShow = {
		AchievementData.ID.First100Steps,
		AchievementData.ID.First500Steps,
		AchievementData.ID.First1000Steps,
		AchievementData.ID.PowerupStreak,
		AchievementData.ID.PowerupStreak2,
		AchievementData.ID.PowerupKing
	};

	public GameObject EntryPrefab;
	public  RectTransform EntriesContainer;
	float pageWidth =0;
	Vector2 touchBeganAt;
	int page = 0;

	// Use this for initialization
	void Start () {

		AchievementsManager aMan = Dependencies.Get<AchievementsManager> ();
		float w = 85;
		// The first entry sits 2.5 rows above the container origin, at 212.5, and each later one
		// is one 85-unit row lower: 127.5, 42.5, and so on.
		float dY = w * 2.5f;
		float nextX = 0, nextY = dY;

		int numShown = 0;
		for (int i = 0; i < AchievementsToShow.Length; i++) {
			AchievementData.ID ac = AchievementsToShow[i];
			AchievementData data = null;
			
			for (int j = 0; j < aMan.AchievementConf.Count; j++) {
				if (aMan.AchievementConf[j].Id == ac){
					data = aMan.AchievementConf[j];
					break;
				}
			}

			if (data == null){
				continue;
			}

			GameObject go = GameObject.Instantiate(EntryPrefab) as GameObject;
			RectTransform rect = go.GetComponent<RectTransform>();
			rect.SetParent(EntriesContainer, false);
			rect.anchoredPosition = new Vector3(nextX, nextY);
			rect.FindChild("Title").GetComponent<Text>().text = Localization.Get(data.TextKey+"_title");
			rect.FindChild("Description").GetComponent<Text>().text = Localization.Get(data.TextKey+"_descr");
			GameObject progressEl= go.transform.FindChild("Progress").gameObject;
			
			if (data.TimesAchieved > 0 && !data.Repeatable){
				progressEl.GetComponent<Text>().text = Localization.Get("done");
				progressEl.GetComponent<Text>().color = new Color(1.0f, 0.5f, 1.0f);
			} else if (data.TimesAchieved > 0 && data.Repeatable){
				progressEl.GetComponent<Text>().text =  data.TimesAchieved+"x";
				progressEl.GetComponent<Text>().color = Color.green;
			} else {
				// In-progress entries show a whole percent with spaces removed and "%" replaced by
				// "$", so 0.42 becomes "42$". Their title, description and background are dimmed.
				progressEl.GetComponent<Text>().text = data.ProgressPercent.ToString("P0").Replace(" ", string.Empty).Replace("%", "$");
				Color color = new Color(1.0f, 0.8f, 1.0f, 0.7f);
				
				go.transform.FindChild("Title").GetComponent<Text>().color = color;
				go.transform.FindChild("Description").GetComponent<Text>().color = color;
				
				Image img = go.transform.FindChild("bg").GetComponent<Image>();
				img.color = img.color * 0.7f;
			}
			
			SlideInOut anim = go.GetComponent<SlideInOut>();
			// Delays are staggered by list index: 0.7, 0.8, 0.9 for the first entries going in,
			// and steps of 0.05 going out.
			anim.Delay = 0.7f + (i * 0.1f);
			anim.DelayOut =  0f + (i * 0.05f);
			anim.From = 500;
			anim.StartAnim(Anim.InOut.In);
			
			// nextY only moves for entries actually created, so a skipped ID leaves no gap, while
			// the animation delay still uses its index i.
			nextY -= w;
		}


		page = 0;
	}
}
