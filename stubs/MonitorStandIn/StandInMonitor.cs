// Stands in for one monitor on the LAN, the device the tool finds and drives through
// MonitorNetwork: it answers SDCP requests (VMC text, VMS binary, VMA) on TCP
// 127.0.0.1:53484 from its own state, announces itself by SDAP datagrams to 127.0.0.1:53862, and
// tells the light it shows (xyY, by a plain model: the VMC gains ahead of a panel gamma, the rest
// linear) on TCP 127.0.0.1:53485.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MonitorNetwork;

namespace MonitorStandIn
{
    /// <summary>
    /// One stand-in monitor. Frames follow the layouts written in SdcpPacket, VmsCommand and
    /// VmaContainer. Every request gets one reply in one write, except the VMA restart, after
    /// which the monitor drops the connection as a restarting unit would. The public fields are
    /// its state; tests may read and set them (under no lock, between requests).
    /// </summary>
    public class StandInMonitor
    {
        public const int SDCP_PORT = 53484;
        public const int SDAP_PORT = 53862;
        public const int LIGHT_PORT = 53485;
        public const int SDAP_PERIOD_MS = 2000;

        //---identity
        public string ModelName;
        public byte UnitId;
        public string SoftwareVersion = "2.10";
        public string SerialNumber = "1000001";

        //---VMC text state (factory values of the tool)
        public int[] Gain = { 512, 512, 512 };
        public int[] Bias = { 0, 0, 0 };
        public int Contrast = 80;
        public int Brightness = 50;
        public bool FlatFieldPattern = false;
        /// <summary>
        /// Internal signal level per channel, 10-bit video levels (64 black, 940 white).
        /// </summary>
        public int[] ColorLevel = { 940, 940, 940 };
        public string BacklightType = "LED";
        public string WhiteBalanceSelect = "PRESET";
        public bool MenuShown = false;

