/*
 * Drives the Game and Menu scenes frame by frame through the World base class and checks what a
 * player would meet: objects found by name, counted log lines, clips recorded on the MainSystems
 * AudioSource, label texts and saved preferences. Small helpers read those results. PlayWell is a
 * bot that jumps whenever the far wall lies across the corridor, so a run can last. Tests that
 * need a finished run wait three seconds with no input, which the assertions show is enough for
 * the player to leave the corridor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Achievements;
using fenladex.util;
using GooglePlayGames.Native;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests : World
{
  /// <summary>
  /// Looked up by tag on each use, so it follows the player of whichever run is loaded.
  /// </summary>
  private static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }

  private static AchievementData Achievement(AchievementData.ID id)
  {
    return Dependencies.Get<AchievementsManager>().GetAchievement(id);
  }

  private static List<string> Sounds()
  {
    // Clip names in play order; this helper never clears the list, so it holds every one-shot
    // since that source was made.
    return Find("MainSystems (Clone)").GetComponent<AudioSource>().OneShots.Select(clip => clip.name).ToList();
  }

  private static string TextOf(string name)
  {
    return Find(name).GetComponent<Text>().text;
  }

  private static float X(string name)
  {
    // The cast makes the named object a UI element; a plain Transform here throws
    // InvalidCastException.
    return ((RectTransform) Find(name).transform).anchoredPosition.x;
  }

  /// <summary>
  /// Presses Space when the player stands on a wall and the other wall is across from it.
  /// </summary>
  private static void PlayWell(int frames, Action beforeJump = null)
  {
    for (int i = 0; i < frames; i++)
    {
      RaycastHit hit;
      // Points from the player's side toward the far wall: at x = 3 this is (-1, 0, 0), at x = -3
      // it is (1, 0, 0).
      Vector3 across = Vector3.right * -Math.Sign(Player.position.x);
      // Space is pressed only while standing and when a ray from half a unit ahead, at most 10
      // units long and on the wall layer only, hits the opposite wall; otherwise the frame runs
      // with no input.
      if (Player.GetComponent<Jumper>().State == Jumper.JumpState.Standing
        && Physics.Raycast(Player.position + Vector3.forward * 0.5f, across, out hit, 10, 1 << Levels.WallLayer))
      {
        if (beforeJump != null)
          beforeJump();
        // Cleared after its single call, so beforeJump runs before the first jump only.
        beforeJump = null;
        Input.PressKey(KeyCode.Space);
      }
      Program.Frame();
    }
  }

  [Fact]
  public void WallsStreamAndKeysKeepThePlayerBetweenThem()
  {
    // The first run gets no input and ends within three seconds, leaving a best distance to read
    // back as the record.
    Start("Game");
    Program.Wait(3);
    float record = Dependencies.Get<Persistent>().GetFloat("best_distance");
    Start("Game");
    Transform wall = Find("Wall (Clone)").transform;
    float z = wall.position.z;
    PlayWell(10);
    // Ten frames in, the wall has moved toward the player, to a smaller z.
    Assert.True(wall.position.z < z);
    PlayWell(1190);
    // After 1200 frames of PlayWell the player is still within |x| < 6, so the single "You
    // reached" line belongs to the first, idle run.
    Assert.Equal(1, Count("You reached"));
    Assert.True(Math.Abs(Player.position.x) < 6);
    Assert.Equal(Dependencies.Get<WallManager>().DistanceTraveled.ToString("N1"), TextOf("Distance"));
    // The record label shows the best distance read before this run, with one decimal, in
    // parentheses.
    Assert.Equal("(" + record.ToString("N1") + ")", TextOf("Record"));
  }

  [Fact]
  public void LeavingTheCorridorEndsTheRun()
  {
    Start("Game");
    Program.Wait(3);
    float dist = Dependencies.Get<WallManager>().DistanceTraveled;
    // With no jumps the player ends beyond |x| 6: time stops, Death plays, and progress, the score
    // and the best distance are written.
    Assert.True(Math.Abs(Player.position.x) > 6);
    Assert.Equal(0, Time.timeScale);
    Assert.Contains("Death", Sounds());
    Assert.True(Achievement(AchievementData.ID.First100Steps).ProgressPercent > 0);
    Assert.Equal(1, Count("Leaderboard, logged to social, success: True"));
    Assert.Contains("best_distance", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
    Assert.Contains("You reached: " + Dependencies.Get<Persistent>().GetFloat("best_distance"), Log.ToString());
    Assert.NotNull(Find("Restart"));
    // The Distance label no longer shows the distance the wall manager held at that moment,
    // formatted with one decimal.
    Assert.NotEqual(dist.ToString("N1"), TextOf("Distance"));
  }

  [Fact]
  public void RestartPanelReloadsTheGameOrTheMenu()
  {
    Start("Game");
    Program.Wait(3);
    HUD hud = Dependencies.Get<HUD>();
    Assert.True(Program.Click("Restart"));
    // Two frames let the reload finish; level 1 is the game scene again, with a new HUD registered
    // and no UnityAds log line.
    Frames(2);
    Assert.Equal(1, Application.loadedLevel);
    Assert.NotSame(hud, Dependencies.Get<HUD>());
    Assert.Equal(0, Count("UnityAds:"));
    // The restarted run is left idle to end, so the restart panel's Menu button can be clicked.
    Program.Wait(3);
    Assert.True(Program.Click("Menu"));
    Frames(1);
    Assert.Equal(0, Application.loadedLevel);
    Assert.NotNull(Find("Play"));
  }

  [Fact]
  public void PowerUpsSlowTheRunAndCount()
  {
    Start("Game");
    var walls = Dependencies.Get<WallManager>();
    // A short interval so power-ups appear within the 300 frames.
    walls.PowerUpInterval = 5;
    Func<List<PowerUp>> powerUps = () => Program.Objects().Select(go => go.GetComponent<PowerUp>()).Where(p => p != null).ToList();
    // Before the first jump, the first power-up is put in the player's path at (0, 0, 0.3), so it
    // is collected.
    PlayWell(300, () => powerUps()[0].transform.position = new Vector3(0, 0, 0.3f));
    Assert.Contains("PowerupCollected", Sounds());
    // Collecting kept the speed under 5 + 0.1 × elapsed time, less 0.05 of margin, which the test
    // takes as the speed with no slow-down.
    Assert.True(walls.Speed < 5 + 0.1f * Time.time - 0.05f);
    Assert.True(Find("Border").GetComponent<Image>().color.r > 0);
    Assert.Equal(0.2f, Achievement(AchievementData.ID.PowerupStreak).ProgressPercent);

    // Moved out of reach before the next collect; afterwards the streak progress is again 0.2
    // while the King count reaches 2.
    powerUps()[0].transform.position = new Vector3(0, 0, -16);
    Frames(1);
    walls.Speed = 10;
    powerUps()[0].Collect();
    Frames(1);
    // A collect at speed 10 leaves 8.2, checked to one decimal.
    Assert.Equal(10 - 1.8f, walls.Speed, 1);
    Assert.Equal(0.2f, Achievement(AchievementData.ID.PowerupStreak).ProgressPercent);
    Assert.Equal(2, Achievement(AchievementData.ID.PowerupKing).PersistentCount);
    walls.Speed = 5.5f;
    powerUps()[0].Collect();
    Frames(1);
    // From 5.5, another collect does not take the speed below 5.
    Assert.True(walls.Speed >= 5);
  }

  [Fact]
  public void UnlocksPopUpOneAtATimeAndAreSaved()
  {
    Start("Game");
    // B unlocks First 100 Steps at once; two frames later its popup, sound and 100 percent report
    // are there.
    Input.PressKey(KeyCode.B);
    Frames(2);
    Assert.Equal("First 100 Steps", Find("Achieved (Clone)").transform.FindChild("AchiName").GetComponent<Text>().text);
    Assert.Contains("Achievement", Sounds());
    Assert.Equal(1, Count("Achievement Report: ACHIEVEMENT_ID_FIRST_100_STEPS progress: 100"));
    Dependencies.Get<AchievementsManager>().OnLevelComplete(500);
    // A 500-step level unlocks another; its popup waits, so after 60 frames there is one popup and
    // after 40 more there are two.
    Frames(60);
    Assert.Single(Program.Objects(), go => go.name == "Achieved (Clone)");
    Frames(40);
    Assert.Equal(2, Program.Objects().Count(go => go.name == "Achieved (Clone)"));
    // Reloading the menu shows the counts were saved: First 100 Steps twice, across the B press
    // and the 500 level, and First 500 Steps once.
    Start("Menu");
    Frames(1);
    Assert.Equal(2, Achievement(AchievementData.ID.First100Steps).TimesAchieved);
    Assert.Equal(1, Achievement(AchievementData.ID.First500Steps).TimesAchieved);
  }

  [Fact]
  public void PanelShowsEachAchievementsState()
  {
    Start("Menu");
    var pers = Dependencies.Get<Persistent>();
    // Three saved states are written and the menu reloaded, so the panel is built from saved data.
    pers.SetAchievements(new List<string> { "0,1,0,0", "3,2,0,0", "1,0,0.25,0" });
    pers.Save();
    Start("Menu");
    Program.Click("Achievements");
    // After 90 frames the panel is open, with three texts per entry, 18 in all, starting with the
    // title, description and state of First 100 Steps.
    Frames(90);
    var entries = Find("Entries").GetComponentsInChildren<Text>().Select(t => t.text).ToList();
    Assert.Equal(18, entries.Count);
    Assert.Equal(new[] { "First 100 Steps", "Travel 100 steps in one run.", "done" }, entries.Take(3));
    Assert.Equal("25$", entries[5]);
    Assert.Equal("2x", entries[11]);
    // The first entry rests at x 0 once its slide-in is over.
    Assert.Equal(0, X("Entry (Clone)"));
  }

  [Fact]
  public void MenuOpensAndClosesPanelsAndRunsItsButtons()
  {
    Start("Menu");
    Program.Click("About");
    Frames(30);
    Assert.NotNull(Find("AboutPanel (Clone)"));
    // While About is open, Play is slid out to x -500.
    Assert.Equal(-500, X("Play"));
    Program.Click("Back");
    Frames(1);
    // One frame after Back the panel is still there; by 45 frames its slide-out is over and it is
    // gone.
    Assert.NotNull(Find("AboutPanel (Clone)"));
    Frames(44);
    Assert.Null(Find("AboutPanel (Clone)"));
    Assert.Equal(0, X("Play"));
    Program.Click("MoreGames");
    Program.Click("GameCenter");
    // MoreGames opens its link and GameCenter shows the leaderboard, once each.
    Assert.Equal(1, Count("OpenURL http://games.example"));
    Assert.Equal(1, Count("Leaderboard ("));
    Program.Click("Play");
    Frames(1);
    Assert.Equal(1, Application.loadedLevel);
    Start("Menu");
    Program.Click("Quit");
    Assert.True(Engine.QuitRequested);
  }

  [Fact]
  public void SoundButtonsToggleSaveAndMute()
  {
    Start("Menu");
    AudioSource music = Find("MusicPlayer").GetComponent<AudioSource>();
    // The music fades in: under 0.1 at first, 0.6 after 40 frames.
    Assert.True(music.volume < 0.1f);
    Frames(40);
    Assert.Equal(0.6f, music.volume, 3);
    Assert.True(music.isPlaying);
    Program.Click("Music");
    Program.Click("Sfx");
    // The Music icon swaps to MusicOff at once; the music stops by the next frame, and with SFX
    // off the Play click plays no Button sound.
    Assert.Equal("MusicOff", Find("Music").transform.FindChild("Icon").GetComponent<Image>().sprite.name);
    Frames(1);
    Assert.False(music.isPlaying);
    Program.Click("Play");
    Assert.DoesNotContain("Button", Sounds());
    Start("Menu");
    // Reloading the menu shows both settings were saved.
    Frames(1);
    Assert.Equal("MusicOff", Find("Music").transform.FindChild("Icon").GetComponent<Image>().sprite.name);
    Assert.Equal("SfxOff", Find("Sfx").transform.FindChild("Icon").GetComponent<Image>().sprite.name);
    Assert.False(Dependencies.Get<Persistent>().MusicEnabled);
  }

  [Fact]
  public void EffectsPlayByIdAfterTheirDelay()
  {
    Start("Menu");
    Program.Click("About");
    var go = new GameObject("Effect");
    // Kept inactive until Id and Delay are set, so the component starts with them.
    go.SetActive(false);
    var play = go.AddComponent<PlayAudio>();
    play.Id = AudioPlayer.ID.Death;
    play.Delay = 0.5f;
    go.SetActive(true);
    Frames(20);
    // Button is from the About click; Death comes between 20 frames (0.33 s) and 40 frames (0.67
    // s), around its 0.5 s delay.
    Assert.Equal(new[] { "Button" }, Sounds());
    Frames(20);
    Assert.Equal(new[] { "Button", "Death" }, Sounds());
  }

  [Fact]
  public void SignInOnStartAndOnTheFirstLeaderboardPress()
  {
    // A lone leaderboard button, made outside any scene.
    new GameObject("Leaderboard", typeof(Button), typeof(GameCenterBtn));
    Frames(1);
    // The first press only signs in; the second shows the leaderboard.
    Program.Click("Leaderboard");
    Assert.True(Social.localUser.authenticated);
    Assert.Equal(0, Count("Leaderboard ("));
    Program.Click("Leaderboard");
    Assert.Equal(1, Count("Leaderboard ("));
    Start("Menu");
    Assert.True(Social.localUser.authenticated);
    // After a menu load the user is still signed in and the saved "social" value is 2.
    Assert.Equal(2, Dependencies.Get<Persistent>().GetInt("social"));
  }

  [Fact]
  public void AnalyticsLogsScreensEventsAndExceptions()
  {
    Start("Menu");
    GoogleAnalytics ga = GoogleAnalytics.Instance;
    ga.LogScreen(GoogleAnalytics.ScreenID.LevelStart, 3);
    ga.LogScreenOnce("About");
    ga.LogScreenOnce("About");
    ga.LogEventOnce("a", "b", "c", 1);
    ga.LogEventOnce("a", "b", "c", 1);
    ga.LogException("boom", true);
    ga.LogAchievement("First", 2);
    // Each call gives one hit; the Once variants repeated with the same arguments add none.
    Assert.Equal(1, Count("Analytics hit: screen LevelStart_3"));
    Assert.Equal(1, Count("Analytics hit: screen About"));
    Assert.Equal(1, Count("Analytics hit: event a/b/c/1"));
    Assert.Equal(1, Count("Analytics hit: exception boom"));
    Assert.Equal(1, Count("Analytics hit: event Achievement/Completed/First/2"));
  }

  [Fact]
  public void PersistentKeepsSettingsRecordsAndFlags()
  {
    Start("Menu");
    var pers = Dependencies.Get<Persistent>();
    // With nothing saved any value is a record; once 0.5 is saved for "5", tree 1, only a higher
    // value is: 0.4 is not, 0.6 is.
    Assert.True(pers.IsRecord("5", 1, 0.1f));
    pers.SetLevelTreeCount("5", 1, 0.5f);
    Assert.False(pers.IsRecord("5", 1, 0.4f));
    Assert.True(pers.IsRecord("5", 1, 0.6f));
    pers.SetLevelTreeCount("51", 2, 0.9f);
    // Saving "51" with 2 must not show up as "5" with 12, although both join to "512" as text.
    Assert.Equal(-1, pers.GetLevelTreeCount("5", 12));
    Assert.True(pers.ShowAds());
    pers.SetInt("no_ads", 1);
    Assert.False(pers.ShowAds());
    pers.SetAchievements(new List<string> { "a", "b" });
    // Achievements are joined with '&', each followed by one, and split back in order.
    Assert.Equal("a&b&", pers.GetString("achi"));
    Assert.Equal(new[] { "a", "b" }, pers.GetAchievements());
    var t = new GameObject("T").transform;
    t.position = new Vector3(1, 2, 3);
    Assert.Equal("1|2|3|0|0|0|1|", pers.TransformToString(t));
    pers.GameStartCount = 3;
    pers.SetFloat("best_distance", 9);
    pers.SfxEnabled = false;
    pers.Save();
    PlayerPrefs.SetString("other", "1");
    // Every PlayerPrefs key goes, the one set directly too; after reloading the counts and records
    // are gone and music is on again, but the SFX setting saved before stays off.
    pers.clearSavedGame();
    Assert.False(PlayerPrefs.HasKey("other"));
    Start("Menu");
    pers = Dependencies.Get<Persistent>();
    Assert.Equal(0, pers.GameStartCount);
    Assert.False(pers.HasKey("best_distance"));
    Assert.False(pers.SfxEnabled);
    Assert.True(pers.MusicEnabled);
    Assert.Equal(-1, pers.GetLevelTreeCount("5", 1));
  }

  [Fact]
  public void EffectsFollowTheDistance()
  {
    Start("Game");
    // Game is disabled so the fast run never ends; speed 150 over 150 frames (2.5 s) gives a
    // distance above 320.
    Dependencies.Get<Game>().enabled = false;
    var walls = Dependencies.Get<WallManager>();
    walls.Speed = 150;
    var colors = Find("ColorManager").GetComponent<ColorManager>();
    for (int x = 0; x < 256; x++)
      colors.ColorMap.SetPixel(x, 1, new Color(x / 255f, 0, 0));
    Vector3 camera = Camera.main.transform.position;
    Frames(150);
    float d = walls.DistanceTraveled;
    Assert.True(d > 320);
    // The background reads column (int)(d × 2) mod 256 and the walls (int)(d × 3) + 192 mod 256:
    // for d = 375, columns 238 and 37.
    Assert.Equal(((int) (d * 2) % 256) / 255f, colors.BackgroundMaterial.color.r, 4);
    Assert.Equal((((int) (d * 3) + 192) % 256) / 255f, colors.WallMaterial.GetColor("_Color").r, 4);
    Assert.Equal(Color.white.r, colors.WallMaterial.GetColor("_GlowMul").r);
    Assert.Equal(1, Find("Border").GetComponent<Image>().color.a);
    Assert.NotEqual(camera, Camera.main.transform.position);
    // The space particles move at minus the wall speed, the tail's emission rate is 50, and some
    // distance marker reads over 300 once thousands commas are removed.
    Assert.Equal(-150, Find("SpaceParticles").GetComponent<ParticleSystem>().startSpeed, 0);
    Assert.Equal(50, Player.GetComponent<Player>().TailParticles.emissionRate);
    Assert.Contains(Find("MarkerInstationator").GetComponentsInChildren<TextMesh>(), m => int.Parse(m.text.Replace(",", "")) > 300);

    var fx = Dependencies.Get<FxManager>();
    fx.SpawnImpact(new Vector3(3, 0, 0));
    fx.SpawnImpact(new Vector3(-3, 0, 0));
    Frames(1);
    var impacts = Find("FxManager").GetComponentsInChildren<Scaler>();
    // Impacts at x 3 and -3 face away from their wall, toward the corridor's middle.
    Assert.Equal(-1, impacts[0].transform.forward.x, 3);
    Assert.Equal(1, impacts[1].transform.forward.x, 3);
    Assert.True(impacts[0].enabled);
    fx.SpawnImpact(new Vector3(5, 0, 0));
    // A third impact reuses the first, moving it to x 5.
    Assert.Equal(5, impacts[0].transform.position.x);
    Start("Menu");
    var menuFx = Camera.main.GetComponent<MenuFx>();
    menuFx.ColorMap.SetPixel(4, 80, Color.red);
    Program.Wait(1);
    // After one second the menu background takes the colour set in its map.
    Assert.Equal(Color.red, menuFx.BackgroundMaterial.color);
  }

  [Fact]
  public void VersionLabelShowsTheBuildNumber()
  {
    Start("Menu");
    string build = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "buildVersion.txt")).Trim();
    // The label is "0.1." plus the trimmed build number from Resources/buildVersion.txt in the
    // output folder.
    Assert.Equal("0.1." + build, TextOf("Version"));
  }

  [Fact]
  public void AdsStayOffOnThisPlatform()
  {
    Start("Game");
    // Ads stay off here with one log line saying so, yet an IAdsManager is still registered.
    Assert.False(UnityAdsInit.ShowUnityAds);
    Assert.Equal(1, Count("UnityAds - Platform not supported"));
    Assert.NotNull(Dependencies.Get<IAdsManager>());
  }

  [Fact]
  public void UnsupportedAppStateClientRefusesBothCalls()
  {
    var client = new UnsupportedAppStateClient("no app state");
    // Both calls throw NotImplementedException carrying the message given to the constructor, and
    // a null message is refused at once.
    Assert.Equal("no app state", Assert.Throws<NotImplementedException>(() => client.LoadState(0, null)).Message);
    Assert.Equal("no app state", Assert.Throws<NotImplementedException>(() => client.UpdateState(0, new byte[0], null)).Message);
    Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
  }

  [Fact]
  public void ButtonPromiseResolvesOnTheFirstClick()
  {
    var button = new GameObject("Button", typeof(Button)).GetComponent<Button>();
    var clicked = new List<Button>();
    ButtonPromise.Promise(button).Done(clicked.Add);
    button.onClick.Invoke();
    button.onClick.Invoke();
    // Only the first click resolves the promise; the second adds nothing.
    Assert.Equal(new[] { button }, clicked);
  }
}
