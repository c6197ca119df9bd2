using System;

namespace MonitorNetwork
{
    /// <summary>
    /// Common face of the payload builders (VmcContainer for VMC text, VmaContainer for VMA
    /// commands). Both write into the data buffer of one SdcpPacket, and the packet takes the
    /// frame's data length from the container at send time.
    /// </summary>
    public interface ISdcpContainer
    {
        /// <summary>
        /// Number of payload bytes the container has written.
        /// </summary>
        UInt16 dataLength { get; set; }
    }
}
