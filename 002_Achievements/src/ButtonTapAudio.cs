/*
 * Plays the Button sound through the shared AudioPlayer whenever the sibling Button is clicked.
 */
#region Using Directives

using UnityEngine;
using UnityEngine.UI;

#endregion

[RequireComponent(typeof(Button))]
public class ButtonTapAudio : MonoBehaviour
{
    #region Methods

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(onClick);
    }

    private void onClick()
    {
        Dependencies.Get<AudioPlayer>().Play(AudioPlayer.ID.Button);
    }

    #endregion
}
