/*
 * Checks achievement serialization, power-up streak and distance progress, the ad shown on
 * restart, and Escape handling in the menu. The tests drive the game through World's helpers:
 * Start loads a level, Frames and Program advance time and clicks, Find looks up scene objects,
 * and Count reads the captured log.
 */
using System;
using System.Linq;
using System.Reflection;
using Achievements;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game's jobs rest on.
/// </summary>
public class RuleTests : World
{
  /// <summary>
  /// Reads the record the manager currently holds, so assertions see the state left by the events
  /// sent just before.
  /// </summary>
  private static AchievementData Achievement(AchievementData.ID id)
  {
    return Dependencies.Get<AchievementsManager>().GetAchievement(id);
  }

  [Fact]
  public void AchievementDataStringRoundTrip()
  {
    var data = new AchievementData { Id = AchievementData.ID.PowerupStreak, TimesAchieved = 2, ProgressPercent = 0.5f, PersistentCount = 7 };
    // The string is the id's number, times achieved, progress and persistent count, joined by
    // commas.
    Assert.Equal("3,2,0.5,7", data.ToString());
    var read = new AchievementData { Id = AchievementData.ID.PowerupStreak };
    read.SetFromString(data.ToString());
    Assert.Equal(data.ToString(), read.ToString());
    // A string with fewer than four fields throws instead of being partly applied.
    Assert.Throws<IndexOutOfRangeException>(() => read.SetFromString("3,2"));
  }

  [Fact]
  public void CollectPowerUpCountsStreaksAndPersistentTotals()
  {
    Start("Game");
    var manager = Dependencies.Get<AchievementsManager>();
    Action<int, Game.GameEventType> send = (n, type) => { for (int i = 0; i < n; i++) manager.OnGameEvent(type); };
    send(4, Game.GameEventType.PowerupCollected);
    send(1, Game.GameEventType.PowerupMissed);
    send(4, Game.GameEventType.PowerupCollected);
    Assert.Equal(0, Achievement(AchievementData.ID.PowerupStreak).TimesAchieved);
    // The miss resets the streak, so only four collections count, giving progress 0.8.
    Assert.Equal(0.8f, Achievement(AchievementData.ID.PowerupStreak).ProgressPercent);
    send(6, Game.GameEventType.PowerupCollected);
    // The asserted count of six implies that each collection from the streak's fifth to its tenth
    // counts as an achievement.
    Assert.Equal(6, Achievement(AchievementData.ID.PowerupStreak).TimesAchieved);
    Assert.Equal(1, Achievement(AchievementData.ID.PowerupStreak2).TimesAchieved);
    manager.OnLevelStart();
    send(1, Game.GameEventType.PowerupMissed);
    send(4, Game.GameEventType.PowerupCollected);
    // After the level start and a miss, four collections stay below the goal, so the count stays
    // at six.
    Assert.Equal(6, Achievement(AchievementData.ID.PowerupStreak).TimesAchieved);
    // The persistent total ignores misses and level starts: 4 + 4 + 6 + 4 = 18.
    Assert.Equal(18, Achievement(AchievementData.ID.PowerupKing).PersistentCount);
  }

  [Fact]
  public void ReachDistanceKeepsTheBestProgressAndUnlocksAtItsGoal()
  {
    Start("Game");
    var manager = Dependencies.Get<AchievementsManager>();
    manager.OnLevelComplete(60);
    manager.OnLevelComplete(30);
    // The weaker 30 does not lower the best value. For the 500 goal, 60 / 500 gives 0.12.
    Assert.Equal(0.6f, Achievement(AchievementData.ID.First100Steps).ProgressPercent);
    Assert.Equal(0.12f, Achievement(AchievementData.ID.First500Steps).ProgressPercent);
    Assert.Equal(1, Count("Achievement Report: ACHIEVEMENT_ID_FIRST_100_STEPS progress: 60.0001"));
    manager.OnLevelComplete(100);
    Assert.Equal(1, Achievement(AchievementData.ID.First100Steps).TimesAchieved);
    Assert.Equal(0, Achievement(AchievementData.ID.First500Steps).TimesAchieved);
  }

  [Fact]
  public void RestartShowsAnAdFromTheSecondRestartWhereAdsRun()
  {
    // Resets the static counter through reflection so it starts at zero.
    typeof(Game).GetField("levelsPassedSinceAd", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
    Advertisement.isSupported = true;
    Application.platform = RuntimePlatform.Android;
    Levels.Add();
    Application.LoadLevel("Game");
    Program.Frame();
    Assert.True(UnityAdsInit.ShowUnityAds);
    Assert.Equal(1, Count("Init ads for android"));
    Program.Wait(3);
    Program.Click("Restart");
    Frames(2);
    // On the first restart the levels check fails, so ad readiness is never queried.
    Assert.Equal(1, Count("levelsPassed: False"));
    Assert.Equal(0, Count("Advertisement.isReady()"));
    Program.Wait(3);
    Program.Click("Restart");
    Frames(2);
    Assert.Equal(1, Count("UnityAds: time:True, levelsPassed: True"));
    Assert.Equal(1, Count("Advertisement.isReady() False"));
    // The ad is not ready, so the game level is loaded again.
    Assert.Equal(1, Application.loadedLevel);
  }

  [Fact]
  public void EscapeClosesOnlyAnOpenPanel()
  {
    Start("Menu");
    Input.PressKey(KeyCode.Escape);
    Frames(30);
    // With no panel open, Escape leaves the Play button in place.
    Assert.Equal(0, ((RectTransform) Find("Play").transform).anchoredPosition.x);
    Program.Click("Achievements");
    Frames(30);
    Input.PressKey(KeyCode.Escape);
    Frames(60);
    Assert.Null(Find("AchievementsPanel (Clone)"));
    Assert.Equal(0, ((RectTransform) Find("Play").transform).anchoredPosition.x);
  }
}
