namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// The connected-monitor codes held in GlobalStatus.connected_monitor, as the
    /// set_*_target_setting methods assign them. The other names the code uses for these codes
    /// (MonitorData, TYPE_BVM, MONITOR_SELECT_STATUS, CONNECTED_MONITOR, CONNECTED_*,
    /// ControlVmsCommand.*_MODEL_CODE) point here.
    /// </summary>
    public static class McLineupType
    {
        public const int None = 0;          // 未接続
        public const int BVM = 1;
        public const int LMD_V2 = 2;
        public const int PVM_V2 = 3;
        public const int PVM_A = 4;
        public const int LMDa = 5;
        public const int BVMx = 6;
        public const int PVMx = 7;
        public const int BVM_HX = 8;
        public const int PVM_HX_xxx00 = 9;
        public const int BVM_HX_xxx10 = 10;
    }
}
