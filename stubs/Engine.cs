// Stand-in for the Unity engine's player loop: levels, the frame order, cloning, destruction and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Advertisements;

namespace UnityEngine
{
  /// <summary>
  /// (stand-in) The host's controls: levels, frames, prefabs and a reset for tests.
  /// </summary>
  public static class Engine
  {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<string> levelNames = new List<string>();
    private static readonly List<Action> levelBuilds = new List<Action>();
    private static readonly List<Object> destroyQueue = new List<Object>();
    private static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
    private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
    internal static int pendingLevel = -1;
    internal static int frameCount;
    internal static bool building;

    /// <summary>
    /// Set by Application.Quit.
    /// </summary>
    public static bool QuitRequested { get; internal set; }

    /// <summary>
    /// Active scene objects without a parent, in the order they were made.
    /// </summary>
    public static GameObject[] Roots
    {
      get { return Scene.Where(go => go.transform.parent == null).ToArray(); }
    }

    internal static IEnumerable<GameObject> Scene
    {
      get { return objects.Where(go => go.InScene && go.activeInHierarchy).ToList(); }
    }

    /// <summary>
    /// The level's index is the order in which it is added.
    /// </summary>
    public static void AddLevel(string name, Action build)
    {
      levelNames.Add(name);
      levelBuilds.Add(build);
    }

    /// <summary>
    /// Marks a root built by a level as a prefab: out of the scene, kept over level loads.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
      go.prefab = true;
      return go;
    }

    public static void Reset()
    {
      foreach (GameObject go in objects.ToArray())
        DestroyTree(go);
      coroutines.Clear();
      destroyQueue.Clear();
      levelNames.Clear();
      levelBuilds.Clear();
      touching.Clear();
      pendingLevel = -1;
      frameCount = 0;
      QuitRequested = false;
      Application.loadedLevel = 0;
      Application.platform = RuntimePlatform.LinuxPlayer;
      LightmapSettings.lightmaps = new LightmapData[0];
      Advertisement.isSupported = false;
      Time.Reset();
      Input.Reset();
      PlayerPrefs.Reset();
      Social.Reset();
      DOTween.Reset();
    }

    /// <summary>
    /// One frame of the given unscaled length, in Unity's order.
    /// </summary>
    public static void Frame(float seconds)
    {
      frameCount++;
      Time.Advance(seconds);
      Input.NextFrame();
      LoadPending();
      for (bool more = true; more; )
      {
        more = false;
        foreach (MonoBehaviour b in Behaviours())
          if (!b.started && b.enabled && Live(b))
          {
            b.started = more = true;
            var routine = Send(b, "Start") as IEnumerator;
            if (routine != null)
              b.StartCoroutine(routine);
          }
      }
      Message("Update");
      DOTween.Step();
      foreach (Coroutine co in coroutines.ToArray())
        if (!co.done && Live(co.owner) && co.Ready)
          co.Step();
      coroutines.RemoveAll(co => co.done || !Live(co.owner));
      Message("LateUpdate");
      Triggers();
      ProcessDestroys();
      LoadPending();
    }

    /// <summary>
    /// Sends a message to every enabled behaviour in the scene, e.g. OnApplicationQuit.
    /// </summary>
    public static void Broadcast(string message, params object[] args)
    {
      foreach (MonoBehaviour b in Behaviours())
        if (b.enabled && Live(b))
          Send(b, message, args);
    }

    private static List<MonoBehaviour> Behaviours()
    {
      return Scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
    }

    private static bool Live(Component c)
    {
      return Object.Alive(c) && c.go.InScene && c.go.activeInHierarchy;
    }

    private static void Message(string message)
    {
      foreach (MonoBehaviour b in Behaviours())
        if (b.started && b.enabled && Live(b))
          Send(b, message);
    }

