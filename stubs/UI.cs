// Stand-in for UnityEngine.UI and UnityEngine.Events: UI parts keep their text, colour and sprite; a button's click runs its listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public class UnityEvent
  {
    private readonly List<UnityAction> listeners = new List<UnityAction>();

    public void AddListener(UnityAction call) { listeners.Add(call); }

    public void Invoke()
    {
      foreach (UnityAction call in listeners.ToArray())
        call();
    }
  }
}

namespace UnityEngine.UI
{
  using UnityEngine.Events;

  public class Graphic : MonoBehaviour
  {
    public Color color = Color.white;
  }

  public class Text : Graphic
  {
    public string text;
  }

  public class Image : Graphic
  {
    public Sprite sprite;
  }

  public class Button : MonoBehaviour
  {
    /// <summary>
    /// Listeners are added at run time, so a clone starts with none.
    /// </summary>
    [NonSerialized] public readonly UnityEvent onClick = new UnityEvent();
  }
}
