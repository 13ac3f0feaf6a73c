using System;
using System.Collections.Generic;

/// <summary>
/// Keeps one instance per type, so components find each other without scene references. Set
/// replaces an earlier instance of the same type.
/// </summary>
public static class Dependencies
{
  private static Dictionary<Type, object> instances = new Dictionary<Type, object>();

  public static void Set<T>(T instance) where T : class
  {
    instances[typeof(T)] = instance;
  }

  /// <summary>
  /// Null when nothing was set under T.
  /// </summary>
  public static T Get<T>() where T : class
  {
    object instance;
    instances.TryGetValue(typeof(T), out instance);
    return instance as T;
  }
}
