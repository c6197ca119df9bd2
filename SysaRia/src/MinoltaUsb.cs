using System;

namespace SysaRia
{
    /// <summary>
    /// CA-210 / CA-310 (USB). The tool compares the model it reports with the one picked.
    /// </summary>
    public class MinoltaUsb : InstrumentProbe
    {
        public MinoltaUsb(int value)
            : base("CA-310", value)
        {
        }
    }
}
