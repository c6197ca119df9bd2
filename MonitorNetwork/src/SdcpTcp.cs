/*
 * Manages one TCP connection to an SDCP device and moves SdcpPacket buffers over it, with matching
 * methods for the packet's `packet`/`length` layout and for its `packetV4`/`lengthV4` layout. A
 * caller sets a host or passes one, opens with an openTarget overload, alternates sends and
 * receives of one layout, and ends with closeTarget. A receive may return only part of a reply:
 * the plain receive records how many bytes arrived, and the reRead overloads append further reads
 * after those bytes, so a reRead must follow a plain receive of the same layout. Failures in open,
 * send, receive and close are logged to the console rather than thrown, and reported as false
 * where a result is returned.
 */
using System;
using System.Net.Sockets;

namespace MonitorNetwork
{
    public class SdcpTcp
    {
        /// <summary>
        /// Milliseconds: 10 s to receive and 5 s to send, applied by the openTarget overloads that
        /// take no timeouts.
        /// </summary>
        private const int RECIVE_TIME_OUT =10000;
        private const int SEND_TIME_OUT = 5000;
        int portTarget;
        string host;
        TcpClient client;
        // Bytes the last receive of each layout read; a reRead appends after them.
        int receivedLength;
        /// <summary>
        /// Kept separate from receivedLength so that reads of the two layouts never mix their
        /// counts.
        /// </summary>
        int receivedLengthV4;

        public SdcpTcp() 
        {
            // Defaults only; setHost or the openTarget overloads taking a host replace the host
            // before connecting.
            portTarget = 53484;
            host = "192.168.0.1";
        }

        public void setHost(string h) { host = h; }

        /// <summary>
        /// Reports bytes already received and waiting, which lets a caller decide whether a reRead
        /// is needed; the connection must be open.
        /// </summary>
        public int availableByte()
        {
            return client.Available;
        }

        /// <summary>
        /// Zero or negative values are ignored and the previous timeout stays in force; for
        /// TcpClient a timeout of 0 means waiting without limit.
        /// </summary>
        public void setSdcpSendTimeOut(int sendTimeOut) { if (sendTimeOut > 0) client.SendTimeout = sendTimeOut; }
        public void setSdcpReciveTimeOut(int reciveTimeOut) { if (reciveTimeOut > 0) client.ReceiveTimeout = reciveTimeOut; }

        public bool connectTarget()
        {
            try
            {
                // The constructor resolves the host and connects synchronously; a resolve or
                // connect failure is caught and returns false.
                client = new TcpClient(host, portTarget); 
                client.LingerState.Enabled = true;
                client.LingerState.LingerTime = 0;
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        public bool openTarget()
        {
            if (connectTarget())
            {
                client.ReceiveTimeout = RECIVE_TIME_OUT;
                client.SendTimeout = SEND_TIME_OUT;
                return true;
            }
            else return false;
        }

        public bool openTarget(string hst)
        {
            host = hst;
            return openTarget();
        }

        /// <summary>
        /// Timeouts are applied as given, so 0 here means blocking without limit.
        /// </summary>
        public bool openTarget(int sendTimeOut, int recvTimeout)
        {
            if (connectTarget())
            {
                client.ReceiveTimeout = recvTimeout;
                client.SendTimeout = sendTimeOut;
                return true;
            }
            else
                return false;
        }

        public bool openTarget(string hst, int sendTimeOut, int recvTimeout)
        {
            host = hst;
            return openTarget(sendTimeOut, recvTimeout);
        }

        /// <summary>
        /// Closing a client that was never opened throws inside the try and is only logged.
        /// </summary>
        public void closeTarget()
        {
            try
            {
                client.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Sends the first packet.length bytes of packet.packet; Write blocks until they are handed
        /// to the network stack or the send timeout elapses.
        /// </summary>
        public bool sendPacket(SdcpPacket packet)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                stream.Write(packet.packet, 0, packet.length);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        public bool sendPacketV4(SdcpPacket packet)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                stream.Write(packet.packetV4, 0, packet.lengthV4);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        public bool receivePacket(SdcpPacket packet)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] temp = new byte[packet.maxSize];
                // One Read may return fewer bytes than a full reply; the count is kept, and the
                // reRead overloads append later bytes after it. A read of 0 bytes means the peer
                // has closed the connection.
                receivedLength = stream.Read(temp, 0, packet.maxSize);
                if (receivedLength == 0) return false;
                // The packet's buffer is replaced with a new maxSize array, not filled in place,
                // and only after a non-zero read, so a closed peer leaves the previous contents
                // intact.
                packet.packet = temp;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        public bool receivePacketV4(SdcpPacket packet)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] temp = new byte[packet.maxSize];
                // Same as receivePacket but for the V4 layout, counting into receivedLengthV4; a
                // zero-byte read returns false and leaves packetV4 unchanged.
                receivedLengthV4 = stream.Read(temp, 0, packet.maxSize);
                if (receivedLengthV4 == 0) return false;
                packet.packetV4 = temp;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        public bool receivePacket(SdcpPacket packet, bool reRead)
        {
            if (reRead)
            {
                // add new read bytes to the packet
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] temp = new byte[packet.maxSize];
                    // Unlike the plain receive, a zero-byte read is not rejected here: the buffer
                    // is cut down to the bytes received so far and true is returned.
                    int nBytes = stream.Read(temp, 0, packet.maxSize);
                    // Appends after the bytes read so far, not after the frame's zero padding.
                    int oldLength = receivedLength;
                    // Example: the first receive got 10 bytes into a maxSize buffer and this read
                    // gets 6, so merged holds bytes 0 to 9 from before and 10 to 15 new, the array
                    // is now exactly 16 long, and a further reRead appends at 16.
                    byte[] merged = new byte[oldLength + nBytes];
                    Array.Copy(packet.packet, 0, merged, 0, oldLength);
                    Array.Copy(temp, 0, merged, oldLength, nBytes);
                    packet.packet = merged;
                    receivedLength = merged.Length;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return false;
                }
                return true;
            }
            else
                return receivePacket(packet);
        }
        public bool receivePacketV4(SdcpPacket packet, bool reRead)
        {
            if(reRead)
            {
                // add new read bytes to the packet
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] temp = new byte[packet.maxSize];
                    int nBytes = stream.Read(temp, 0, packet.maxSize);
                    // Before any V4 receive this count is 0, so the merged buffer then holds only
                    // the new bytes.
                    int oldLength = receivedLengthV4;
                    byte[] merged = new byte[oldLength + nBytes];
                    Array.Copy(packet.packetV4, 0, merged, 0, oldLength);
                    Array.Copy(temp, 0, merged, oldLength, nBytes);
                    packet.packetV4 = merged;
                    receivedLengthV4 = merged.Length;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return false;
                }
                return true;
            }
            else
                return receivePacketV4(packet);
        }

        public void checkTimeOut()
        {
            // Prints the current send and receive timeouts in milliseconds; the client must
            // already exist.
            Console.WriteLine("SDCP Timeout Check:: send[{0}] recive[{1}]", client.SendTimeout.ToString(), client.ReceiveTimeout.ToString());
        }
    }
    
}
