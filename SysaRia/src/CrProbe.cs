using System;

namespace SysaRia
{
    /// <summary>
    /// CR-250 on the serial port picked in the dialog.
    /// </summary>
    public class CrProbe : InstrumentProbe
    {
        public CrProbe(int value, string port)
            : base("CR-250", value)
        {
        }
    }
}
