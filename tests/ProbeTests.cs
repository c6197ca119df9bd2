using System.Diagnostics;
using SysaRia;
using Xunit;

public class ProbeTests
{
    private static CIExyY Reading()
    {
        return new CIExyY { x4 = 3127, y4 = 3290, Y = 100.0F };
    }

    private static void AssertUnchanged(CIExyY xyY)
    {
        Assert.Equal(3127, xyY.x4);
        Assert.Equal(3290, xyY.y4);
        Assert.Equal(100.0F, xyY.Y);
    }

    [Fact]
    public void DummyProbeReadFailsAndLeavesTheValueAlone()
    {
        IProbe probe = new DummyProbe(1);
        CIExyY xyY = Reading();
        Assert.False(probe.isConnected());
        Assert.NotEqual(0, probe.read(ref xyY));
        AssertUnchanged(xyY);
    }

    [Fact]
    public void KleinK10OnAPortThatDoesNotExistReportsNotConnectedAtOnce()
    {
        IProbe probe = new KleinK10("COM99", 3);
        Stopwatch watch = Stopwatch.StartNew();
        Assert.False(probe.isConnected());
        Assert.False(probe.isConnected());
        Assert.True(watch.ElapsedMilliseconds < 1000);
    }
}
