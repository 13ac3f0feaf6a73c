/*
 * Keeps settings in an in-memory dictionary that is stored as one JSON string under the
 * PlayerPrefs key "JSON". Load replaces the dictionary from that string, and Save writes it back.
 * Setters touch only memory until Save runs. Getters return 0 or null for absent keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using fenladex;

public class PlayerPrefsWrapper : MonoBehaviour {

  private Dictionary<string, object> data = new Dictionary<string, object>();

  protected void Load() 
  {
    if (!PlayerPrefs.HasKey("JSON"))
    {
      Debug.Log("No JSON data found");
      return;
    }

    data = (Dictionary<string, object>)Json.Deserialize(PlayerPrefs.GetString("JSON"));
    Debug.Log("DATA JSON: " + PlayerPrefs.GetString("JSON"));
    Debug.Log("DATA: " + List());
  }

  public void Save() 
  {
    string saveString = Json.Serialize(data);
    PlayerPrefs.SetString("JSON", saveString);
    PlayerPrefs.Save();
  }

  protected void Clear()
  {
    data.Clear();
  }

  public string List() 
  {
    string listStr = "\n";
    foreach (var key in data.Keys)
      listStr += key + "=" + data[key] + "\n";
    return listStr;
  }

  public void SetFloat(string id, float f)
  {
    data[id] = f;
  }

  public void SetInt(string id, int i)
  {
    data[id] = i;
  }

  public void SetString(string id, string s)
  {
    data[id] = s;
  }

  public float GetFloat(string id) 
  {
    // Convert accepts any stored numeric type, such as a double or long parsed back from JSON, and
    // narrows it to float.
    return data.ContainsKey(id) ? (float) Convert.ToDouble(data[id]) : 0;
  }

  public int GetInt(string id) 
  {
    return data.ContainsKey(id) ? Convert.ToInt32(data[id]) : 0;
  }

  public string GetString(string id) 
  {
    return data.ContainsKey(id) ? (string) data[id] : null;
  }

  public bool HasKey(string id)
  {
    return data.ContainsKey(id);
  }

}
