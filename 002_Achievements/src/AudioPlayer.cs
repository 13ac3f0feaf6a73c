/*
 * Plays short sound effects by ID through one AudioSource, looking each ID up in the SfxDatas list
 * filled in the inspector. Nothing plays when Persistent.SfxEnabled is false, and an ID with no
 * entry only logs a warning.
 */
#region Using Directives

using System.Collections.Generic;
using UnityEngine;

#endregion

[RequireComponent(typeof(AudioSource))]
public class AudioPlayer : MonoBehaviour
{
    #region Fields

    public List<SfxData> SfxDatas;
    private AudioSource source;

    #endregion

    #region Methods

    private void Awake()
    {
        Dependencies.Set(this);
        source = GetComponent<AudioSource>();
    }

    private void Play(AudioClip audio, float volume)
    {
        if (!Dependencies.Get<Persistent>().SfxEnabled)
            return;
        // PlayOneShot lets overlapping effects play together instead of cutting each other off.
        source.PlayOneShot(audio, volume);
    }

    /// <summary>
    /// The first matching entry wins, so later duplicates with the same ID are never played.
    /// </summary>
    public void Play(ID id)
    {
        for (var i = 0; i < SfxDatas.Count; i++)
        {
            var data = SfxDatas[i];
            if (data.Id == id)
            {
                Play(data.Clip, data.Volume);
                return;
            }
        }
        Debug.LogWarning("Sfx not found: " + id);
    }

    #endregion

    #region Nested Types

    [System.Serializable]
    public class SfxData
    {
        #region Fields

        public ID Id;
        public AudioClip Clip;
        /// <summary>
        /// Volume scale passed to PlayOneShot; it defaults to full volume.
        /// </summary>
        public float Volume = 1;

        #endregion
    }

    public enum ID
    {
        JumpStart,
        JumpEnd,
        Button,
        Achievement,
        Death,
        PowerupCollected
    }

    #endregion
}
