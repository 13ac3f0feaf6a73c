/*
 * Builds one detector per configured achievement, forwards game callbacks to them, and turns
 * unlocks into queued popups and saved data. Start copies each saved entry into the matching
 * AchievementData, then picks a detector by Id and skips any Id it has no detector for.
 * OnLevelStart, OnGameEvent and OnLevelComplete each call every detector in list order. Achieved
 * reports full progress when signed in, queues a popup and saves, and Update shows at most one
 * popup per PopupDelay. SaveToDisk writes every entry of AchievementConf on unlock, quit and
 * pause.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

#endregion

namespace Achievements
{
    public class AchievementsManager : MonoBehaviour
    {
        #region Fields

        public GameObject AchievedPrefab;
        public List<AchievementData> AchievementConf;
        /// <summary>
        /// Countdown to the next popup, in seconds; it keeps falling below zero while the queue is
        /// empty.
        /// </summary>
        private float timeUntilPopup;
        public float PopupDelay = 1.5f;

        /// <summary>
        /// Holds only the achievements that got a detector in Start.
        /// </summary>
        private readonly List<AchievementDetector> achievements = new List<AchievementDetector>();
        private readonly List<AchievementData> popupQueue = new List<AchievementData>();

        #endregion

        #region Methods

        /// <summary>
        /// Registering in Awake lets other components look this up in their Start, since Unity runs
        /// Awake before Start for objects loaded together.
        /// </summary>
        private void Awake()
        {
            Dependencies.Set(this);
        }

        private void Start()
        {
            // Each saved entry is a string whose first comma-separated field is the numeric Id.
            var persAchi = Dependencies.Get<Persistent>().GetAchievements();
            // create detectors
            foreach (var achievementData in AchievementConf) // for all possible achievements
            {
                // The first saved entry with a matching Id wins, and later duplicates are ignored.
                foreach (var entry in persAchi) // for all achievements, that are saved in database
                {
                    // Empty entries are skipped.
                    if (entry.Length == 0)
                        continue;
                    // For example, an entry starting "3," gives (ID)3. Convert.ToInt32 throws
                    // FormatException if the first field is not an integer.
                    var id = (AchievementData.ID)Convert.ToInt32(entry.Split(',')[0]); // get id
                    if (id == achievementData.Id) // if id match
                    {
                        achievementData.SetFromString(entry); // set data from db
                        break;
                    }
                }

                // The thresholds live here, not in the data. ReachDistance takes a count and a
                // distance. CollectPowerUp takes a count, whether a miss resets the streak, and
                // whether the count carries across levels.
                AchievementDetector detector = null;
                if (achievementData.Id == AchievementData.ID.First100Steps)
                    detector = new ReachDistance(1, 100);
                else if (achievementData.Id == AchievementData.ID.First500Steps)
                    detector = new ReachDistance(1, 500);
                else if (achievementData.Id == AchievementData.ID.First1000Steps)
                    detector = new ReachDistance(1, 1000);
                else if (achievementData.Id == AchievementData.ID.PowerupStreak)
                    detector = new CollectPowerUp(5, true, false);
                else if (achievementData.Id == AchievementData.ID.PowerupStreak2)
                    detector = new CollectPowerUp(10, true, false);
                else if (achievementData.Id == AchievementData.ID.PowerupKing)
                    detector = new CollectPowerUp(100, false, true);
                else
                {
                    Debug.LogWarning("ERROR missing achievement detector! " + achievementData.Id);
                    // The data of a skipped Id is still written by SaveToDisk, which iterates
                    // AchievementConf rather than the detectors.
                    continue;
                }

                // Data is assigned before Init, so the detector starts from the values already
                // restored from storage.
                detector.Data = achievementData;
                detector.Init();
                achievements.Add(detector);
            }
        }

        /// <summary>
        /// Linear search over AchievementConf that returns the first entry with the Id, or null
        /// when none matches.
        /// </summary>
        public AchievementData GetAchievement(AchievementData.ID id)
        {
            foreach (var achievementData in AchievementConf)
                if (achievementData.Id == id)
                    return achievementData;
            return null;
        }

        public void OnLevelStart()
        {
            foreach (var achievementDetector in achievements)
                achievementDetector.OnLevelStart();
        }

        public void OnGameEvent(Game.GameEventType type)
        {
            foreach (var achievementDetector in achievements)
                achievementDetector.OnGameEvent(type);
        }

        public void OnLevelComplete(float distanceTraveled)
        {
            foreach (var achievementDetector in achievements)
                achievementDetector.OnLevelComplete(distanceTraveled);
        }

        /// <summary>
        /// Progress is reported only when signed in, but the popup and the save always happen, so
        /// offline unlocks are still stored.
        /// </summary>
        public void Achieved(AchievementDetector detector)
        {
            Debug.Log("Achieved : " + detector.Data.Id + " queue:" + popupQueue.Count);
            if (Social.localUser.authenticated)
            {
                AchievementQueue.ReportProgress(detector.Data.Id, 100);
            }
            // First in, first out, so several unlocks in one frame appear one per PopupDelay.
            popupQueue.Add(detector.Data);

            SaveToDisk();
        }

        private void Update()
        {
            foreach (var achievementDetector in achievements)
                achievementDetector.Update();

            // While time runs below half speed, as it does during Game's slow-down after death,
            // the countdown advances a fixed 1/60 s per frame so popups are not held back.
            if (Time.timeScale < 0.5f)
                timeUntilPopup -= 1 / 60f;
            else
                timeUntilPopup -= Time.deltaTime;
            // Pressing B triggers the first detector in the list.
            if (Input.GetKeyDown(KeyCode.B))
                achievements[0].Trigger();

            // The delay is reset only when a popup is shown, so a new entry appears at once if the
            // countdown has already run out.
            if (timeUntilPopup <= 0 && popupQueue.Count > 0)
            {
                timeUntilPopup = PopupDelay;
                var data = popupQueue[0];
                popupQueue.RemoveAt(0);
                var achieved = Instantiate(AchievedPrefab);
                var rect = achieved.GetComponent<RectTransform>();
                // The prefab needs a child named AchiName with a Text component. Its title is
                // looked up with the key TextKey + "_title".
                rect.FindChild("AchiName").gameObject.GetComponent<Text>().text = Localization.Get(data.TextKey + "_title");
                // Passing false as the second argument keeps the prefab's local layout values
                // under the object tagged Canvas.
                rect.SetParent(GameObject.FindWithTag("Canvas").transform, false);
            }
        }

        private void OnApplicationQuit()
        {
            SaveToDisk();
        }

        /// <summary>
        /// Saves only when the app is paused, not when it resumes.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                SaveToDisk();
            }
        }

        /// <summary>
        /// Each AchievementData is turned into a string with ToString. Persistent joins the strings
        /// with '&amp;' and flushes them.
        /// </summary>
        private void SaveToDisk()
        {
            var list = new List<string>();
            foreach (var achievementData in AchievementConf)
            {
                list.Add(achievementData.ToString());
            }
            Dependencies.Get<Persistent>().SetAchievements(list);
            Dependencies.Get<Persistent>().Save();
        }

        #endregion
    }
}