        //---VMS state; user white balance per family (VmsCommand.FAMILY_*), R G B
        public int[][] UserWbGain;
        /// <summary>
        /// User white balance gain that leaves a channel as it is: the PVM-A counts in 128ths, the
        /// LMD-A in 512ths (its factory gain, the top of its range), the others in 1024ths.
        /// </summary>
        public readonly int UserWbGainUnity;
        public int[][] UserWbBias = NewPerFamily(0);
        /// <summary>
        /// Family whose user white balance is shown: the one the last user white balance command
        /// addressed.
        /// </summary>
        public int ActiveFamily = VmsCommand.FAMILY_BVM;
        public double[] PanelGain = { 1.0, 1.0, 1.0 };
        public short[] PanelBias = { 0, 0, 0 };
        /// <summary>
        /// 1 gain, 2 bias, 3 backlight, 4 initial (no internal signal).
        /// </summary>
        public byte InternalSignal = 4;
        /// <summary>
        /// Last adjustment session command: 0 none, 1 start, 2 user WB start, 3 cancel, 4 end.
        /// </summary>
        public byte AdjustExecution = 0;
        public byte ContrastBrightHold = VmsCommand.VMS_OFF;
        public byte YAdjustmentMode = VmsCommand.VMS_OFF;
        public ushort TargetX = 313, TargetY = 329, TargetHighlight = 100, TargetLowlight = 27;
        public byte LuminanceMode = (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709;
        public byte UserPreset = 0x01;
        public byte ColorTemperature = 0x01;
        /// <summary>
        /// 0 idle, 1 running, 2 done, 0x10 stopped.
        /// </summary>
        public byte CalibrationStatus = 0;
        public byte PasswordLockPreset = 0, PasswordLockUser = 0;
        public bool ControlLocked = false;
        public byte NetworkSwitch = 0x02;
        public byte RegionConfig = 0x01;
        /// <summary>
        /// Backlight 0..100; the light scales with it, BACKLIGHT_UNITY giving the white level.
        /// </summary>
        public short Backlight = BACKLIGHT_UNITY;
        /// <summary>
        /// White level factor set by the contrast/brightness Y adjustment.
        /// </summary>
        public double LuminanceScale = 1.0;
        /// <summary>
        /// Level of the bias internal signal, 0..1, set by the internal signal level calculation.
        /// </summary>
        public double BiasSignalLevel = 0.2;

        //---VMA state
        public string ControlSoftwareVersion = "1.00";
        public string KernelVersion = "3.10";
        public string Fpga1Version = "0101";
        public string Fpga2Version = "0102";
        public string FpgaCoreVersion = "0100";
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public byte VmaAdjustMode, VmaServiceAdjustMode, VmaUfAdjustMode, VmaUfProbeSense;
        public int[] VmaUfPos = new int[2], VmaUfProbeSensePos = new int[2], VmaUfProbeSenseSize = new int[2];
        public int[] VmaUfTarget = new int[3], VmaUfMeas = new int[3], VmaProbeOffset = new int[3];
        public int VmaUpgradeChunks, VmaKernelSize, VmaFpgaSize, VmaRestarts;

        //---light model: Rec.709 primaries; the luminance share of red and blue is a little off the
        // D65 balance (0.2126, 0.0722), so the default white is about x 0.319, y 0.335.
        static readonly double[] PRIMARY_X = { 0.640, 0.300, 0.150 };
        static readonly double[] PRIMARY_Y = { 0.330, 0.600, 0.060 };
        static readonly double[] CHANNEL_SHARE = { 0.2200, 0.7152, 0.0680 };
        const double WHITE_LEVEL = 100.0;           // cd/m2 of full white at unity settings
        const double VMC_GAIN_UNITY = 512, VMC_BIAS_SCALE = 2000;
        const double PANEL_GAMMA = 2.2;             // the VMC gain scales the signal ahead of it
        const double USER_WB_BIAS_SCALE = 10000;
        const short BACKLIGHT_UNITY = 50;
        const double PANEL_BIAS_SCALE = 20000;
        const double VIDEO_BLACK = 64, VIDEO_WHITE = 940;

        private readonly object sync = new object();
        private int[][] savedGain, savedBias;
        private TcpListener sdcpListener, lightListener;
        private UdpClient sdapSender;
        private ManualResetEvent stopEvent;
        private List<Thread> threads = new List<Thread>();
        private List<TcpClient> clients = new List<TcpClient>();

        public StandInMonitor(string modelName, byte unitId)
        {
            ModelName = modelName;
            UnitId = unitId;
            UserWbGainUnity = modelName.StartsWith("PVM-A") ? 128 : modelName.StartsWith("LMD-A") ? 512 : 1024;
            UserWbGain = NewPerFamily(UserWbGainUnity);
        }

        public void Start()
        {
            stopEvent = new ManualResetEvent(false);
            sdcpListener = Listen(SDCP_PORT);
            lightListener = Listen(LIGHT_PORT);
            sdapSender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            Run(() => AcceptLoop(sdcpListener, ServeSdcp));
            Run(() => AcceptLoop(lightListener, ServeLight));
            Run(SdapLoop);
        }

        public void Stop()
        {
            if (stopEvent == null) return;
            stopEvent.Set();
            sdcpListener.Stop();
            lightListener.Stop();
            sdapSender.Close();
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
                clients.Clear();
            }
            foreach (Thread t in threads) t.Join(3000);
            threads.Clear();
            stopEvent = null;
        }

        /// <summary>
        /// What the screen shows now: the current internal signal through the gains and biases,
        /// added up over the three primaries.
        /// </summary>
        public void GetLight(out double x, out double y, out double Y)
        {
            double X = 0, Z = 0;
            Y = 0;
            lock (sync)
            {
                for (int c = 0; c < 3; c++)
                {
                    double gain = Math.Pow(Gain[c] / VMC_GAIN_UNITY, PANEL_GAMMA) * UserWbGain[ActiveFamily][c] / (double)UserWbGainUnity
                        * PanelGain[c] * Contrast / 80.0 * Backlight / BACKLIGHT_UNITY * LuminanceScale;
                    double bias = Bias[c] / VMC_BIAS_SCALE + UserWbBias[ActiveFamily][c] / USER_WB_BIAS_SCALE
                        + PanelBias[c] / PANEL_BIAS_SCALE + (Brightness - 50) / 500.0;
                    double drive = Math.Max(0.0, SignalLevel(c) * gain + bias);
                    double L = WHITE_LEVEL * CHANNEL_SHARE[c] * drive;
                    X += L * PRIMARY_X[c] / PRIMARY_Y[c];
                    Y += L;
                    Z += L * (1 - PRIMARY_X[c] - PRIMARY_Y[c]) / PRIMARY_Y[c];
                }
            }
            double sum = X + Y + Z;
            x = sum > 0 ? X / sum : 0;
            y = sum > 0 ? Y / sum : 0;
        }

