// Stands in for the colour instruments the probe classes drive (i1 Pro, CA-210/310, CA-410,
// PM5639, PR-670/655, CR-250, and the specbos/spectraval behind JETI_DLLWrapper): their devices
// and their makers' SDKs, which can't be had here. It measures the light the monitor stand-in
// shows, by its light query (127.0.0.1:53485): it is present while the query answers.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SysaRia
{
    public class StandInInstrument
    {
        private const string LIGHT_QUERY_HOST = "127.0.0.1";
        private const int LIGHT_QUERY_PORT = 53485;
        private const int TIMEOUT_MSEC = 5000;

        public StandInInstrument(string model)
        {
            Model = model;
        }

        public string Model { get; private set; }

        public bool IsPresent()
        {
            float x, y, Y;
            return Measure(out x, out y, out Y);
        }

        /// <summary>
        /// One reading of the monitor stand-in's light. False when it does not answer in time or
        /// answers something else than "x y Y".
        /// </summary>
        public bool Measure(out float x, out float y, out float Y)
        {
            x = y = Y = 0;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync(LIGHT_QUERY_HOST, LIGHT_QUERY_PORT).Wait(TIMEOUT_MSEC))
                    {
                        return false;
                    }
                    client.ReceiveTimeout = TIMEOUT_MSEC;
                    client.SendTimeout = TIMEOUT_MSEC;
                    NetworkStream stream = client.GetStream();
                    byte[] request = Encoding.ASCII.GetBytes("xyY\n");
                    stream.Write(request, 0, request.Length);
                    string line = new StreamReader(stream, Encoding.ASCII).ReadLine();
                    string[] values = (line ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return values.Length == 3
                        && float.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        && float.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                        && float.TryParse(values[2], NumberStyles.Float, CultureInfo.InvariantCulture, out Y);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
