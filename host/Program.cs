/*
 * Runs the game from standard input. It registers the levels, requests the first one, and runs one
 * frame so that level loads. It then handles one command per line until input ends, a quit line is
 * read, or Application.Quit is called. Every frame advances a fixed 1/60 s, so waits are counted
 * in frames. Click, Screen and PrintSounds all read the scene through Objects, and PrintSounds
 * runs after every line to report one-shots that were not reported before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part on the stand-in. Loads "Menu" (or the level named by the first
/// argument) and reads one command a line: wait S, key K, click NAME, screen, quit.
/// </summary>
public static class Program
{
  public const float FrameLength = 1 / 60f;

  /// <summary>
  /// Holds, for each AudioSource, how many of its one-shots have already been printed.
  /// </summary>
  private static readonly Dictionary<AudioSource, int> soundsHeard = new Dictionary<AudioSource, int>();

  public static void Main(string[] args)
  {
    Levels.Add();
    // LoadLevel only records the request; the Frame that follows builds the level. An unknown name
    // maps to index -1, which is logged and loads nothing.
    Application.LoadLevel(args.Length > 0 ? args[0] : "Menu");
    Frame();
    string line;
    while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
      // Splitting into at most two parts keeps names with spaces whole, e.g. "click Play Again"
      // gives the name "Play Again".
      string[] words = line.Trim().Split(new[] { ' ' }, 2);
      string argument = words.Length > 1 ? words[1].Trim() : "";
      KeyCode key;
      if (words[0] == "wait")
        Wait(float.Parse(argument, CultureInfo.InvariantCulture));
      else if (words[0] == "key" && Enum.TryParse(argument, out key))
      {
        // A pressed key counts as down only during the next frame, so exactly one frame runs for
        // it.
        Input.PressKey(key);
        Frame();
      }
      else if (words[0] == "click")
      {
        if (!Click(argument))
          Console.WriteLine("No active button named " + argument);
        // The frame after a click lets scripts react to it before the next command is read.
        Frame();
      }
      else if (words[0] == "screen")
        foreach (string shown in Screen())
          Console.WriteLine(shown);
      else if (words[0] != "")
        Console.WriteLine("Commands: wait S, key K (" + string.Join(", ", Enum.GetNames(typeof(KeyCode)).Skip(1)) + "), click NAME, screen, quit");
      PrintSounds();
    }
    // After the loop ends, every enabled behaviour in the scene gets OnApplicationQuit.
    Engine.Broadcast("OnApplicationQuit");
  }

  public static void Frame()
  {
    Engine.Frame(FrameLength);
  }

  public static void Wait(float seconds)
  {
    // Rounds seconds to whole frames: wait 0.5 gives 30 frames and wait 0.01 gives 1. The loop
    // also stops at once if Application.Quit is called.
    for (int i = 0; i < Math.Round(seconds / FrameLength) && !Engine.QuitRequested; i++)
      Frame();
  }

  /// <summary>
  /// Active scene objects in hierarchy order.
  /// </summary>
  public static IEnumerable<GameObject> Objects()
  {
    return Engine.Roots.SelectMany(Tree);
  }

  private static IEnumerable<GameObject> Tree(GameObject go)
  {
    yield return go;
    // Roots are already active, so only children need the activeSelf check. Skipping an inactive
    // child also skips its whole subtree.
    for (int i = 0; i < go.transform.childCount; i++)
      if (go.transform.GetChild(i).gameObject.activeSelf)
        foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject))
          yield return child;
  }

  /// <summary>
  /// Clicks the active button on the object of that name, as a tap on it would.
  /// </summary>
  public static bool Click(string name)
  {
    // Objects without a Button are skipped, so a same-named text shown first does not hide the
    // button. Among same-named buttons, the first enabled one in hierarchy order wins.
    Button button = Objects().Where(go => go.name == name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
    if (button == null)
      return false;
    // Invokes the listeners directly; the button's interactable state is not checked.
    button.onClick.Invoke();
    return true;
  }

  /// <summary>
  /// What would be on screen: texts, buttons, icons and the music's state.
  /// </summary>
  public static List<string> Screen()
  {
    var shown = new List<string>();
    foreach (GameObject go in Objects())
    {
      Text text = go.GetComponent<Text>();
      TextMesh mesh = go.GetComponent<TextMesh>();
      Image image = go.GetComponent<Image>();
      AudioSource source = go.GetComponent<AudioSource>();
      if (text != null)
        shown.Add(go.name + ": " + text.text);
      if (mesh != null)
        shown.Add(go.name + ": " + mesh.text);
      if (image != null && image.sprite != null)
        shown.Add(go.name + ": " + image.sprite.name);
      if (go.GetComponent<Button>() != null)
        shown.Add(go.name + " [button]" + (go.GetComponent<fenladex.gui.SlideInOut>() != null && ((RectTransform) go.transform).anchoredPosition.x != 0 ? " (slid out)" : ""));
      if (source != null && source.clip != null)
        shown.Add(source.clip.name + ": " + (source.isPlaying ? "playing" : "stopped"));
    }
    return shown;
  }

  private static void PrintSounds()
  {
    foreach (AudioSource source in Objects().Select(go => go.GetComponent<AudioSource>()).Where(s => s != null))
    {
      int heard;
      soundsHeard.TryGetValue(source, out heard);
      // Only the clips past the stored count are printed; e.g. with 3 already heard and 5 now, the
      // last two are printed.
      if (source.OneShots.Count > heard)
        Console.WriteLine("Sounds: " + string.Join(" ", source.OneShots.Skip(heard).Select(clip => clip.name)));
      // The count is stored even when nothing was printed, so the same clips are never reported
      // twice.
      soundsHeard[source] = source.OneShots.Count;
    }
  }
}
