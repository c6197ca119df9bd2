/*
 * Captures the wall-clock time once, at construction, and reports it as seconds since local
 * midnight.
 */
using System;

namespace BvmAutoWhiteBalanceTool
{
    public class GetCurrentTime
    {
        private DateTime startTime;
        private int startMin, startSec, startHour;
        public int getCurrentTime_Sec
        {
            // Example: 13:05:09 gives 3600*13 + 60*5 + 9 = 47109. The value never changes after
            // construction and lies in 0 to 86399.
            get { return 3600 * startHour + 60 * startMin + startSec; }
        }

        public GetCurrentTime()
        {
            startTime = DateTime.Now;
            startMin = startTime.Minute;
            startSec = startTime.Second;
            startHour = startTime.Hour;
        }
    }
}
