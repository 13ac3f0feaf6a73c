/*
 * Adds game-specific storage on top of PlayerPrefsWrapper. Awake registers it, loads stored values
 * and reads the sfx and music flags. Save writes those flags back before the base save. Helpers
 * build keys for the game start count, achievements, level records and the ad flag. Achievements
 * are stored as one string in which every entry is followed by '&'.
 */
#region Using Directives

using System.Collections.Generic;
using UnityEngine;

#endregion

public class Persistent : PlayerPrefsWrapper
{
    #region Fields

    public int GameStartCount
    {
        // Returns 0 when the key is missing.
        get
        {
            if (HasKey("GameStarts"))
                return GetInt("GameStarts");

            return 0;
        }
        set { SetInt("GameStarts", value); }
    }

    public bool SfxEnabled = true;
    public bool MusicEnabled = true;

    #endregion

    #region Methods

    public void Awake()
    {
        Dependencies.Set(this);
        Load();
        // Both keys must exist; if either is missing, both flags fall back to on.
        if (HasKey("sfx") && HasKey("music"))
        {
            SfxEnabled = GetInt("sfx") > 0;
            MusicEnabled = GetInt("music") > 0;
        }
        else
        {
            SfxEnabled = true;
            MusicEnabled = true;
        }
    }

    /// <summary>
    /// The flags are written to storage only here, so a toggle is kept only once Save runs.
    /// </summary>
    public void Save()
    {
        SetInt("sfx", SfxEnabled ? 1 : 0);
        SetInt("music", MusicEnabled ? 1 : 0);
        base.Save();
    }

    public string TransformToString(Transform t)
    {
        // Position, then the rotation quaternion, with every value followed by '|'.
        return t.position.x + "|" + t.position.y + "|" + t.position.z + "|"+
                t.rotation.x + "|" + t.rotation.y + "|" + t.rotation.z + "|" + t.rotation.w + "|";
    }

    public List<string> GetAchievements()
    {
        if(!HasKey("achi"))
            return new List<string>();
        // Entries are '&'-separated; the empty entry after the trailing separator is dropped.
        var array = GetString("achi").Split(new[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries);
        var list = new List<string>();
        list.AddRange(array);
        return list;
    }

    public void SetAchievements(List<string> data)
    {
        string save = string.Empty;
        foreach (var s in data)
        {
            // Every entry gets a trailing '&'; for example, ["a","b"] gives "a&b&" and an empty
            // list gives "".
            save = save + s + "&";
        }
        Debug.Log("set: " + save);
        SetString("achi", save);
    }

    public bool IsRecord(string levelId, int fireArea, float treePercentage)
    {
        var record = GetLevelTreeCount(levelId, fireArea);
        // With no record (-1) any value counts. Otherwise the new percentage must be strictly
        // higher, so 0.5 against a record of 0.5 is not a record.
        return record < 0 || treePercentage > record;
    }

    public float GetLevelTreeCount(string levelId, int fireArea)
    {
        // The key joins id and area with '_', e.g. "l_" + "5" + "_" + 12 gives "l_5_12".
        if (HasKey("l_" + levelId + "_" + fireArea))
            return GetFloat("l_" + levelId + "_" + fireArea);
        return -1;
    }

    public void SetLevelTreeCount(string levelId, int fireArea, float treePercentage)
    {
        SetFloat("l_" + levelId + "_" + fireArea, treePercentage);
    }

    public void clearSavedGame()
    {
        // Wipes all PlayerPrefs, then calls Clear, then Save, which writes the current sfx and
        // music flags back.
        PlayerPrefs.DeleteAll();
        Clear();
        Save();
    }

    public bool ShowAds()
    {
        if (HasKey("no_ads"))
        {
            // Any nonzero no_ads value turns ads off, and a missing key means ads are on.
            return GetInt("no_ads") == 0;
        }
        return true;
    }

    #endregion
}
