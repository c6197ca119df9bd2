using System;

namespace SysaRia
{
    /// <summary>
    /// i1 Pro / i1 Pro 2 (USB).
    /// </summary>
    public class EyeOne : InstrumentProbe
    {
        public EyeOne(int value)
            : base("i1 Pro", value)
        {
        }
    }
}
