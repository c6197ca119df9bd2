namespace MonitorNetwork
{
    /// <summary>
    /// Result codes of the SDCP senders and receivers (VmsCommand). Callers compare against
    /// SDCP_PROC_SUCCESS only.
    /// </summary>
    public class SdcpCommand
    {
        public enum SdcpProcError
        {
            SDCP_PROC_SUCCESS = 0,
            SDCP_PROC_SEND_ERROR,       // the frame could not be written to the connection
            SDCP_PROC_RECEIVE_ERROR,    // no reply could be read
            SDCP_PROC_PACKET_ERROR,     // a reply came, but it is no V4 reply frame
        }
    }
}
