// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): the ad service does not serve this platform.
namespace UnityEngine.Advertisements
{
  public static class Advertisement
  {
    /// <summary>
    /// False here; only a test's own call may set it.
    /// </summary>
    public static bool isSupported { get; set; }
    public static bool allowPrecache { get; set; }
    public static bool isShowing { get { return false; } }

    public static bool isReady() { return false; }
    public static void Initialize(string appId, bool testMode) { }
    public static void Show() { }
  }
}