        private double SignalLevel(int c)
        {
            if (InternalSignal == 2) return BiasSignalLevel;
            if (InternalSignal == 1 || InternalSignal == 3 || !FlatFieldPattern) return 1.0;
            return Math.Max(0.0, (ColorLevel[c] - VIDEO_BLACK) / (VIDEO_WHITE - VIDEO_BLACK));
        }

        //---SDCP -----------------------
        private void ServeSdcp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            byte[] buf = new byte[8192];
            int have = 0;
            while (true)
            {
                int n = stream.Read(buf, have, buf.Length - have);
                if (n <= 0) return;
                have += n;
                int len;
                while ((len = FrameLength(buf, have)) > 0)
                {
                    byte[] frame = new byte[len];
                    Array.Copy(buf, frame, len);
                    Array.Copy(buf, len, buf, 0, have - len);
                    have -= len;
                    byte[] reply;
                    lock (sync)
                    {
                        reply = frame[0] == SdcpPacket.SDCP_VERSION_V4 ? HandleVms(frame) : HandlePlain(frame);
                    }
                    if (reply == null) return;      // restart: drop the connection
                    stream.Write(reply, 0, reply.Length);
                }
                if (len == 0) have = 0;             // not a frame of ours: drop what came
            }
        }

        /// <summary>
        /// Length of the complete frame at the start of buf, -1 if more bytes are needed, 0 if the
        /// bytes are no SDCP frame.
        /// </summary>
        private static int FrameLength(byte[] buf, int have)
        {
            if (have < 1) return -1;
            if (buf[0] == SdcpPacket.SDCP_VERSION_PLAIN)
            {
                if (have < SdcpPacket.SDCP_HEADER_SIZE) return -1;
                int len = SdcpPacket.SDCP_HEADER_SIZE + buf[SdcpPacket.INDEX_LENGTH];
                return have >= len ? len : -1;
            }
            if (buf[0] == SdcpPacket.SDCP_VERSION_V4)
            {
                if (have < SdcpPacket.SDCP_V4_HEADER_SIZE) return -1;
                int len = SdcpPacket.SDCP_V4_HEADER_SIZE + ((buf[SdcpPacket.INDEX_V4_LENGTH] << 8) | buf[SdcpPacket.INDEX_V4_LENGTH + 1]);
                return have >= len ? len : -1;
            }
            return 0;
        }

        private byte[] HandlePlain(byte[] frame)
        {
            byte[] data = new byte[frame.Length - SdcpPacket.SDCP_HEADER_SIZE];
            Array.Copy(frame, SdcpPacket.SDCP_HEADER_SIZE, data, 0, data.Length);
            int item = (frame[SdcpPacket.INDEX_ITEM] << 8) | frame[SdcpPacket.INDEX_ITEM + 1];
            byte[] value;
            bool ok;
            if (item == SdcpPacket.SDCP_ITEM_VMA)
            {
                value = HandleVma(data, out ok);
                if (value == null) return null;
            }
            else
            {
                string text = HandleVmc(Encoding.ASCII.GetString(data), out ok);
                // Two bytes, the "no value" length, when there is nothing to tell.
                value = text != null ? Encoding.ASCII.GetBytes(text) : new byte[2];
            }
            byte[] reply = new byte[SdcpPacket.SDCP_HEADER_SIZE + value.Length];
            Array.Copy(frame, reply, SdcpPacket.SDCP_HEADER_SIZE);
            reply[SdcpPacket.INDEX_REQUEST] = SdcpPacket.SDCP_RESPONSE;
            reply[SdcpPacket.INDEX_STATUS] = ok ? SdcpPacket.SDCP_STATUS_OK : SdcpPacket.SDCP_STATUS_ERROR;
            reply[SdcpPacket.INDEX_LENGTH] = (byte)value.Length;
            Array.Copy(value, 0, reply, SdcpPacket.SDCP_HEADER_SIZE, value.Length);
            return reply;
        }

