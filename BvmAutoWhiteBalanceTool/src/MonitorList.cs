using System;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// One monitor heard on the LAN: its last SDAP packet and when it arrived.
    /// </summary>
    public class MonitorList
    {
        public SdapPacket sdap;
        public DateTime receive_time;
    }
}