    /// <summary>
    /// Finds the message by name at any access level, most derived first.
    /// </summary>
    internal static object Send(MonoBehaviour b, string message, params object[] args)
    {
      var key = Tuple.Create(b.GetType(), message);
      MethodInfo method;
      if (!messages.TryGetValue(key, out method))
      {
        for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
          method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
            .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
        messages[key] = method;
      }
      object result = null;
      if (method != null)
        Run(b, message, () => result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null));
      return result;
    }

    /// <summary>
    /// As in Unity, an exception in a script is logged and the frame goes on.
    /// </summary>
    internal static bool Run(Component c, string what, Action action)
    {
      try
      {
        action();
        return true;
      }
      catch (Exception e)
      {
        string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
        Debug.LogError(e.GetType().Name + " in " + c.GetType().Name + "." + what + ": " + e.Message + " " + where);
        return false;
      }
    }

    /// <summary>
    /// This sends only Awake, whereas Unity follows Awake with OnEnable for each enabled script on
    /// an active object.
    /// </summary>
    internal static void Awake(Component c)
    {
      if (c.awoken)
        return;
      c.awoken = true;
      if (c is MonoBehaviour)
        Send((MonoBehaviour) c, "Awake");
    }

    internal static void AwakeTree(GameObject go)
    {
      if (building || !go.InScene || !go.activeInHierarchy)
        return;
      foreach (Component c in go.components.ToArray())
        if (Object.Alive(c))
          Awake(c);
      foreach (Transform child in go.transform.children.ToArray())
        AwakeTree(child.gameObject);
    }

    internal static void RequestLevel(int index)
    {
      if (index < 0 || index >= levelBuilds.Count)
        Debug.LogError("Level " + index + " is not in the build");
      else
        pendingLevel = index;
    }

    /// <summary>
    /// Destroys every root that is neither kept nor a prefab, builds the level, then wakes what it made.
    /// </summary>
    private static void LoadPending()
    {
      if (pendingLevel < 0)
        return;
      int index = pendingLevel;
      pendingLevel = -1;
      foreach (GameObject go in objects.ToArray())
        if (go.transform.parent == null && !go.persistent && !go.prefab && !go.destroyed)
          DestroyTree(go);
      Application.loadedLevel = index;
      building = true;
      try
      {
        levelBuilds[index]();
      }
      finally
      {
        building = false;
      }
      foreach (GameObject go in objects.ToArray())
        if (go.transform.parent == null)
          AwakeTree(go);
    }

    internal static void Destroy(Object obj)
    {
      if (Object.Alive(obj) && !destroyQueue.Contains(obj))
        destroyQueue.Add(obj);
    }

    private static void ProcessDestroys()
    {
      foreach (Object obj in destroyQueue.ToArray())
      {
        var go = obj as GameObject;
        var c = obj as Component;
        if (go != null)
        {
          if (go.transform.parent != null)
            go.transform.parent.children.Remove(go.transform);
          DestroyTree(go);
        }
        else if (c != null)
        {
          c.go.components.Remove(c);
          c.destroyed = true;
        }
        else
          obj.destroyed = true;
      }
      destroyQueue.Clear();
    }

    /// <summary>
    /// Marks the tree as destroyed without sending OnDisable or OnDestroy, which Unity sends to the
    /// scripts of destroyed objects, including those removed by a level load.
    /// </summary>
    private static void DestroyTree(GameObject go)
    {
      go.destroyed = true;
      objects.Remove(go);
      foreach (Component c in go.components)
        c.destroyed = true;
      foreach (Transform child in go.transform.children)
        DestroyTree(child.gameObject);
    }

    /// <summary>
    /// A trigger that starts to overlap another collider sends OnTriggerEnter to both objects.
    /// </summary>
    private static void Triggers()
    {
      // Here a contact starts from overlapping bounds alone, and only OnTriggerEnter is sent.
      // Unity needs a Rigidbody or CharacterController on one side, and it also sends
      // OnTriggerStay and OnTriggerExit.
      var colliders = Scene.SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
      var now = new HashSet<Tuple<Collider, Collider>>();
      foreach (Collider a in colliders)
        if (a.isTrigger)
          foreach (Collider b in colliders)
            if (b.go != a.go && a.bounds.Intersects(b.bounds) && now.Add(Tuple.Create(a, b)) && !touching.Contains(Tuple.Create(a, b)) && !now.Contains(Tuple.Create(b, a)))
            {
              foreach (MonoBehaviour m in a.go.components.OfType<MonoBehaviour>().ToList())
                Send(m, "OnTriggerEnter", b);
              foreach (MonoBehaviour m in b.go.components.OfType<MonoBehaviour>().ToList())
                Send(m, "OnTriggerEnter", a);
            }
      touching = now;
    }

    /// <summary>
    /// Clones the whole hierarchy; references into it point at the copies. Awake runs on the clone
    /// at once when it is active.
    /// </summary>
    internal static Object Clone(Object original)
    {
      GameObject source = original as GameObject ?? ((Component) original).gameObject;
      var map = new Dictionary<object, object>();
      GameObject copy = CloneTree(source, map);
      copy.name = source.name + " (Clone)";
      foreach (var pair in map.ToList())
        if (pair.Key is Component)
          CopyFields(pair.Key, pair.Value, map);
      AwakeTree(copy);
      return (Object) map[original];
    }

    private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
    {
      var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
      go.tag = source.tag;
      go.layer = source.layer;
      go.SetActive(source.activeSelf);
      map[source] = go;
      map[source.transform] = go.transform;
      foreach (Component c in source.components)
        if (c != source.transform)
          map[c] = go.Attach((Component) Activator.CreateInstance(c.GetType(), true));
      foreach (Transform child in source.transform.children)
        CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
      return go;
    }

    /// <summary>
    /// Copies public fields (all fields of the stand-in's own types), but no [NonSerialized] one.
    /// </summary>
    private static void CopyFields(object source, object target, Dictionary<object, object> map)
    {
      for (Type t = source.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
            f.SetValue(target, CopyValue(f.GetValue(source), map));
    }

    private static object CopyValue(object value, Dictionary<object, object> map)
    {
      object mapped;
      if (value is Object)
        return map.TryGetValue(value, out mapped) ? mapped : value;
      var array = value as Array;
      if (array != null)
      {
        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
        for (int i = 0; i < array.Length; i++)
          copy.SetValue(CopyValue(array.GetValue(i), map), i);
        return copy;
      }
      if (value is IList && value.GetType().IsGenericType)
      {
        var copy = (IList) Activator.CreateInstance(value.GetType());
        foreach (object item in (IList) value)
          copy.Add(CopyValue(item, map));
        return copy;
      }
      if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().Assembly != typeof(object).Assembly)
      {
        object copy = Activator.CreateInstance(value.GetType(), true);
        CopyFields(value, copy, map);
        return copy;
      }
      return value;
    }
  }
}