        /// <summary>
        /// "STATget ITEM" gives "STATret ITEM value"; "STATset ITEM [args]" applies them and gives
        /// "STATret ITEM [value]". An unknown item gives no value and an error status.
        /// </summary>
        private string HandleVmc(string text, out bool ok)
        {
            string[] words = text.Split(' ');
            string item = words.Length > 1 ? words[1] : "";
            string arg = words.Length > 2 ? words[2] : "";
            string value = null;
            ok = true;
            if (words[0] == "STATget")
            {
                value = VmcGet(item);
            }
            else if (words[0] == "STATset")
            {
                ok = VmcSet(item, arg);
                value = ok ? (VmcGet(item) ?? arg) : null;
                if (ok) return ("STATret " + item + " " + value).TrimEnd();
            }
            if (value == null)
            {
                ok = false;
                return null;
            }
            return "STATret " + item + " " + value;
        }

        private string VmcGet(string item)
        {
            switch (item)
            {
                case "RGAIN": return Gain[0].ToString();
                case "GGAIN": return Gain[1].ToString();
                case "BGAIN": return Gain[2].ToString();
                case "RBIAS": return Bias[0].ToString();
                case "GBIAS": return Bias[1].ToString();
                case "BBIAS": return Bias[2].ToString();
                case "CONTRAST": case "ALLCONTRAST": return Contrast.ToString();
                case "BRIGHTNESS": case "ALLBRIGHTNESS": return Brightness.ToString();
                case "COLORR": return ColorLevel[0].ToString();
                case "COLORG": return ColorLevel[1].ToString();
                case "COLORB": case "COLORW": return ColorLevel[2].ToString();
                case "FLATFIELDPATTERN": return FlatFieldPattern ? "ON" : "OFF";
                case "MODEL": return ModelName;
                case "BACKLIGHT": return BacklightType;
                case "WBSEL": return WhiteBalanceSelect;
                default: return null;
            }
        }

        private bool VmcSet(string item, string arg)
        {
            int n;
            bool isNumber = int.TryParse(arg, out n);
            switch (item)
            {
                case "RGAIN": case "GGAIN": case "BGAIN":
                    if (!isNumber) return false;
                    Gain["RGB".IndexOf(item[0])] = n;
                    return true;
                case "RBIAS": case "GBIAS": case "BBIAS":
                    if (!isNumber) return false;
                    Bias["RGB".IndexOf(item[0])] = n;
                    return true;
                case "CONTRAST": case "ALLCONTRAST":
                    if (isNumber) Contrast = n;
                    return isNumber;
                case "BRIGHTNESS": case "ALLBRIGHTNESS":
                    if (isNumber) Brightness = n;
                    return isNumber;
                case "COLORR": case "COLORG": case "COLORB":
                    if (isNumber) ColorLevel["RGB".IndexOf(item[5])] = n;
                    return isNumber;
                case "COLORW":
                    if (isNumber) ColorLevel = new int[] { n, n, n };
                    return isNumber;
                case "FLATFIELDPATTERN":
                    FlatFieldPattern = arg == "ON";
                    return arg == "ON" || arg == "OFF";
                case "WBSEL":
                    WhiteBalanceSelect = arg;
                    return arg.Length > 0;
                case "MENUOFF":
                    MenuShown = false;
                    return true;
                case "ENTER":
                    MenuShown = true;
                    return true;
                case "": case "SHOWID": case "SHOWIPADDRESS": case "SHOWBOTHIDIP": case "SHOWADDR":
                    return true;
                default:
                    return false;
            }
        }

