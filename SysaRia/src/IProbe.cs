using System;

namespace SysaRia
{
    /// <summary>
    /// A colour probe as the tool drives it. read returns 0 (probe_status.LPS_SUCCESS) on success
    /// and leaves xyY unchanged on failure. calibrate is for the Calibrate button.
    /// </summary>
    public interface IProbe
    {
        void Close();
        bool isConnected();
        bool needCalinration { get; set; }
        int read(ref CIExyY xyY);
        string getMessageString(string situation);
        bool isButtonPushed();
        string getProbeType();
        bool calibrate();
    }
}
