using System;

namespace SysaRia
{
    /// <summary>
    /// The specbos 1211 and spectraval 1501/1511 probe the tool creates. Both run the
    /// JETI_specbos1211 code over JETI_DLLWrapper; probe_sel (the combo text) names the model, and
    /// the port is not used.
    /// </summary>
    public class JETI_specbos_spectraval : JETI_specbos1211
    {
        public JETI_specbos_spectraval(string port_num, int value, string probe_sel)
            : base(port_num, value)
        {
        }
    }
}