        //---VMS -----------------------
        private byte[] HandleVms(byte[] frame)
        {
            int dataLength = frame.Length - SdcpPacket.SDCP_V4_HEADER_SIZE;
            byte[] req = new byte[Math.Max(dataLength, 64)];
            Array.Copy(frame, SdcpPacket.SDCP_V4_HEADER_SIZE, req, 0, dataLength);
            byte command = frame[SdcpPacket.INDEX_ITEM];
            int family = frame[SdcpPacket.INDEX_ITEM + 1] % VmsCommand.FAMILY_COUNT;
            const int V = VmsCommand.VMS_VALUE_INDEX;

            List<byte> values = new List<byte>();
            byte errorSub = 0;
            switch (command)
            {
                case VmsCommand.VMS_CONTROL_START:
                    if (ControlLocked) errorSub = 0x27;
                    break;
                case VmsCommand.VMS_GET_PRODUCT_INFORMATION:
                    return VmsReply(frame, 0, ProductInformation());
                case VmsCommand.VMS_GET_PASSWORD_LOCK_STATUS:
                    values.Add(PasswordLockPreset);
                    values.Add(PasswordLockUser);
                    break;
                case VmsCommand.VMS_GET_NETWORK_SWITCH:
                    return VmsReply(frame, 0, new byte[] { 0, 0, NetworkSwitch, 0, 0, 0 });
                case VmsCommand.VMS_GET_REGION_CONFIG:
                    values.Add(RegionConfig);
                    break;
                case VmsCommand.VMS_GET_TARGET_LUMINANCE_MODE:
                    values.Add(LuminanceMode);
                    break;
                case VmsCommand.VMS_GET_SENSOR_CALIBRATION_STATUS:
                    values.Add(CalibrationStatus);
                    if (CalibrationStatus == 1) CalibrationStatus = 2;      // done by the next poll
                    break;
                case VmsCommand.VMS_SET_SENSOR_CALIBRATION:
                    switch (req[V])
                    {
                        case 1: CalibrationStatus = 1; break;
                        case 2: break;
                        case 3: CalibrationStatus = 0x10; break;
                        case 4: CalibrationStatus = 0; break;
                        default: errorSub = 0x03; break;
                    }
                    break;
                case VmsCommand.VMS_COLOR_TEMP:
                    if (req[V + 2] == VmsCommand.VMS_SENSE)
                    {
                        values.Add(UserPreset);
                        values.Add(ColorTemperature);
                    }
                    else
                    {
                        UserPreset = req[V];
                        ColorTemperature = req[V + 1];
                    }
                    break;
                case VmsCommand.VMS_SET_ADJUST_EXECUTE:
                    errorSub = AdjustSession(req[V]);
                    break;
                case VmsCommand.VMS_SET_INTERNAL_SIGNAL:
                    if (req[V] < 1 || req[V] > 4) errorSub = 0x03;
                    else InternalSignal = req[V];
                    break;
                case VmsCommand.VMS_SET_CONTRAST_BRIGHT_HOLD:
                    ContrastBrightHold = req[V];
                    break;
                case VmsCommand.VMS_SET_Y_ADJUSTMENT_MODE:
                    YAdjustmentMode = req[V];
                    break;
                case VmsCommand.VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT:
                    // Scales the white so that full white meets the highlight target.
                    byte signal = InternalSignal;
                    InternalSignal = 1;
                    double x, y, Y;
                    GetLight(out x, out y, out Y);
                    InternalSignal = signal;
                    if (Y > 0 && TargetHighlight > 0) LuminanceScale *= TargetHighlight / Y;
                    break;
                case VmsCommand.VMS_EXEC_INTERNAL_SIGNAL_LEVEL_CALC:
                    if (TargetHighlight > 0) BiasSignalLevel = Math.Min(1.0, (double)TargetLowlight / TargetHighlight);
                    break;
                case VmsCommand.VMS_SET_TARGET_VALUE:
                    TargetX = ReadUInt16(req, V);
                    TargetY = ReadUInt16(req, V + 2);
                    TargetHighlight = ReadUInt16(req, V + 4);
                    TargetLowlight = ReadUInt16(req, V + 6);
                    break;
                case VmsCommand.VMS_SET_USER_WB_GAIN:
                case VmsCommand.VMS_SET_USER_WB_BIAS:
                    int[] rgb = { ReadInt(req, V), ReadInt(req, V + 4), ReadInt(req, V + 8) };
                    bool isGain = command == VmsCommand.VMS_SET_USER_WB_GAIN;
                    if (Array.Exists(rgb, v => isGain ? (v < 0 || v > 4095) : (v < -4096 || v > 4095)))
                    {
                        errorSub = 0x03;
                        break;
                    }
                    (isGain ? UserWbGain : UserWbBias)[family] = rgb;
                    ActiveFamily = family;
                    break;
                case VmsCommand.VMS_GET_USER_WB_GAIN:
                case VmsCommand.VMS_GET_USER_WB_BIAS:
                    foreach (int v in (command == VmsCommand.VMS_GET_USER_WB_GAIN ? UserWbGain : UserWbBias)[family])
                        values.AddRange(BigEndian(BitConverter.GetBytes(v)));
                    ActiveFamily = family;
                    break;
                case VmsCommand.VMS_SET_PANEL_GAIN:
                    double[] gains = new double[3];
                    for (int c = 0; c < 3; c++) gains[c] = BitConverter.ToDouble(BigEndian(Slice(req, V + 8 * c, 8)), 0);
                    if (Array.Exists(gains, g => g < 0 || g > 2)) errorSub = 0x03;
                    else PanelGain = gains;
                    break;
                case VmsCommand.VMS_GET_PANEL_GAIN:
                    foreach (double g in PanelGain) values.AddRange(BigEndian(BitConverter.GetBytes(g)));
                    break;
                case VmsCommand.VMS_SET_PANEL_BIAS:
                    for (int c = 0; c < 3; c++) PanelBias[c] = (short)ReadUInt16(req, V + 2 * c);
                    break;
                case VmsCommand.VMS_GET_PANEL_BIAS:
                    foreach (short b in PanelBias) values.AddRange(BigEndian(BitConverter.GetBytes(b)));
                    break;
                case VmsCommand.VMS_SET_BACKLIGHT:
                    Backlight = (short)ReadUInt16(req, V);
                    break;
                default:
                    errorSub = 0x20;
                    break;
            }
            byte[] data = new byte[V + values.Count];
            values.CopyTo(data, V);
            return VmsReply(frame, errorSub, data);
        }

