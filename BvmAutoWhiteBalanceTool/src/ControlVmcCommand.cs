/*
 * Gives each monitor setting its own named method and passes fixed command keywords to one shared
 * VmcCommand helper, so callers never build command strings. Every method that uses a connection
 * first sleeps, for 300 ms by default or for a caller-given wait_time in the overloads. It then
 * hands vmc_command the STATset prefix, a keyword and, for setters, the value as decimal text,
 * together with the caller's SdcpTcp and SdcpPacket. Numeric getters return the int from
 * getSTATgetData unchanged. Text queries split the reply on spaces and keep its third word.
 * Broadcast methods skip the pause and target an address string instead of a connection.
 */
using MonitorNetwork;
using System;
using System.Linq;
using System.Threading;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Holds no connection of its own: the SdcpTcp and packet arrive on each call, so one instance
    /// can drive different connections in turn.
    /// </summary>
    class ControlVmcCommand
    {
        /// <summary>
        /// Prefix for every write in this class, both over a connection and by broadcast.
        /// </summary>
        private const string VMC_CMM_SET = "STATset";
        private const string VMC_CMM_RET = "STATret";
        private const string VMC_CMM_GET = "STATget";

        /// <summary>
        /// These bodies carry their argument inside the string, so they go through the sendCommand
        /// overload without a separate value argument.
        /// </summary>
        private const string VMC_CMM_FLATFIELDPATTERN_ON = "FLATFIELDPATTERN ON";
        private const string VMC_CMM_FLATFIELDPATTERN_OFF = "FLATFIELDPATTERN OFF";
        /// <summary>
        /// Keywords for the internal pattern level of each channel. The level goes as a separate
        /// decimal string argument, e.g. 128 becomes "128".
        /// </summary>
        private const string VMC_CMM_COLORR = "COLORR";
        private const string VMC_CMM_COLORG = "COLORG";
        private const string VMC_CMM_COLORB = "COLORB";
        private const string VMC_CMM_COLORW = "COLORW";

        /// <summary>
        /// Reads and writes of the same setting share one constant, so changing a keyword here
        /// changes both the getter and the setter.
        /// </summary>
        private const string VMC_CMM_RGAIN = "RGAIN";
        private const string VMC_CMM_GGAIN = "GGAIN";
        private const string VMC_CMM_BGAIN = "BGAIN";
        private const string VMC_CMM_RBIAS = "RBIAS";
        private const string VMC_CMM_GBIAS = "GBIAS";
        private const string VMC_CMM_BBIAS = "BBIAS";
        private const string VMC_CMM_CONTRAST = "CONTRAST";
        private const string VMC_CMM_BRIGHTNESS = "BRIGHTNESS";
        /// <summary>
        /// Used only by the setAll methods. These are still sent over the single connection passed
        /// in, not by broadcast.
        /// </summary>
        private const string VMC_CMM_ALLCONTRAST = "ALLCONTRAST";
        private const string VMC_CMM_ALLBRIGHTNESS = "ALLBRIGHTNESS";
        /// <summary>
        /// The three LMD keywords and the BVM keyword are sent only by broadcast. The BVM one
        /// includes its argument in the string.
        /// </summary>
        private const string VMC_CMM_SHOWID_LMD = "SHOWID";
        private const string VMC_CMM_SHOWIP_LMD = "SHOWIPADDRESS";
        private const string VMC_CMM_SHOWIDIP_LMD = "SHOWBOTHIDIP";
        private const string VMC_CMM_SHOWID_BVM = "SHOWADDR SINGLE";
        /// <summary>
        /// Sent with no value by setEnter and setMenuOff. MENUOFF is also sent by broadcast in
        /// setMenuOffAllMonitor.
        /// </summary>
        private const string VMC_CMM_ENTER = "ENTER";
        private const string VMC_CMM_MENUOFF = "MENUOFF";
        /// <summary>
        /// Read with getSTATgetMessage, which returns text rather than an int. The reply is parsed
        /// by word position in getModelName and getBacklight.
        /// </summary>
        private const string VMC_CMM_MODEL = "MODEL";
        private const string VMC_CMM_BACKLIGHT = "BACKLIGHT";

        /// <summary>
        /// Used only by sendNullCommand.
        /// </summary>
        private const string VMC_CMM_COMMAND_NULL = "";

        public const int MESS_RECV_ERROR = -2000;

        private const int CALC_TIMEOUT = 80;

        private const string SET_START_COLOR = "500";
        private const string SET_GAIN_COLORW_LMD = "765";
        private const string SET_BIAS_COLORW_LMD = "239";
        private const string SET_GAIN_COLORW_PVM = "876";
        private const string SET_BIAS_COLORW_PVM = "205";
        private const string SET_CONTRAST_COLORW_DIGITAL_YUV = "940";
        private const string SET_CONTRAST_COLORW_DIGITAL_RGB = "1020";
        private const string SET_CONTRAST_COLORW_ANALOG_VIDEO = "777";
        private const string SET_CONTRAST_COLORW_ANALOG_PC = "820";
        private const string SET_BRIGHTNESS_COLORW = "239";

        /// <summary>
        /// Used by every overload without a wait_time parameter. The sleep comes before the send,
        /// so back-to-back calls through this class start at least 300 ms apart.
        /// </summary>
        private const int MESSAGE_SEND_WAIT_TIME = 300;        // ＶＭＣコマンド送信間隔(300msec)
        private const int SPECIAL_MESSAGE_WAIT_TIME = 3000;     // ＶＭＣコマンド送信間隔（MONITOR OFFなど特別な用途用に3秒間のウェイトを設けた）

        /// <summary>
        /// Created once in the constructor and reused by every method. After construction, the only
        /// thing this class changes on it is the IsCommuniceteContinue flag.
        /// </summary>
        private VmcCommand vmc_command;

        public ControlVmcCommand()
        {
            this.vmc_command = new VmcCommand();
        }

        /// <summary>
        /// Only clears the flag. None of the send or get methods here check it before talking to
        /// the monitor.
        /// </summary>
        public void closeVmcCommunicate()
        {
            this.vmc_command.IsCommuniceteContinue = false;
        }

        /// <summary>
        /// Sets the same flag that closeVmcCommunicate clears and checkVmcCommunicateCondition
        /// reads.
        /// </summary>
        public void openVmcCommunicate()
        {
            this.vmc_command.IsCommuniceteContinue = true;
        }

        /// <summary>
        /// Returns the flag as last set by open or close. Before either is called, it returns
        /// whatever VmcCommand starts with.
        /// </summary>
        public bool checkVmcCommunicateCondition()
        {
            return this.vmc_command.IsCommuniceteContinue;
        }

        /// <summary>
        /// Pauses, then reads RGAIN. The int from getSTATgetData is returned as is, so any error
        /// value it uses reaches the caller without being mapped to err_code.
        /// </summary>
        public int getGainRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_RGAIN, ref sdcpTcp, ref sdcpPacket);
        }

        public int getGainGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_GGAIN, ref sdcpTcp, ref sdcpPacket);
        }

        public int getGainBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_BGAIN, ref sdcpTcp, ref sdcpPacket);
        }

        /// <summary>
        /// Bias getters differ from the gain getters only in the keyword. The sleep-then-read order
        /// is the same.
        /// </summary>
        public int getBiasRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_RBIAS, ref sdcpTcp, ref sdcpPacket);
        }

        public int getBiasGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_GBIAS, ref sdcpTcp, ref sdcpPacket);
        }

        public int getBiasBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_BBIAS, ref sdcpTcp, ref sdcpPacket);
        }

        /// <summary>
        /// Reads the single CONTRAST value. The ALLCONTRAST keyword has no getter in this class.
        /// </summary>
        public int getContrastDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_CONTRAST, ref sdcpTcp, ref sdcpPacket);
        }

        public int getBrightDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            return this.vmc_command.getSTATgetData(VMC_CMM_BRIGHTNESS, ref sdcpTcp, ref sdcpPacket);
        }

        /// <summary>
        /// A negative value returns PARAM_OUTRANGE at once, before the sleep, so a rejected call
        /// neither waits nor touches the connection. Otherwise NOERR is returned once sendCommand
        /// returns, because retVmc is not inspected.
        /// </summary>
        public int setGainRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            // Only the lower bound is checked here: 0 passes, and e.g. 5000 is sent as "5000".
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            // ToString uses the current culture, but for an int of 0 or more this is plain digits,
            // e.g. 765 gives "765".
            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_RGAIN, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setGainGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_GGAIN, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setGainBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_BGAIN, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// The bias setters have no sign check, so e.g. -10 is sent as "-10" and NOERR is returned.
        /// </summary>
        public int setBiasRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_RBIAS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setBiasGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_GBIAS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setBiasBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_BBIAS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Same range rule as the gain setters: values below 0 return PARAM_OUTRANGE without
        /// sending.
        /// </summary>
        public int setContrastDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_CONTRAST, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// BRIGHTNESS follows the same check, sleep, send and NOERR sequence as setContrastDataLmd.
        /// </summary>
        public int setBrightDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_BRIGHTNESS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Sends ALLCONTRAST over the given connection with the same non-negative check as the
        /// single-contrast setter.
        /// </summary>
        public int setAllContrastDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_ALLCONTRAST, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Same as setAllContrastDataLmd except for the ALLBRIGHTNESS keyword.
        /// </summary>
        public int setAllBrightDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_ALLBRIGHTNESS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Uses a literal command string rather than a constant. The return of sendCommand is
        /// discarded and NOERR is returned.
        /// </summary>
        public int sendWbselUser(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            this.vmc_command.sendCommand(VMC_CMM_SET, "WBSEL USER", ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Turns the flat field pattern on. The level setters below send COLORR, COLORG, COLORB and
        /// COLORW as separate commands.
        /// </summary>
        public int setInternalSignalOnLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_FLATFIELDPATTERN_ON, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Mirrors setInternalSignalOnLmd with the OFF body.
        /// </summary>
        public int setInternalSignalOffLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_FLATFIELDPATTERN_OFF, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// The pattern level has no range check, so any int, including a negative one, is sent as
        /// its decimal text.
        /// </summary>
        public int setInternalSignalRedLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORR, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setInternalSignalGreenLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORG, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setInternalSignalBlueLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORB, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// White level follows the same unchecked path as the red, green and blue levels.
        /// </summary>
        public int setInternalSignalWhiteLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORW, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Same as the overload above, but the pause is wait_time. A value of 0 skips the pause, -1
        /// makes Thread.Sleep wait forever, and any other negative value makes it throw
        /// ArgumentOutOfRangeException before anything is sent.
        /// </summary>
        public int getGainRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_RGAIN, ref sdcpTcp, ref sdcpPacket);
        }

        public int getGainGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_GGAIN, ref sdcpTcp, ref sdcpPacket);
        }

        public int getGainBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_BGAIN, ref sdcpTcp, ref sdcpPacket);
        }

        /// <summary>
        /// Bias reads with a caller-chosen pause. The wait_time rules of Thread.Sleep apply as for
        /// the gain getters.
        /// </summary>
        public int getBiasRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_RBIAS, ref sdcpTcp, ref sdcpPacket);
        }

        public int getBiasGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_GBIAS, ref sdcpTcp, ref sdcpPacket);
        }

        public int getBiasBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_BBIAS, ref sdcpTcp, ref sdcpPacket);
        }

        /// <summary>
        /// Contrast read with a custom pause. The result is passed through from getSTATgetData
        /// unchanged.
        /// </summary>
        public int getContrastDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_CONTRAST, ref sdcpTcp, ref sdcpPacket);
        }

        public int getBrightDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            return this.vmc_command.getSTATgetData(VMC_CMM_BRIGHTNESS, ref sdcpTcp, ref sdcpPacket);
        }

        /// <summary>
        /// The range check still comes before the sleep, so a negative set_data returns
        /// PARAM_OUTRANGE without waiting wait_time.
        /// </summary>
        public int setGainRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_RGAIN, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setGainGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_GGAIN, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setGainBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_BGAIN, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// As in the default-wait bias setters, there is no sign check, so set_data reaches
        /// sendCommand whatever its value.
        /// </summary>
        public int setBiasRedDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_RBIAS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setBiasGreenDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_GBIAS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setBiasBlueDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_BBIAS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Contrast setter with a custom pause. Values below 0 are rejected before the sleep.
        /// </summary>
        public int setContrastDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_CONTRAST, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setBrightDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_BRIGHTNESS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// ALLCONTRAST with a custom pause, using the same non-negative rule.
        /// </summary>
        public int setAllContrastDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_ALLCONTRAST, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// ALLBRIGHTNESS with a custom pause, using the same non-negative rule.
        /// </summary>
        public int setAllBrightDataLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            if (set_data < 0) { return (int)err_code.PARAM_OUTRANGE; }

            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_ALLBRIGHTNESS, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Same literal WBSEL USER command after wait_time. NOERR is returned whatever the send
        /// yields.
        /// </summary>
        public int sendWbselUser(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            this.vmc_command.sendCommand(VMC_CMM_SET, "WBSEL USER", ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Pattern on after wait_time instead of the default 300 ms.
        /// </summary>
        public int setInternalSignalOnLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_FLATFIELDPATTERN_ON, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setInternalSignalOffLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_FLATFIELDPATTERN_OFF, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Pattern level setters with wait_time. Like their default-wait versions, they do no range
        /// check on set_data.
        /// </summary>
        public int setInternalSignalRedLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORR, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setInternalSignalGreenLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORG, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setInternalSignalBlueLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORB, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        public int setInternalSignalWhiteLevelLmd(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int set_data, int wait_time)
        {
            Thread.Sleep(wait_time);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COLORW, set_data.ToString(), ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Broadcast methods neither sleep nor take a connection. They send to the given address
        /// string and return void, so the caller gets no success or failure value.
        /// </summary>
        public void showMoniterIdIpaddressLmd(string broadcast_addr)
        {
            this.vmc_command.sendCommandBroadCast(VMC_CMM_SET, VMC_CMM_SHOWIDIP_LMD, broadcast_addr);
        }

        /// <summary>
        /// Uses the BVM form of the show-address command, whose argument is inside the constant.
        /// </summary>
        public void showMoniterIdBvm(string broadcast_addr)
        {
            this.vmc_command.sendCommandBroadCast(VMC_CMM_SET, VMC_CMM_SHOWID_BVM, broadcast_addr);
        }

        /// <summary>
        /// LMD form showing the ID only. The IP-only and ID-plus-IP variants use their own
        /// keywords.
        /// </summary>
        public void showMoniterIdLmd(string broadcast_addr)
        {
            this.vmc_command.sendCommandBroadCast(VMC_CMM_SET, VMC_CMM_SHOWID_LMD, broadcast_addr);
        }

        /// <summary>
        /// LMD form showing the IP address only.
        /// </summary>
        public void showIpaddressLmd(string broadcast_addr)
        {
            this.vmc_command.sendCommandBroadCast(VMC_CMM_SET, VMC_CMM_SHOWIP_LMD, broadcast_addr);
        }

        /// <summary>
        /// Reads MODEL as text and returns the third space-separated word. For a reply "w1 w2 w3
        /// w4", model_name becomes "w3" and the result is NOERR. Every other path returns
        /// ERR_OTHER.
        /// </summary>
        public int getModelName(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, out string model_name, int wait_time)
        {
            int result = (int)err_code.ERR_OTHER;
            // The out parameter is assigned before any early path, as C# requires, so callers get
            // this default whenever parsing fails.
            model_name = "";

            Thread.Sleep(wait_time);

            string response = this.vmc_command.getSTATgetMessage(VMC_CMM_MODEL, ref sdcpTcp, ref sdcpPacket);
            // A null reply leaves both the default model_name and ERR_OTHER in place.
            if(response != null)
            {
                // model名を取得
                string[] result_splited = response.Split(' ');
                // A reply of fewer than three words, e.g. "w1 w2", also returns ERR_OTHER. Split('
                // ') keeps empty entries, so a double space adds an empty word that counts toward
                // the three and can itself become the result.
                if(result_splited.Count() >= 3)
                {
                    model_name = result_splited[2];
                    result = (int)err_code.NOERR;
                }
            }

            return result;
        }

        /// <summary>
        /// Same parsing as the overload above, with the default 300 ms pause instead of wait_time.
        /// </summary>
        public int getModelName(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, out string model_name)
        {
            int result = (int)err_code.ERR_OTHER;
            model_name = "";

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            string response = this.vmc_command.getSTATgetMessage(VMC_CMM_MODEL, ref sdcpTcp, ref sdcpPacket);
            if (response != null)
            {
                // model名を取得
                string[] result_splited = response.Split(' ');
                if (result_splited.Count() >= 3)
                {
                    model_name = result_splited[2];
                    result = (int)err_code.NOERR;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses BACKLIGHT the same way as MODEL. The third space-separated word becomes
        /// back_light_type, and with fewer than three words or a null reply, ERR_OTHER is returned.
        /// </summary>
        public int getBacklight(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, out string back_light_type)
        {
            int result = (int)err_code.ERR_OTHER;
            back_light_type = "";

            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            string response = this.vmc_command.getSTATgetMessage(VMC_CMM_BACKLIGHT, ref sdcpTcp, ref sdcpPacket);
            if (response != null)
            {
                // バックライト種別を取得
                string[] result_splited = response.Split(' ');
                if (result_splited.Count() >= 3)
                {
                    back_light_type = result_splited[2];
                    result = (int)err_code.NOERR;
                }
            }

            return result;
        }

        /// <summary>
        /// Broadcast version of setMenuOff: no pause and no result.
        /// </summary>
        public void setMenuOffAllMonitor(string broadcast_addr)
        {
            this.vmc_command.sendCommandBroadCast(VMC_CMM_SET, VMC_CMM_MENUOFF, broadcast_addr);
        }

        /// <summary>
        /// Sends MENUOFF over the given connection after the default pause. The reply is not
        /// checked.
        /// </summary>
        public int setMenuOff(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_MENUOFF, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Sends ENTER after the default pause and returns NOERR without looking at the reply.
        /// </summary>
        public int setEnter(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_ENTER, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }

        /// <summary>
        /// Sends STATset with VMC_CMM_COMMAND_NULL as the body after the default pause. Like the
        /// other senders, it returns NOERR without checking retVmc.
        /// </summary>
        public int sendNullCommand(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            Thread.Sleep(MESSAGE_SEND_WAIT_TIME);

            VmcContainer retVmc = this.vmc_command.sendCommand(VMC_CMM_SET, VMC_CMM_COMMAND_NULL, ref sdcpTcp, ref sdcpPacket);

            return (int)err_code.NOERR;
        }
    }
}
