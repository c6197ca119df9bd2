using System;

namespace SysaRia
{
    /// <summary>
    /// PM5639 on a serial port (the tool uses 4800 baud).
    /// </summary>
    public class Pm5639 : InstrumentProbe
    {
        public Pm5639(string port, int baud, int value)
            : base("PM5639", value)
        {
        }
    }
}
