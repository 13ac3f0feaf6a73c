/*
 * Awake loads a JSON text resource into a static key-to-string table, and Get serves formatted
 * lookups from it. Misses are counted per key, and MissingText lists them as quoted "key" : "key"
 * lines.
 */
using UnityEngine;
using System.Collections.Generic;
using fenladex;

public class Localization : MonoBehaviour {

  private static Dictionary<string,int> missingText = new Dictionary<string, int>();
  public static string MissingText
  {
    get 
    {
      string text = "";
      foreach (var key in missingText.Keys)
        text += "\"" + key + "\" : \"" + key + "\"\n";
      return text;
    }
  }

  private static Dictionary<string, string> dict = new Dictionary<string, string>();

  void Awake()
  {
    TextAsset text = Resources.Load<TextAsset>("text_en");
    Dictionary<string, object> dict_en = (Dictionary<string, object>) Json.Deserialize(text.text);
    foreach (var key in dict_en.Keys)
      dict[key] = dict_en[key].ToString();
  }

  public static string Get(string key, params object[] values)
  {
    string result;
    if (dict.TryGetValue(key, out result))
    {
      // Stored values are composite format strings, so "{0} points" with value 5 gives "5 points".
      return string.Format(result, values);
    }

    if (missingText.ContainsKey(key))
      missingText[key] += 1;
    else
      missingText.Add(key, 1);

    // A missing key shows up bracketed, e.g. "[title]".
    return "[" + key + "]";
  }

}
