using System;

namespace SysaRia
{
    /// <summary>
    /// PR-670 / PR-655; no port is given, the device is found by the instrument side.
    /// </summary>
    public class PhotoResearchPR : InstrumentProbe
    {
        public PhotoResearchPR(int value)
            : base("PR-670", value)
        {
        }
    }
}
