// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local platform, as in Unity's editor, that signs in a local user and keeps what is reported.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
  public interface ILocalUser
  {
    bool authenticated { get; }
    string userName { get; }
    void Authenticate(Action<bool> callback);
  }
}

namespace UnityEngine
{
  public static class Social
  {
    private class LocalUser : ILocalUser
    {
      public bool authenticated { get; set; }
      public string userName { get; set; }

      public void Authenticate(Action<bool> callback)
      {
        authenticated = true;
        userName = Environment.UserName;
        callback(true);
      }
    }

    private static LocalUser user = new LocalUser();
    private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
    private static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

    public static ILocalUser localUser { get { return user; } }

    public static void ReportProgress(string achievementId, double percent, Action<bool> callback)
    {
      progress[achievementId] = percent;
      callback(true);
    }

    public static void ReportScore(long score, string board, Action<bool> callback)
    {
      scores.Add(new KeyValuePair<string, long>(board, score));
      callback(true);
    }

    /// <summary>
    /// The leaderboard's UI: prints the kept scores, best first.
    /// </summary>
    public static void ShowLeaderboardUI()
    {
      Console.WriteLine("Leaderboard (" + scores.Count + " scores)");
      foreach (var score in scores.OrderByDescending(s => s.Value))
        Console.WriteLine("  " + score.Key + ": " + user.userName + " " + score.Value);
    }

    /// <summary>
    /// Unity's Social class has no Reset; this one replaces the user with a fresh, signed-out one
    /// and drops all kept progress and scores.
    /// </summary>
    internal static void Reset()
    {
      user = new LocalUser();
      progress.Clear();
      scores.Clear();
    }
  }
}
