/*
 * Holds one received SDAP datagram as a raw byte buffer and decodes its fields from fixed byte
 * offsets. The INDEX_ constants give where each field starts, and every property reads straight
 * from `packet`, so values only mean something after a receive has filled the buffer; a fresh
 * instance reads as all zeros. The sender's address is kept apart in `ipAddress`, which
 * SdapUdp.read sets from the datagram's source rather than from the packet bytes. isHeaderOk and
 * isCommunityOk check fixed marker bytes so a caller can reject foreign datagrams before using the
 * other fields.
 */
namespace MonitorNetwork
{
    public class SdapPacket
    {
        public const byte SDAP_VER4 = 4;
        public const byte SDAP_VER5 = 5;
        public const ushort SDAP_ID = 0x4441;
        
        public const byte SDAP_CATEGORY_DISPLAY = 11;
        public const byte SDAP_CATEGORY_CONTROLLER = 12;
        public const byte SDAP_POWER_NORMAL = 0x03;
        public const byte SDAP_POWER_STANBY = 0x00;
        public const int SDAP_MIN_BROADCAST_PERIOD = 5;
        public const int SDAP_MAX_BROADCAST_PERIOD = 30;

        //----- Monitor Category -----
        public const byte SDAP_MONITOR_CATEGORY_BVM_CRT = 1;           //−BVM（CRT）シリーズ
        public const byte SDAP_MONITOR_CATEGORY_PVM_CRT = 2;           //−PVM（CRT）シリーズ
        public const byte SDAP_MONITOR_CATEGORY_BVM_LCD = 3;           //−BVM（LCD）シリーズ
        public const byte SDAP_MONITOR_CATEGORY_PVM_LCD = 4;           //−PVM（LCD）シリーズ
        public const byte SDAP_MONITOR_CATEGORY_LUMA_LCD = 5;           //−LMD（LCD）シリーズ
        public const byte SDAP_MONITOR_CATEGORY_4K_QUADPARTITION = 6;           //−4K画⾯分割タイプモニター
        public const byte SDAP_MONITOR_CATEGORY_CONTROLLER = 128;         //−リモートコントローラー

        // ERROR messages:
        public const ushort SDAP_ERR_INVALID_LENGTH = 0x0103;            // Invalid length
        public const ushort SDAP_ERR_SHORT_DATA = 0x0111;
        public const ushort SDAP_ERR_DIFFCOMMUNITY = 0x0201;
        public const ushort SDAP_ERR_INVALID_HEADER_ID = 0x1001;
        public const ushort SDAP_ERR_INVALID_VERSION = 0x1002;           // Invalid value in SDAP header version
        public const ushort SDAP_ERR_INVALID_CATEGORY = 0x1003;          // Invalid value in SDAP header category
        public const ushort SDAP_ERR_INVALID_ID = 0x1021;
        public const ushort SDAP_ERR_NETWORK_TIMEOUT = 0x2001;           // Network timeout
        public const ushort SDAP_ERR_INTERNAL_NETWORK = 0xfffe;

        /// <summary>
        /// These values are selectors (0, 1, 2), not the protocol version numbers 4 and 5 held in
        /// SDAP_VER4 and SDAP_VER5; MAX_SDAP_SUPPORT_VERSION_NUM equals the highest selector.
        /// </summary>
        public const byte SDAP_SUPPRT_VERSION_4 = 0;
        public const byte SDAP_SUPPRT_VERSION_5 = 1;
        public const byte SDAP_SUPPRT_VERSION_4_5 = 2;
        public const byte MAX_SDAP_SUPPORT_VERSION_NUM = 2;

        public const int SDAP_PRODUCTNAME_LEN = 12;
        public const int SDAP_LOCATION_LEN = 24;
        public const int NUM_OF_NETADDR = 4;
        public const int SDAP_NAME_LEN = 24;
        public const int SDAP_REGION_LEN = 24;
        /// <summary>
        /// The version 4 layout ends with the unit ID at offset 121, so it is 121 + 1 = 122 bytes
        /// long; the buffer uses the larger version 5 size so either version fits.
        /// </summary>
        public const int SDAP_V4_PACKET_SIZE = 122;
        public const int SDAP_V5_PACKET_SIZE = 144;
        public const int SDAP_MAX_PACKET_SIZE = 144;
        public const int SDAP_MONITOR_CATEGORY_LEN = 2;
        public const int SDAP_BOARD_NUMBER_LEN = 4;
        public const int SDAP_RESERVED_LEN = 16;
        public const int COMMUNITY_LEN = 4;

