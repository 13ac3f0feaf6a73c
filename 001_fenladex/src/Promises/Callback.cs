/*
 * An immutable record that pairs a delegate with the condition it applies under (always, success
 * or fail) and an IsReturnValue flag; all are set once in the constructor.
 */
using System;

namespace Promises
{

  internal class Callback
  {
    public enum Condition { Always, Success, Fail }

    private bool isReturnValue;
    private Delegate del;
    private Condition cond;

    public Callback(Delegate del, Condition cond, bool isReturnValue)
    {
      this.del = del;
      this.cond = cond;
      this.isReturnValue = isReturnValue;
    }

    public bool IsReturnValue
    {
      get { return isReturnValue; }
    }

    public Delegate Del
    {
      get { return del; }
    }

    public Condition Cond
    {
      get { return cond; }
    }

  }
}
