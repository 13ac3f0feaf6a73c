// Stand-in for UnityEngine's Application, Time, Input, Screen, Debug, PlayerPrefs, Resources, SystemInfo and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
  public enum RuntimePlatform
  {
    LinuxPlayer,
    IPhonePlayer,
    Android,
    WP8Player
  }

  public static class Application
  {
    /// <summary>
    /// This machine's player; (stand-in) a test may set another.
    /// </summary>
    public static RuntimePlatform platform { get; set; }
    public static bool isPlaying { get { return true; } }
    public static int targetFrameRate { get; set; }
    public static int loadedLevel { get; internal set; }

    public static void LoadLevel(string name) { Engine.RequestLevel(Engine.levelNames.IndexOf(name)); }
    public static void LoadLevel(int index) { Engine.RequestLevel(index); }

    /// <summary>
    /// The browser's part: prints the address.
    /// </summary>
    public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

    public static void Quit() { Engine.QuitRequested = true; }

    /// <summary>
    /// The setting PERSISTENT_DATA_PATH, else the current folder.
    /// </summary>
    public static string persistentDataPath
    {
      get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Directory.GetCurrentDirectory(); }
    }
  }

  public static class Time
  {
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float time { get; private set; }
    public static float timeScale { get; set; }
    public static float realtimeSinceStartup { get; private set; }

    internal static void Advance(float seconds)
    {
      unscaledDeltaTime = seconds;
      deltaTime = seconds * timeScale;
      time += deltaTime;
      realtimeSinceStartup += seconds;
    }

    internal static void Reset()
    {
      deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
      timeScale = 1;
    }

    static Time()
    {
      timeScale = 1;
    }
  }

  public static class Screen
  {
    public static int width { get { return 1280; } }
    public static int height { get { return 720; } }
  }

  public enum KeyCode
  {
    None,
    Space,
    Escape,
    B
  }

  public enum TouchPhase
  {
    Began,
    Moved,
    Ended
  }

  public struct Touch
  {
    public Vector2 position;
    public TouchPhase phase;
    public int fingerId;
  }

  public static class Input
  {
    private static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    private static bool mouseNext, mouseHeld, mouseWasHeld;

    public static Vector3 mousePosition { get; private set; }
    public static Touch[] touches { get; private set; }
    public static int touchCount { get { return touches.Length; } }
    public static bool anyKeyDown { get { return down.Count > 0 || GetMouseButtonDown(0); } }

    public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
    public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }

    /// <summary>
    /// (stand-in) The key is down for the next frame.
    /// </summary>
    public static void PressKey(KeyCode key) { pressed.Add(key); }

    /// <summary>
    /// (stand-in) The mouse from the next frame on; Down and Up follow from the change.
    /// </summary>
    public static void SetMouse(Vector3 position, bool held)
    {
      mousePosition = position;
      mouseNext = held;
    }

    /// <summary>
    /// (stand-in) The touches from now on.
    /// </summary>
    public static void SetTouches(params Touch[] current) { touches = current; }

    internal static void NextFrame()
    {
      down = pressed;
      pressed = new HashSet<KeyCode>();
      mouseWasHeld = mouseHeld;
      mouseHeld = mouseNext;
    }

    internal static void Reset()
    {
      pressed.Clear();
      down.Clear();
      mouseNext = mouseHeld = mouseWasHeld = false;
      mousePosition = Vector3.zero;
      touches = new Touch[0];
    }

    static Input()
    {
      Reset();
    }
  }

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
  }

  /// <summary>
  /// Kept in PlayerPrefs.json in Application.persistentDataPath once saved.
  /// </summary>
  public static class PlayerPrefs
  {
    private static Dictionary<string, string> store;

    private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

    private static Dictionary<string, string> Store
    {
      get
      {
        if (store == null)
          store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        return store;
      }
    }

    public static bool HasKey(string key) { return Store.ContainsKey(key); }
    public static void SetString(string key, string value) { Store[key] = value; }
    public static void DeleteAll() { Store.Clear(); }

    public static string GetString(string key)
    {
      string value;
      return Store.TryGetValue(key, out value) ? value : "";
    }

    public static void Save()
    {
      Directory.CreateDirectory(Application.persistentDataPath);
      File.WriteAllText(FilePath, JsonSerializer.Serialize(Store));
    }

    /// <summary>
    /// Forgets what is not saved; the file is read again on the next use.
    /// </summary>
    internal static void Reset() { store = null; }
  }

  public class TextAsset : Object
  {
    public string text { get; internal set; }
    public override string ToString() { return text; }
  }

  public static class Resources
  {
    /// <summary>
    /// The file Resources/path.* beside the running program, as a TextAsset, or null.
    /// </summary>
    public static Object Load(string path)
    {
      string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
      string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
      return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
    }

    public static T Load<T>(string path) where T : Object { return Load(path) as T; }
  }

  public static class SystemInfo
  {
    /// <summary>
    /// The machine's product name where the firmware tells it, else the operating system.
    /// </summary>
    public static string deviceModel
    {
      get
      {
        const string dmi = "/sys/devices/virtual/dmi/id/product_name";
        return File.Exists(dmi) ? File.ReadAllText(dmi).Trim() : System.Runtime.InteropServices.RuntimeInformation.OSDescription;
      }
    }

    /// <summary>
    /// Megabytes of video memory where a graphics card's driver tells it, else 0.
    /// </summary>
    public static int graphicsMemorySize
    {
      get
      {
        string[] cards = Directory.Exists("/sys/class/drm") ? Directory.GetDirectories("/sys/class/drm", "card*") : new string[0];
        return cards.Select(card => Path.Combine(card, "device", "mem_info_vram_total")).Where(File.Exists)
          .Select(file => (int) (long.Parse(File.ReadAllText(file).Trim()) >> 20)).FirstOrDefault();
      }
    }
  }

  /// <summary>
  /// Sends the POST in the background.
  /// </summary>
  public class WWW
  {
    private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public readonly byte[] postData;

    public WWW(string url, byte[] postData)
    {
      this.postData = postData;
      client.PostAsync(url, new ByteArrayContent(postData));
    }
  }
}
