using System;
using System.Collections.Generic;

namespace Promises
{
  /// <summary>
  /// A value that arrives later. Done callbacks run when it is resolved, or at once when it already
  /// is. Only the first Resolve counts.
  /// </summary>
  public class Promise<T>
  {
    private List<Callback> callbacks = new List<Callback>();
    private bool resolved = false;
    private T value;

    public Promise<T> Done(Action<T> callback)
    {
      Callback cb = new Callback(callback, Callback.Condition.Success, true);
      callbacks.Add(cb);
      if (resolved)
        Run(cb);
      return this;
    }

    internal void Resolve(T value)
    {
      if (resolved)
        return;
      resolved = true;
      this.value = value;
      foreach (var cb in callbacks.ToArray())
        Run(cb);
    }

    private void Run(Callback cb)
    {
      if (cb.Cond != Callback.Condition.Fail)
        cb.Del.DynamicInvoke(value);
    }
  }
}
