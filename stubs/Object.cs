// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and their attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    private string objectName;
    [NonSerialized] internal bool destroyed;

    public virtual string name
    {
      get { return objectName; }
      set { objectName = value; }
    }

    internal static bool Alive(Object o)
    {
      return !ReferenceEquals(o, null) && !o.destroyed;
    }

    public static bool operator ==(Object a, Object b)
    {
      if (!Alive(a) || !Alive(b))
        return !Alive(a) && !Alive(b);
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return Alive(o); }
    /// <summary>
    /// This stub compares references only, so a destroyed object does not equal null here; Unity's
    /// Equals compares the way == does and treats a destroyed object as equal to null.
    /// </summary>
    public override bool Equals(object o) { return ReferenceEquals(this, o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static T Instantiate<T>(T original) where T : Object { return (T) Engine.Clone(original); }
    public static void Destroy(Object obj) { Engine.Destroy(obj); }

    public static void DontDestroyOnLoad(Object obj)
    {
      // This stub marks the root of the whole hierarchy persistent even when obj sits on a child;
      // Unity only accepts root objects and logs a warning for any other object.
      GameObject go = obj as GameObject ?? ((Component) obj).gameObject;
      go.Root.persistent = true;
    }
  }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool prefab, persistent;
    /// <summary>
    /// The tag is a plain field that takes any string; Unity's tag property throws when it is set
    /// to a tag that is not defined in the project.
    /// </summary>
    public string tag = "Untagged";
    public int layer;

    public GameObject(string name, params Type[] components)
    {
      this.name = name;
      transform = (Transform) Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
      Engine.objects.Add(this);
      foreach (Type type in components)
        if (type != typeof(RectTransform))
          AddComponent(type);
    }

    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy
    {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    internal GameObject Root
    {
      get { return transform.parent == null ? this : transform.parent.gameObject.Root; }
    }

    /// <summary>
    /// Prefabs and their children are not in the scene: no messages, not found by tag.
    /// </summary>
    internal bool InScene
    {
      get { return !destroyed && !Root.prefab; }
    }

    public void SetActive(bool value)
    {
      bool was = activeInHierarchy;
      activeSelf = value;
      if (!was && activeInHierarchy)
        Engine.AwakeTree(this);
    }

    internal Component Attach(Component c)
    {
      c.go = this;
      components.Add(c);
      return c;
    }

    public Component AddComponent(Type type)
    {
      foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
        if (!r.type.IsAbstract && GetComponent(r.type) == null)
          AddComponent(r.type);
      Component c = Attach((Component) Activator.CreateInstance(type, true));
      if (!Engine.building && InScene && activeInHierarchy)
        Engine.Awake(c);
      return c;
    }

    public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

    internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

    /// <summary>
    /// This object and its children, depth first, active objects only.
    /// </summary>
    public T[] GetComponentsInChildren<T>()
    {
      var found = new List<T>();
      if (activeInHierarchy)
      {
        found.AddRange(components.OfType<T>());
        foreach (Transform child in transform.children)
          found.AddRange(child.gameObject.GetComponentsInChildren<T>());
      }
      return found.ToArray();
    }

    public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      return Engine.Scene.Where(go => go.tag == tag).ToArray();
    }
  }

  public class Component : Object
  {
    [NonSerialized] internal GameObject go;
    [NonSerialized] internal bool awoken, started;

    public GameObject gameObject { get { return go; } }
    public Transform transform { get { return go.transform; } }

    public override string name
    {
      get { return go.name; }
      set { go.name = value; }
    }

    public string tag
    {
      get { return go.tag; }
      set { go.tag = value; }
    }

    public T GetComponent<T>() { return go.GetComponent<T>(); }
  }

  public class Behaviour : Component
  {
    /// <summary>
    /// The flag is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's
    /// enabled property.
    /// </summary>
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      // The coroutine starts even when the owner's game object is inactive; Unity refuses to start
      // a coroutine on an inactive game object and logs an error.
      var co = new Coroutine(this, routine);
      Engine.coroutines.Add(co);
      co.Step();
      return co;
    }

    public static void print(object message) { Debug.Log(message); }
  }

  /// <summary>
  /// A running coroutine: resumes the frame after its yield, or once its WaitForSeconds has passed
  /// in scaled time.
  /// </summary>
  public sealed class Coroutine
  {
    internal readonly MonoBehaviour owner;
    private readonly IEnumerator routine;
    private int readyFrame;
    private float resumeAt;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
      this.owner = owner;
      this.routine = routine;
    }

    internal bool Ready { get { return Engine.frameCount >= readyFrame && Time.time >= resumeAt; } }

    internal void Step()
    {
      if (!Engine.Run(owner, "coroutine", () => done = !routine.MoveNext()))
        done = true;
      if (done)
        return;
      readyFrame = Engine.frameCount + 1;
      var wait = routine.Current as WaitForSeconds;
      if (wait != null)
        resumeAt = Time.time + wait.seconds;
    }
  }

  public sealed class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    internal readonly Type type;

    public RequireComponent(Type type)
    {
      this.type = type;
    }
  }

  public sealed class ExecuteInEditMode : Attribute { }

  public sealed class HeaderAttribute : Attribute
  {
    public HeaderAttribute(string header) { }
  }
}
