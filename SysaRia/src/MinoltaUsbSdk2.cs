using System;

namespace SysaRia
{
    /// <summary>
    /// CA-410 (USB, through the SDK2).
    /// </summary>
    public class MinoltaUsbSdk2 : InstrumentProbe
    {
        public MinoltaUsbSdk2(int value)
            : base("CA-410", value)
        {
        }
    }
}