        /// <summary>
        /// 1 start and 2 user white balance start keep the user white balance of every family, so
        /// that 3 cancel can put it back; 4 ends the session keeping the new values.
        /// </summary>
        private byte AdjustSession(byte exec)
        {
            switch (exec)
            {
                case 1:
                case 2:
                    savedGain = Copy(UserWbGain);
                    savedBias = Copy(UserWbBias);
                    break;
                case 3:
                    if (savedGain != null)
                    {
                        UserWbGain = savedGain;
                        UserWbBias = savedBias;
                    }
                    InternalSignal = 4;
                    break;
                case 4:
                    InternalSignal = 4;
                    break;
                default:
                    return 0x03;
            }
            AdjustExecution = exec;
            return 0;
        }

        /// <summary>
        /// Reply frame: the request's header marked as response, response code 1 (or 0 with the
        /// detail 0x01/errorSub), data[0..1] the command code again.
        /// </summary>
        private static byte[] VmsReply(byte[] request, byte errorSub, byte[] data)
        {
            byte[] reply = new byte[SdcpPacket.SDCP_V4_HEADER_SIZE + data.Length];
            Array.Copy(request, reply, SdcpPacket.SDCP_V4_HEADER_SIZE);
            Array.Copy(data, 0, reply, SdcpPacket.SDCP_V4_HEADER_SIZE, data.Length);
            reply[SdcpPacket.INDEX_REQUEST] = SdcpPacket.SDCP_RESPONSE;
            reply[SdcpPacket.INDEX_V4_LENGTH] = (byte)(data.Length >> 8);
            reply[SdcpPacket.INDEX_V4_LENGTH + 1] = (byte)data.Length;
            reply[SdcpPacket.INDEX_V4_RESPONSE] = errorSub == 0 ? VmsCommand.VMS_RESPONSE_OK : VmsCommand.VMS_RESPONSE_ERROR;
            reply[SdcpPacket.SDCP_V4_HEADER_SIZE] = request[SdcpPacket.INDEX_ITEM];
            reply[SdcpPacket.SDCP_V4_HEADER_SIZE + 1] = request[SdcpPacket.INDEX_ITEM + 1];
            if (errorSub != 0)
            {
                reply[SdcpPacket.SDCP_V4_HEADER_SIZE + VmsCommand.VMS_ERROR_MAIN_INDEX] = 0x01;
                reply[SdcpPacket.SDCP_V4_HEADER_SIZE + VmsCommand.VMS_ERROR_SUB_INDEX] = errorSub;
            }
            return reply;
        }

