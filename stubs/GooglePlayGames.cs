// Stand-in for the Google Play Games plug-in's types that the game calls (GooglePlayGames.BasicApi and OurUtils).
using System;

namespace GooglePlayGames.BasicApi
{
  public interface OnStateLoadedListener { }

  public interface AppStateClient
  {
    void LoadState(int slot, OnStateLoadedListener listener);
    void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
  }
}

namespace GooglePlayGames.OurUtils
{
  public static class Misc
  {
    public static T CheckNotNull<T>(T value)
    {
      if (value == null)
        throw new ArgumentNullException();
      return value;
    }
  }
}
