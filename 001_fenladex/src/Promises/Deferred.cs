namespace Promises
{
  /// <summary>
  /// The resolving side of a Promise.
  /// </summary>
  public class Deferred<T>
  {
    private Promise<T> promise = new Promise<T>();

    public void Resolve(T value)
    {
      promise.Resolve(value);
    }

    public Promise<T> Promise()
    {
      return promise;
    }
  }
}
