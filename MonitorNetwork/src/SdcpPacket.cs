using System;

namespace MonitorNetwork
{
    /// <summary>
    /// One SDCP frame, in the two layouts below. The header bytes and item codes are this
    /// library's own choice; what the callers fix is marked (fixed).
    ///
    /// Plain frame (packet, length): VMC text and VMA commands.
    ///   0 version SDCP_VERSION_PLAIN (3)      1 category SDCP_CATEGORY_DISPLAY (11)
    ///   2-5 reserved (0)                      6 group ID, 7 unit ID (addressing, below)
    ///   8 SDCP_REQUEST (1) or SDCP_RESPONSE (2)
    ///   9-10 item, big-endian: SDCP_ITEM_VMC (1) VMC text, SDCP_ITEM_VMA (2) VMA command
    ///   11 status in a reply: 1 done, 0 error
    ///   12 data length, 0-255 (fixed)         13.. data (read through data)
    ///   A data length of 2 means "no value" (fixed by VmcCommand).
    ///
    /// V4 frame (packetV4, lengthV4): VMS binary commands (VmsCommand).
    ///   0 version SDCP_VERSION_V4 (4), so a receiver tells the two layouts apart by byte 0
    ///   1-11 as in the plain frame; 9-10 item is the VMS command code
    ///   12-13 data length, big-endian         14-31 reserved (0)
    ///   32 response code in a reply: 1 done, 0 error (fixed); 0 in a request
    ///   33.. data (read through data); VmsCommand fills it, see there.
    ///
    /// Addressing: peer to peer = group 0 / unit 0 (as SdapPacket.isPeerToPeer), single monitor =
    /// group 0 / its unit ID, all monitors = 0xFF / 0xFF. A new packet is peer to peer.
    ///
    /// Both layouts share one data buffer. Containers keep that same array, so setup, clear and a
    /// received reply change it in place; the data length of a plain frame is taken from the last
    /// container when the frame is read for sending.
    /// </summary>
    public class SdcpPacket
    {
        public const byte SDCP_VERSION_PLAIN = 3;
        public const byte SDCP_VERSION_V4 = 4;
        public const byte SDCP_CATEGORY_DISPLAY = 11;
        public const byte SDCP_REQUEST = 0x01;
        public const byte SDCP_RESPONSE = 0x02;
        public const ushort SDCP_ITEM_VMC = 0x0001;
        public const ushort SDCP_ITEM_VMA = 0x0002;
        public const byte SDCP_STATUS_OK = 0x01;
        public const byte SDCP_STATUS_ERROR = 0x00;
        public const byte SDCP_ADDRESS_ALL = 0xFF;

        public const int SDCP_HEADER_SIZE = 13;
        public const int SDCP_V4_HEADER_SIZE = 33;
        public const int SDCP_MAX_DATA_SIZE = 255;
        /// <summary>
        /// Receive buffer size; the V4 data may be longer than a plain frame's 255 bytes.
        /// </summary>
        public const int SDCP_MAX_PACKET_SIZE = 1024;
        /// <summary>
        /// UDP port of broadcast frames (VmcCommand.sendCommandBroadCast); the TCP port number.
        /// </summary>
        public const int SDCP_UDP_PORT = 53484;

        public const uint INDEX_VERSION = 0;
        public const uint INDEX_CATEGORY = 1;
        public const uint INDEX_GROUPID = 6;
        public const uint INDEX_UNITID = 7;
        public const uint INDEX_REQUEST = 8;
        public const uint INDEX_ITEM = 9;
        public const uint INDEX_STATUS = 11;
        public const uint INDEX_LENGTH = 12;
        public const uint INDEX_V4_LENGTH = 12;
        public const uint INDEX_V4_RESPONSE = 32;

        private byte[] header;
        private byte[] headerV4;
        private byte[] buffer;
        private ISdcpContainer container;
        private byte group_id;
        private byte unit_id;

        //---CONSTR---
        public SdcpPacket()
        {
            header = new byte[SDCP_HEADER_SIZE];
            headerV4 = new byte[SDCP_V4_HEADER_SIZE];
            buffer = new byte[SDCP_MAX_PACKET_SIZE];
            container = null;
            setP2pConnection();
        }

        //---PUBLIC -----------------------
        public int maxSize
        {
            get { return SDCP_MAX_PACKET_SIZE; }
        }
        public int sdcpUdpPortNumber
        {
            get { return SDCP_UDP_PORT; }
        }

        /// <summary>
        /// Payload of the frame last set up or received, plain or V4.
        /// </summary>
        public byte[] data
        {
            get { return buffer; }
        }