        /// <summary>
        /// Each field's offset plus its length gives the next offset, e.g. product name 8 +
        /// SDAP_PRODUCTNAME_LEN 12 = 20 (serial number), location 26 + 24 = 50 (connection IP),
        /// region 72 + 24 = 96 (name), name 96 + 24 = 120 (group ID).
        /// </summary>
        const uint INDEX_HEADER = 0;
        const uint INDEX_VERSION = 2;
        const uint INDEX_CATEGORY = 3;
        const uint INDEX_COMMUNITY = 4;
        const uint INDEX_PRODUCTNAME = 8;
        const uint INDEX_SERIALNO = 20;
        const uint INDEX_POWER_STATUS = 24;
        const uint INDEX_LOCATION = 26;
        const uint INDEX_CONNECTION_IP = 50;
        const uint INDEX_ACCEPTABLE_IP_1 = 54;
        const uint INDEX_ACCEPTABLE_IP_2 = 58;
        const uint INDEX_ACCEPTABLE_IP_3 = 62;
        const uint INDEX_ACCEPTABLE_IP_4 = 66;
        const uint INDEX_ERROR = 70;
        const uint INDEX_REGION = 72;
        const uint INDEX_NAME = 96;
        const uint INDEX_GROUPID = 120;
        const uint INDEX_UNITID = 121;

        /// <summary>
        /// Public so the UDP receiver can write a datagram directly into it.
        /// </summary>
        public byte[] packet;
        public byte[] ipAddress;

        //---CONSTR---
        public SdapPacket()
        {
            // A datagram shorter than 144 bytes, such as a 122-byte version 4 one, leaves the tail
            // of this new array at zero.
            packet = new byte[SDAP_MAX_PACKET_SIZE];
            ipAddress = new byte[NUM_OF_NETADDR];
        }

        //---PUBLIC -----------------------
        public byte version
        {
            get { return packet[INDEX_VERSION]; }
        }
        public byte category
        {
            get { return packet[INDEX_CATEGORY]; }
        }
        public string productName
        {
            get
            {
                string str = "";
                // Reads at most the 12 bytes at offsets 8 to 19 and stops at the first zero byte,
                // so bytes 'A','B',0 give "AB" while a name filling all 12 bytes has no
                // terminator. Each byte becomes one char with no text decoding.
                for (uint i = INDEX_PRODUCTNAME; i < INDEX_SERIALNO; i++)
                {
                    if (packet[i] == 0) break;
                    str += (char)packet[i];
                }
                return str;
            }
        }
        public string serialNumber
        {
            get
            {
                uint temp = 0;
                // The four bytes at offsets 20 to 23 are combined most significant first: bytes 00
                // 01 02 03 give 0x00010203, returned as "66051". Being a uint, the value never
                // turns negative.
                for (uint i = INDEX_SERIALNO; i < INDEX_POWER_STATUS; i++)
                {
                    temp <<= 8;
                    temp |= packet[i];
                }
                return temp.ToString();
            }
        }
        public string connectionIP1
        {
            get { return packet[INDEX_CONNECTION_IP].ToString(); }
        }
        public string connectionIP2
        {
            get { return packet[INDEX_CONNECTION_IP + 1].ToString(); }
        }
        public string connectionIP3
        {
            get { return packet[INDEX_CONNECTION_IP + 2].ToString(); }
        }
        public string connectionIP4
        {
            get { return packet[INDEX_CONNECTION_IP + 3].ToString(); }
        }
        public string connectionIP
        {
            get
            {
                // Builds dotted-decimal text from the four bytes at offsets 50 to 53, in buffer
                // order.
                string str = packet[INDEX_CONNECTION_IP].ToString();
                str += '.';
                str += packet[INDEX_CONNECTION_IP + 1].ToString();
                str += '.';
                str += packet[INDEX_CONNECTION_IP + 2].ToString();
                str += '.';
                str += packet[INDEX_CONNECTION_IP + 3].ToString();
                return str;
            }
        }
        public byte groupID 
        {
            get 
            {
                return packet[INDEX_GROUPID];
            }
        }
        public byte unitID 
        {
            get 
            {
                return packet[INDEX_UNITID];
            }
        }
        /// <summary>
        /// Formats the datagram's source address held in `ipAddress`, not any address field inside
        /// the packet; it expects exactly four bytes.
        /// </summary>
        public string IP_ADDRESS
        {
            get 
            {
                string ip;
                ip = ipAddress[0].ToString();
                ip += ".";
                ip += ipAddress[1].ToString();
                ip += ".";
                ip += ipAddress[2].ToString();
                ip += ".";
                ip += ipAddress[3].ToString();
                return ip;
            }
        }
        public bool isHeaderOk()
        {
            // The first two bytes must be the ASCII letters 'D' and 'A'.
            return packet[INDEX_HEADER + 0] == (byte)'D' && packet[INDEX_HEADER + 1] == (byte)'A';
        }
        public bool isCommunityOk()
        {
            // The four bytes at offsets 4 to 7 must match a fixed four-letter ASCII community
            // string.
            return packet[INDEX_COMMUNITY + 0] == (byte)'S' &&
                packet[INDEX_COMMUNITY + 1] == (byte)'O' &&
                packet[INDEX_COMMUNITY + 2] == (byte)'N' &&
                packet[INDEX_COMMUNITY + 3] == (byte)'Y';
        }
        public bool isPeerToPeer()
        {
            // A group ID and unit ID that are both zero count as peer-to-peer.
            return groupID == 0 && unitID == 0;
        }
    }
}
