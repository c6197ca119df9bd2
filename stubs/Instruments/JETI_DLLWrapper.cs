// Stands in for JETI_DLLWrapper, the wrapper over the specbos/spectraval maker's DLLs, which can't
// be had here. It has only the seven members JETI_specbos1211 calls, and measures through
// StandInInstrument (the monitor stand-in's light): the device is there, with handle 1, while the
// light query answers; a closed handle (0) measures nothing.
using System;

namespace SysaRia
{
    public class JETI_DLLWrapper
    {
        private StandInInstrument instrument = new StandInInstrument("specbos");

        public bool probeConnection(out uint dwDevice)
        {
            dwDevice = instrument.IsPresent() ? 1u : 0u;
            return dwDevice != 0;
        }

        public bool probeDisconnect(ref uint dwDevice)
        {
            dwDevice = 0;
            return true;
        }

        public bool initJetiProbe(uint dwDevice)
        {
            return dwDevice != 0;
        }

        public bool isConnect(bool isConnected, uint dwDevice)
        {
            return instrument.IsPresent();
        }

        public bool setSyncPerformMeasurment(uint dwDevice)
        {
            return dwDevice != 0;
        }

        public bool getSyncPerformMeasurment(uint dwDevice)
        {
            return dwDevice != 0;
        }

        public bool measuredDataxyY(ref uint dwDevice, out float x, out float y, out float Y)
        {
            x = y = Y = 0;
            return dwDevice != 0 && instrument.Measure(out x, out y, out Y);
        }
    }
}
