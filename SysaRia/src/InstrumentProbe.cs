/*
 * Adapts a StandInInstrument to IProbe. The constructor fixes the model name and the number of
 * readings to average, isConnected asks the instrument whether it is present, and read sums that
 * many measurements before dividing. Close is empty, and isButtonPushed and calibrate return fixed
 * values.
 */
using System;

namespace SysaRia
{
    /// <summary>
    /// The probes whose instrument is reached through StandInInstrument: connected while the
    /// instrument answers, read averages its readings, "ProbeType" gives its model. The port
    /// arguments of the serial probes are not used.
    /// </summary>
    public abstract class InstrumentProbe : IProbe
    {
        private const string GET_PROBE_TYPE = "ProbeType";

        private StandInInstrument instrument;
        private int average_number;

        protected InstrumentProbe(string model, int value)
        {
            instrument = new StandInInstrument(model);
            average_number = value;
        }

        public void Close()
        {
        }

        public bool isConnected()
        {
            return instrument.IsPresent();
        }

        public int read(ref CIExyY xyY)
        {
            float x = 0, y = 0, Y = 0;
            for (int i = 0; i < average_number; i++)
            {
                float mx, my, mY;
                // On the first failed measurement the method returns at once, before any setter
                // runs, so xyY keeps its earlier values.
                if (!instrument.Measure(out mx, out my, out mY))
                {
                    return (int)probe_status.LPS_MEASURE_ERROR;
                }
                x += mx;
                y += my;
                Y += mY;
            }
            // Example: Y readings of 100, 101 and 102 sum to 303 and store 101. With a count of
            // zero the loop is skipped and each 0/0 float division stores NaN.
            xyY.x = x / average_number;
            xyY.y = y / average_number;
            xyY.Y = Y / average_number;
            return (int)probe_status.LPS_SUCCESS;
        }

        public string getMessageString(string situation)
        {
            // Only the exact, case-sensitive key "ProbeType" yields the model; any other key gives
            // an empty string.
            return situation == GET_PROBE_TYPE ? instrument.Model : "";
        }

        public bool isButtonPushed()
        {
            return false;
        }

        public string getProbeType()
        {
            return instrument.Model;
        }

        public bool calibrate()
        {
            return true;
        }

        public bool needCalinration { get; set; }
    }
}
