using System;
using System.Text;

namespace KClmtr
{
    /// <summary>
    /// A virtual K-10, used by KClmtrClass in its virtualMode. It answers P0 (model and serial
    /// number), D7 (calibration file list) and N5 (one XYZ reading) with the bytes a K-10 sends,
    /// decoded with Windows-1252 like the serial port does. The reading is the light it is set to
    /// show: chromaticity x, y and luminance l, with a range byte and a status character.
    /// </summary>
    public class K10V
    {
        public enum Commands
        {
            P0,
            D7,
            N5
        }

        private const string g_Model = "K-10-A";
        private const string g_SN = "123456789";
        private string g_Reply = "";

        // The light shown, as CIE xyY. The default is D65 white at 100 cd/m2.
        public double x { get; set; } = 0.3127;
        public double y { get; set; } = 0.3290;
        public double l { get; set; } = 100;
        // Range byte of the N5 reply: flags 128/64/32 and the base-3 range digits (see ParsingRange).
        public byte range { get; set; } = 0x04;
        // Status character of the N5 reply. '0' means no error; 'L', 'u', 'v', 'w', 't', 's',
        // 'b', 'X' and 'B' are the errors KClmtrClass knows.
        public char status { get; set; } = '0';

        /// <summary>
        /// Prepares the reply to a command; readFromK10 then returns it. The RGB matrix is not
        /// needed: the instrument sends XYZ and the driver applies its matrices itself.
        /// </summary>
        public void writeToK10(Commands command, double[,] calRGBMatrix)
        {
            byte[] reply;
            switch (command)
            {
                case Commands.P0:
                    // "P0", model (7 characters), serial number (9 characters), 3 filler bytes.
                    reply = Encoding.ASCII.GetBytes("P0" + g_Model.PadRight(7) + g_SN.PadRight(9) + "   ");
                    break;
                case Commands.D7:
                    // "D7" and 20 bytes for each of the user slots 2 to 96, 1925 bytes in all. A
                    // byte of 255 at position 10 of a slot marks it blank: this K-10 holds only
                    // the factory file.
                    reply = new byte[20 * 96 + 5];
                    for (int i = 2; i < reply.Length; i++)
                    {
                        reply[i] = 255;
                    }
                    reply[0] = (byte)'D';
                    reply[1] = (byte)'7';
                    break;
                default:
                    // "N5", X, Y and Z as three-byte K-floats, the range byte, one unused byte, the
                    // status character and CR: 15 bytes.
                    double bigx = x * l / y;
                    double bigz = (1 - x - y) * l / y;
                    reply = new byte[15];
                    reply[0] = (byte)'N';
                    reply[1] = (byte)'5';
                    PackK_float(bigx, reply, 2);
                    PackK_float(l, reply, 5);
                    PackK_float(bigz, reply, 8);
                    reply[11] = range;
                    reply[12] = (byte)'0';
                    reply[13] = (byte)status;
                    reply[14] = 13;
                    break;
            }
            g_Reply = Encoding.GetEncoding("Windows-1252").GetString(reply);
        }

        /// <summary>
        /// Returns what the K-10 has sent since the last read, like reading the port's input.
        /// </summary>
        public string readFromK10()
        {
            string s = g_Reply;
            g_Reply = "";
            return s;
        }

        /// <summary>
        /// Writes value as the K-float that ParseK_float reads: the top bit of the first byte is
        /// the sign, the next 15 bits the magnitude m, and the third byte a signed power of two e,
        /// so that value = m / 65536 * 2^e. m is kept between 16384 and 32767.
        /// </summary>
        private static void PackK_float(double value, byte[] bytes, int start)
        {
            int sign = value < 0 ? 128 : 0;
            value = Math.Abs(value);
            int e = 0;
            int m = 0;
            if (value > 0)
            {
                e = (int)Math.Floor(Math.Log(value, 2)) + 2;
                m = (int)Math.Round(value * 65536 / Math.Pow(2, e));
                if (m > 0x7FFF)
                {
                    m = m / 2;
                    e = e + 1;
                }
            }
            bytes[start] = (byte)(sign | (m >> 8));
            bytes[start + 1] = (byte)(m & 0xFF);
            bytes[start + 2] = (byte)(e & 0xFF);
        }
    }
}
