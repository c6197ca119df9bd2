namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Results of the VMS wrappers (ControlVmsCommand). The first three follow the 32/33/34 of
    /// VmcCommand; the VMS_EXE_ERR_* codes are the reply's detail codes as (main &lt;&lt; 8) | sub,
    /// so 0x122 and 0x124 are the values errorInvoke routes to errorMonitorState.
    /// </summary>
    public class ErrorMsg
    {
        public const int MNW_NO_ERROR = 32;
        public const int VMS_COMMAND_ERR = 33;      // the request could not be sent
        public const int VMS_RECEIVE_ERR = 34;      // no reply, or a reply with an unknown error
        public const int VMS_EXE_ERR_INVALID_SETTING = 0x103;           // 0x01/0x03 value out of range
        public const int VMS_EXE_ERR_NOT_ACCEPTED = 0x120;              // 0x01/0x20 not accepted
        public const int VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD = 0x121;   // 0x01/0x21 SD input
        public const int VMS_EXE_ERR_INVALID_INPUT_SOURCE = 0x122;      // 0x01/0x22 PC input
        public const int VMS_EXE_ERR_INVALID_COLOR_TEMP = 0x124;        // 0x01/0x24 manual colour temperature
        public const int VMS_LOCKED_ERR = 0x127;                        // 0x01/0x27 control locked
    }
}
