using System;

namespace SysaRia
{
    /// <summary>
    /// Results of IProbe.read. 1 and 2 are the failures JETI_specbos1211 returns.
    /// </summary>
    public enum probe_status
    {
        LPS_SUCCESS = 0,
        LPS_SYNC_ERROR = 1,
        LPS_MEASURE_ERROR = 2,
    }
}
