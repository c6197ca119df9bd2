using System;

namespace SysaRia
{
    /// <summary>
    /// The tool's "no probe": never connected, read fails and leaves xyY unchanged, Close does
    /// nothing.
    /// </summary>
    public class DummyProbe : IProbe
    {
        public DummyProbe(int value)
        {
        }

        public void Close()
        {
        }

        public bool isConnected()
        {
            return false;
        }

        public int read(ref CIExyY xyY)
        {
            return (int)probe_status.LPS_MEASURE_ERROR;
        }

        public string getMessageString(string situation)
        {
            return "";
        }

        public bool isButtonPushed()
        {
            return true;
        }

        public string getProbeType()
        {
            return "";
        }

        public bool calibrate()
        {
            return true;
        }

        public bool needCalinration { get; set; }
    }
}
