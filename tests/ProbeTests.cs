/*
 * Tests probes through IProbe. A specbos read gives the light the StandInMonitor shows, while
 * failing reads return a nonzero code and leave the caller's xyY as it was. Reading and
 * AssertUnchanged bracket each failing read to check for that. The KleinK10 test only checks that
 * a port with no device reports not connected.
 */
using System;
using MonitorStandIn;
using SysaRia;
using Xunit;

public class ProbeTests
{
    /// <summary>
    /// A known value set before a failing read, so any write to it shows up in AssertUnchanged.
    /// </summary>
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

    // The tool's specbos path: JETI_specbos1211's code over the JETI_DLLWrapper stand-in, which
    // measures the white the monitor stand-in shows.
    [Fact]
    public void JetiReadGivesTheWhiteTheMonitorShowsAveragedOverTheCount()
    {
        StandInMonitor monitor = new StandInMonitor("BVM-HX310", 1);
        monitor.Gain = new[] { 540, 500, 470 };
        monitor.Start();
        try
        {
            double x, y, Y;
            monitor.GetLight(out x, out y, out Y);
            IProbe probe = new JETI_specbos_spectraval("", 3, "specbos 1211");
            CIExyY xyY = new CIExyY(false);
            Assert.True(probe.isConnected());
            Assert.Equal(0, probe.read(ref xyY));
            Assert.True(xyY.IsValid());
            // The probe's x4 and y4 are compared with x and y scaled by 10000 and rounded, so an x
            // of 0.31274 must read as 3127.
            Assert.Equal((int)Math.Round(x * 10000), xyY.x4);
            Assert.Equal((int)Math.Round(y * 10000), xyY.y4);
            Assert.Equal(Y, xyY.Y, 2);
        }
        finally
        {
            monitor.Stop();
        }
    }

    [Fact]
    public void JetiReadWithoutLightGivesTheFailureCodeAndLeavesTheValueAlone()
    {
        StandInMonitor monitor = new StandInMonitor("BVM-HX310", 1);
        monitor.Start();
        IProbe probe = new JETI_specbos_spectraval("", 3, "specbos 1211");
        try
        {
            Assert.True(probe.isConnected());
        }
        finally
        {
            monitor.Stop();
        }
        // The monitor is stopped once the probe is connected, so this read finds no light and
        // returns 2.
        CIExyY xyY = Reading();
        Assert.Equal(2, probe.read(ref xyY));
        AssertUnchanged(xyY);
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
    public void KleinK10OnAPortThatDoesNotExistReportsNotConnected()
    {
        IProbe probe = new KleinK10("COM99", 3);
        Assert.False(probe.isConnected());
        // A second call must still give false, so a failed first attempt leaves nothing that makes
        // the port look connected.
        Assert.False(probe.isConnected());
    }
}
