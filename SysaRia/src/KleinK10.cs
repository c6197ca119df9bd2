using System;
using KClmtr;

namespace SysaRia
{
    /// <summary>
    /// K-10-A through KClmtrClass on the serial port picked in the dialog ("COMn"). Connected once
    /// the hook-up finds a model starting with "K-"; read averages the driver's x, y and luminance.
    /// </summary>
    public class KleinK10 : IProbe
    {
        private const string GET_PROBE_TYPE = "ProbeType";

        private KClmtrClass kclmtr;
        private int port_number;
        private int average_number;

        public KleinK10(string port, int value)
        {
            kclmtr = new KClmtrClass();
            average_number = value;
            // A name other than "COMn" leaves port 0, which is never listed, so it never connects.
            if (port.StartsWith("COM"))
            {
                int.TryParse(port.Substring(3), out port_number);
            }
        }

        public void Close()
        {
            kclmtr.ClosePort(false);
        }

        public bool isConnected()
        {
            if (!kclmtr.isPortOpen)
            {
                // A failed hook-up renames the port COM0, so the port is set again before each try.
                kclmtr.KPort = port_number;
                kclmtr.KHookUp();
            }
            return kclmtr.isPortOpen && kclmtr.Model.StartsWith("K-");
        }

        public int read(ref CIExyY xyY)
        {
            double x = 0, y = 0, l = 0;
            for (int i = 0; i < average_number; i++)
            {
                Measurement m = kclmtr.getNextMeasurement();
                if (!m.readyflag || m.errorcode != 0)
                {
                    return (int)probe_status.LPS_MEASURE_ERROR;
                }
                x += m.x;
                y += m.y;
                l += m.l;
            }
            xyY.x = (float)(x / average_number);
            xyY.y = (float)(y / average_number);
            xyY.Y = (float)(l / average_number);
            return (int)probe_status.LPS_SUCCESS;
        }

        public string getMessageString(string situation)
        {
            return situation == GET_PROBE_TYPE ? kclmtr.Model : "";
        }

        public bool isButtonPushed()
        {
            return false;
        }

        public string getProbeType()
        {
            return kclmtr.Model;
        }

        public bool calibrate()
        {
            return true;
        }

        public bool needCalinration { get; set; }
    }
}