        /// <summary>
        /// data[2..27]: model 12, software version 7, serial number 7, ASCII, NUL-padded.
        /// </summary>
        private byte[] ProductInformation()
        {
            byte[] data = new byte[28];
            PutText(data, 2, ModelName, 12);
            PutText(data, 14, SoftwareVersion, 7);
            PutText(data, 21, SerialNumber, 7);
            return data;
        }

        //---VMA -----------------------
        private byte[] HandleVma(byte[] data, out bool ok)
        {
            ushort code = (ushort)((data[0] << 8) | data[1]);
            const int A = VmaContainer.VMA_VALUE_INDEX;
            byte[] req = new byte[Math.Max(data.Length, 16)];
            Array.Copy(data, req, data.Length);
            List<byte> values = new List<byte> { data[0], data[1] };
            ok = true;
            switch (code)
            {
                case VmaContainer.VMA_ADJ_MODE: VmaAdjustMode = req[A]; break;
                case VmaContainer.VMA_SERVICE_ADJ_MODE: VmaServiceAdjustMode = req[A]; break;
                case VmaContainer.VMA_UF_ADJ_MODE: VmaUfAdjustMode = req[A]; break;
                case VmaContainer.VMA_UF_PROBE_SENSE: VmaUfProbeSense = req[A]; break;
                case VmaContainer.VMA_UF_POS: VmaUfPos = ReadInts(req, A, 2); break;
                case VmaContainer.VMA_UF_PROBE_SENSE_POS: VmaUfProbeSensePos = ReadInts(req, A, 2); break;
                case VmaContainer.VMA_UF_PROBE_SENSE_SIZE: VmaUfProbeSenseSize = ReadInts(req, A, 2); break;
                case VmaContainer.VMA_UF_TARGET: VmaUfTarget = ReadInts(req, A, 3); break;
                case VmaContainer.VMA_UF_MEAS: VmaUfMeas = ReadInts(req, A, 3); break;
                case VmaContainer.VMA_UF_CALC_MATRIX:
                    // The probe's offset is what the target asks beyond what was measured.
                    for (int i = 0; i < 3; i++) VmaProbeOffset[i] = VmaUfTarget[i] - VmaUfMeas[i];
                    break;
                case VmaContainer.VMA_GET_PROBE_OFFSET:
                    foreach (int v in VmaProbeOffset) values.AddRange(BigEndian(BitConverter.GetBytes(v)));
                    break;
                case VmaContainer.VMA_UPGRADE_CHUNK: VmaUpgradeChunks++; break;
                case VmaContainer.VMA_UPGRADE_KERNEL: VmaKernelSize = ReadInt(req, A); break;
                case VmaContainer.VMA_UPGRADE_FPGA: VmaFpgaSize = ReadInt(req, A); break;
                case VmaContainer.VMA_UPGRADE_RESTART:
                    VmaRestarts++;
                    return null;
                case VmaContainer.VMA_GET_RTC:
                    // The clock is the host's clock shifted by ClockOffset, while a real monitor
                    // reads its own real-time clock.
                    DateTime now = DateTime.Now + ClockOffset;
                    values.AddRange(new byte[] { (byte)(now.Year >> 8), (byte)now.Year, (byte)now.Month,
                        (byte)now.Day, (byte)now.Hour, (byte)now.Minute, (byte)now.Second });
                    break;
                case VmaContainer.VMA_GET_CONTROL_SOFTWARE_VERSION: values.AddRange(Encoding.ASCII.GetBytes(ControlSoftwareVersion)); break;
                case VmaContainer.VMA_GET_KERNEL_VERSION: values.AddRange(Encoding.ASCII.GetBytes(KernelVersion)); break;
                case VmaContainer.VMA_GET_FPGA1_VERSION: values.AddRange(Encoding.ASCII.GetBytes(Fpga1Version)); break;
                case VmaContainer.VMA_GET_FPGA2_VERSION: values.AddRange(Encoding.ASCII.GetBytes(Fpga2Version)); break;
                case VmaContainer.VMA_GET_FPGA_CORE_VERSION: values.AddRange(Encoding.ASCII.GetBytes(FpgaCoreVersion)); break;
                default: ok = false; break;
            }
            return values.ToArray();
        }

