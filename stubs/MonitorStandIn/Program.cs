// Stands in for one monitor on the LAN (see StandInMonitor); this is its console start:
//   mono MonitorStandIn.exe "<model name>" <unit id>
using System;
using System.Threading;

namespace MonitorStandIn
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: MonitorStandIn.exe \"<model name>\" <unit id 0-255>");
                return;
            }
            StandInMonitor monitor = new StandInMonitor(args[0], byte.Parse(args[1]));
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            monitor.Start();
            Console.WriteLine("Monitor \"{0}\" unit {1}: SDCP on 127.0.0.1:{2}, light on 127.0.0.1:{3}, SDAP to 127.0.0.1:{4}. Ctrl+C stops.",
                monitor.ModelName, monitor.UnitId, StandInMonitor.SDCP_PORT, StandInMonitor.LIGHT_PORT, StandInMonitor.SDAP_PORT);
            stop.WaitOne();
            monitor.Stop();
        }
    }
}
