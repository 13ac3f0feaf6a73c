/*
 * Plays one sound by ID through the shared AudioPlayer when the object starts, after Delay seconds
 * if Delay is positive.
 */
#region Using Directives

using System.Collections;
using UnityEngine;

#endregion

public class PlayAudio : MonoBehaviour
{
    #region Fields

    public AudioPlayer.ID Id;
    public float Delay;
    public bool PlayOnStart = true;

    #endregion

    #region Methods

    private IEnumerator Start()
    {
        if (PlayOnStart)
        {
            if (Delay > 0)
                yield return new WaitForSeconds(Delay);
            Dependencies.Get<AudioPlayer>().Play(Id);
        }
    }

    #endregion
}