        //---SDAP and light query -----------------------
        private void SdapLoop()
        {
            IPEndPoint target = new IPEndPoint(IPAddress.Loopback, SDAP_PORT);
            do
            {
                try
                {
                    byte[] datagram = SdapDatagram();
                    sdapSender.Send(datagram, datagram.Length, target);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
            } while (!stopEvent.WaitOne(SDAP_PERIOD_MS));
        }

        /// <summary>
        /// A version 4 datagram in SdapPacket's layout.
        /// </summary>
        private byte[] SdapDatagram()
        {
            byte[] p = new byte[SdapPacket.SDAP_V4_PACKET_SIZE];
            p[0] = (byte)'D';
            p[1] = (byte)'A';
            p[2] = SdapPacket.SDAP_VER4;
            p[3] = SdapPacket.SDAP_CATEGORY_DISPLAY;
            // the community SdapPacket.isCommunityOk accepts
            p[4] = 0x53; p[5] = 0x4F; p[6] = 0x4E; p[7] = 0x59;
            PutText(p, 8, ModelName, SdapPacket.SDAP_PRODUCTNAME_LEN);
            uint serial;
            uint.TryParse(SerialNumber, out serial);
            p[20] = (byte)(serial >> 24); p[21] = (byte)(serial >> 16); p[22] = (byte)(serial >> 8); p[23] = (byte)serial;
            // The power status is always normal here, while a unit on the network reports the
            // state it is actually in.
            p[24] = SdapPacket.SDAP_POWER_NORMAL;
            p[50] = 127; p[53] = 1;                     // connection IP 127.0.0.1
            PutText(p, 96, ModelName, SdapPacket.SDAP_NAME_LEN);
            p[120] = 0;                                 // group ID
            p[121] = UnitId;
            return p;
        }

        /// <summary>
        /// One line "xyY" in, one line "x y Y" out, then the connection is closed.
        /// </summary>
        private void ServeLight(TcpClient client)
        {
            client.ReceiveTimeout = 2000;
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            string line = reader.ReadLine();
            if (line != null && line.Trim() == "xyY")
            {
                double x, y, Y;
                GetLight(out x, out y, out Y);
                byte[] answer = Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "{0:0.0000} {1:0.0000} {2:0.00}\n", x, y, Y));
                client.GetStream().Write(answer, 0, answer.Length);
            }
        }

        //---threads and sockets -----------------------
        private static TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            return listener;
        }

        private void Run(ThreadStart work)
        {
            Thread t = new Thread(work) { IsBackground = true };
            threads.Add(t);
            t.Start();
        }

        private void AcceptLoop(TcpListener listener, Action<TcpClient> serve)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                lock (clients) clients.Add(client);
                new Thread(() =>
                {
                    try { serve(client); }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                    finally
                    {
                        client.Close();
                        lock (clients) clients.Remove(client);
                    }
                }) { IsBackground = true }.Start();
            }
        }

        //---bytes -----------------------
        private static int[][] NewPerFamily(int value)
        {
            int[][] table = new int[VmsCommand.FAMILY_COUNT][];
            for (int f = 0; f < table.Length; f++) table[f] = new int[] { value, value, value };
            return table;
        }
        private static int[][] Copy(int[][] table)
        {
            int[][] copy = new int[table.Length][];
            for (int f = 0; f < table.Length; f++) copy[f] = (int[])table[f].Clone();
            return copy;
        }
        private static byte[] BigEndian(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
            return bytes;
        }
        private static byte[] Slice(byte[] bytes, int index, int count)
        {
            byte[] part = new byte[count];
            Array.Copy(bytes, index, part, 0, count);
            return part;
        }
        private static int ReadInt(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }
        private static int[] ReadInts(byte[] b, int i, int count)
        {
            int[] values = new int[count];
            for (int k = 0; k < count; k++) values[k] = ReadInt(b, i + 4 * k);
            return values;
        }
        private static ushort ReadUInt16(byte[] b, int i)
        {
            return (ushort)((b[i] << 8) | b[i + 1]);
        }
        private static void PutText(byte[] p, int index, string text, int max)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? "");
            Array.Copy(bytes, 0, p, index, Math.Min(bytes.Length, max));
        }
    }
}