        /// <summary>
        /// Plain frame, exactly header plus data. Setting it (a received reply) replaces header and
        /// data in place; the reply's own length byte then counts until a new container is made.
        /// </summary>
        public byte[] packet
        {
            get
            {
                int len = plainDataLength();
                header[INDEX_GROUPID] = group_id;
                header[INDEX_UNITID] = unit_id;
                header[INDEX_LENGTH] = (byte)len;
                byte[] frame = new byte[SDCP_HEADER_SIZE + len];
                Array.Copy(header, frame, SDCP_HEADER_SIZE);
                Array.Copy(buffer, 0, frame, SDCP_HEADER_SIZE, len);
                return frame;
            }
            set
            {
                container = null;
                copyIn(value, header);
            }
        }
        public int length
        {
            get { return SDCP_HEADER_SIZE + plainDataLength(); }
        }

        /// <summary>
        /// V4 frame, exactly header, response code and data. Setting it works as for packet.
        /// </summary>
        public byte[] packetV4
        {
            get
            {
                int len = v4DataLength();
                headerV4[INDEX_GROUPID] = group_id;
                headerV4[INDEX_UNITID] = unit_id;
                byte[] frame = new byte[SDCP_V4_HEADER_SIZE + len];
                Array.Copy(headerV4, frame, SDCP_V4_HEADER_SIZE);
                Array.Copy(buffer, 0, frame, SDCP_V4_HEADER_SIZE, len);
                return frame;
            }
            set
            {
                copyIn(value, headerV4);
            }
        }
        public int lengthV4
        {
            get { return SDCP_V4_HEADER_SIZE + v4DataLength(); }
        }

        public VmcContainer createVmcContainer()
        {
            VmcContainer vmc = new VmcContainer(ref buffer, (UInt16)plainDataLength());
            container = vmc;
            return vmc;
        }
        public VmaContainer createVmaContainer()
        {
            VmaContainer vma = new VmaContainer(ref buffer, 0);
            container = vma;
            return vma;
        }

        /// <summary>
        /// Zeroes the data buffer in place, so a container made before still writes into it.
        /// </summary>
        public void clearContainer()
        {
            Array.Clear(buffer, 0, buffer.Length);
            if (container != null) container.dataLength = 0;
        }

        public void setupVmcPacketHeader()
        {
            setupPlainHeader(SDCP_ITEM_VMC);
        }
        public void setupVma()
        {
            setupPlainHeader(SDCP_ITEM_VMA);
        }

        /// <summary>
        /// Starts a V4 request with the given VMS command code and data length; zeroes the data.
        /// </summary>
        public void setupVmsPacketHeader(ushort item, UInt16 dataLength)
        {
            Array.Clear(headerV4, 0, headerV4.Length);
            headerV4[INDEX_VERSION] = SDCP_VERSION_V4;
            headerV4[INDEX_CATEGORY] = SDCP_CATEGORY_DISPLAY;
            headerV4[INDEX_REQUEST] = SDCP_REQUEST;
            headerV4[INDEX_ITEM] = (byte)(item >> 8);
            headerV4[INDEX_ITEM + 1] = (byte)item;
            headerV4[INDEX_V4_LENGTH] = (byte)(dataLength >> 8);
            headerV4[INDEX_V4_LENGTH + 1] = (byte)dataLength;
            Array.Clear(buffer, 0, buffer.Length);
        }

        public void setP2pConnection()
        {
            group_id = 0;
            unit_id = 0;
        }
        public void setSingleConnection(byte unitId)
        {
            group_id = 0;
            unit_id = unitId;
        }
        public void setAllConnection()
        {
            group_id = SDCP_ADDRESS_ALL;
            unit_id = SDCP_ADDRESS_ALL;
        }

        //---PRIVATE -----------------------
        private void setupPlainHeader(ushort item)
        {
            Array.Clear(header, 0, header.Length);
            header[INDEX_VERSION] = SDCP_VERSION_PLAIN;
            header[INDEX_CATEGORY] = SDCP_CATEGORY_DISPLAY;
            header[INDEX_REQUEST] = SDCP_REQUEST;
            header[INDEX_ITEM] = (byte)(item >> 8);
            header[INDEX_ITEM + 1] = (byte)item;
        }

        private int plainDataLength()
        {
            int len = (container != null) ? container.dataLength : header[INDEX_LENGTH];
            return Math.Min(len, SDCP_MAX_DATA_SIZE);
        }

        private int v4DataLength()
        {
            int len = (headerV4[INDEX_V4_LENGTH] << 8) | headerV4[INDEX_V4_LENGTH + 1];
            return Math.Min(len, buffer.Length);
        }

        /// <summary>
        /// Splits a received frame into the given header and the shared data buffer, both in place;
        /// bytes past the frame stay zero.
        /// </summary>
        private void copyIn(byte[] frame, byte[] head)
        {
            Array.Clear(head, 0, head.Length);
            Array.Clear(buffer, 0, buffer.Length);
            Array.Copy(frame, head, Math.Min(frame.Length, head.Length));
            if (frame.Length > head.Length)
            {
                Array.Copy(frame, head.Length, buffer, 0, Math.Min(frame.Length - head.Length, buffer.Length));
            }
        }
    }
}
