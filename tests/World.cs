using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in is one static world: each test starts it empty, with its own PlayerPrefs folder,
/// repeatable random draws and the log captured.
/// </summary>
public abstract class World
{
  protected readonly StringWriter Log = new StringWriter();

  protected World()
  {
    Engine.Reset();
    Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
    typeof(UnityAdsInit).GetProperty("ShowUnityAds").SetValue(null, false);
    UnityEngine.Random.InitState(7);
    System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    Console.SetOut(Log);
  }

  /// <summary>
  /// Starts the program on the host's level, as a new run would: saved PlayerPrefs stay.
  /// </summary>
  protected static void Start(string level)
  {
    Engine.Reset();
    Levels.Add();
    Application.LoadLevel(level);
    Program.Frame();
  }

  protected static void Frames(int count)
  {
    for (int i = 0; i < count; i++)
      Program.Frame();
  }

  protected static GameObject Find(string name)
  {
    return Program.Objects().FirstOrDefault(go => go.name == name);
  }

  protected int Count(string logged)
  {
    return Log.ToString().Split('\n').Count(line => line.Contains(logged));
  }
}
