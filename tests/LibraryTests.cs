using UnityEngine;
using Xunit;

public class LibraryTests : World
{
  [Fact]
  public void L3_StopWatchCountsWhileNotPaused()
  {
    var watch = new GameObject("Watch", typeof(StopWatch)).GetComponent<StopWatch>();
    Frames(150);
    watch.Pause();
    Frames(60);
    Assert.Equal(2, watch.TimeSinceStart);
    Assert.Equal("02:05", StopWatch.FormatTime(125.7f));
  }
}
