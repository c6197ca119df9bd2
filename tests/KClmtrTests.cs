using KClmtr;
using Xunit;

public class KClmtrTests
{
    // virtualMode is set last: setting KPort afterwards would turn virtual mode off.
    private static Measurement Measure(K10V k10)
    {
        KClmtrClass kclmtr = new KClmtrClass();
        kclmtr.virtualMode = k10;
        kclmtr.KHookUp();
        Assert.Equal("K-10-A", kclmtr.Model);
        return kclmtr.getNextMeasurement();
    }

    [Fact]
    public void GetNextMeasurementGivesTheColourTheK10Shows()
    {
        Measurement m = Measure(new K10V { x = 0.640, y = 0.330, l = 250.5 });
        Assert.True(m.readyflag);
        Assert.Equal(0, m.errorcode);
        Assert.Equal(0.640, m.x, 4);
        Assert.Equal(0.330, m.y, 4);
        Assert.Equal(250.5, m.l, 2);
    }

    [Fact]
    public void AnErrorStatusSetsTheErrorCode()
    {
        Measurement m = Measure(new K10V { status = 'v' });
        Assert.Equal(128, m.errorcode);
        Assert.Contains("OverRange", m.errorstring);
    }

    [Fact]
    public void TheRangeByteDecodesToTheRange()
    {
        // 0x84: red top flag, then green digit 1 and blue digit 1; range 1*2+0+1.
        Measurement m = Measure(new K10V { range = 0x84 });
        Assert.Equal(new[] { "0 T", "1 B", "1 B" }, new[] { m.redrange, m.greenrange, m.bluerange });
        Assert.Equal(3, m.range);
    }

    [Fact]
    public void ContinuousReadingsInADimBandAverageOnlyTheSamplesTaken()
    {
        // Y between 4 and 8 is averaged over 2 samples; the first reading has only one.
        KClmtrClass kclmtr = new KClmtrClass();
        kclmtr.virtualMode = new K10V { l = 6 };
        kclmtr.KHookUp();
        kclmtr.Measure = true;
        Measurement m = new Measurement();
        bool parsed = MainWindowTests.Until(() => (m = kclmtr.getMeasurement()).averagingby != 0, 5000);
        kclmtr.Measure = false;
        Assert.True(parsed);
        Assert.Equal(6, m.l, 2);
    }
}
