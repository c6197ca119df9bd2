/*
 * Aliases used by the adjustment window: monitor family codes taken from McLineupType,
 * processing-state names mapped onto the STATE_* constants, and result and range flags tied to
 * GlobalStatus and the R/G/B NG bits. Every value is copied from another constant. Changing a
 * source constant therefore changes these names with it, and no new numbers are defined here.
 */
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        #region 接続モニタのコード(McLineupType の別名)
        private const int NO_CONNECT = McLineupType.None;
        private const int CONNECTED_BVM = McLineupType.BVM;
        private const int CONNECTED_LMD = McLineupType.LMD_V2;
        private const int CONNECTED_PVM = McLineupType.PVM_V2;
        private const int CONNECTED_PVMA = McLineupType.PVM_A;
        private const int CONNECTED_LMDA = McLineupType.LMDa;
        private const int CONNECTED_BVMX = McLineupType.BVMx;
        private const int CONNECTED_PVMX = McLineupType.PVMx;
        private const int CONNECTED_BVMHX = McLineupType.BVM_HX;
        private const int CONNECTED_PVMXXX00 = McLineupType.PVM_HX_xxx00;
        private const int CONNECTED_BVMHXXX10 = McLineupType.BVM_HX_xxx10;

        private enum MONITOR_SELECT_STATUS
        {
            /// <summary>
            /// INITIALIZE shares McLineupType.None, so a status cast from connected_monitor before
            /// any connection reads as INITIALIZE.
            /// </summary>
            INITIALIZE = McLineupType.None,
            BVM_CONNECT = McLineupType.BVM,
            PVMA_CONNECT = McLineupType.PVM_A,
            LMD_CONNECT = McLineupType.LMDa,
            BVMX_CONNECT = McLineupType.BVMx,
            PVMX_CONNECT = McLineupType.PVMx,
            BVMHX_CONNECT = McLineupType.BVM_HX,
            PVMXXX00_CONNECT = McLineupType.PVM_HX_xxx00,
            BVMHXXX10_CONNECT = McLineupType.BVM_HX_xxx10,
        }

        /// <summary>
        /// Names only the families from PVM_A on. Casting BVM, LMD_V2, PVM_V2 or None to this enum
        /// gives an unnamed value.
        /// </summary>
        private enum CONNECTED_MONITOR
        {
            PVMA = McLineupType.PVM_A,
            LMDA = McLineupType.LMDa,
            BVMX = McLineupType.BVMx,
            PVMX = McLineupType.PVMx,
            BVMHX = McLineupType.BVM_HX,
            PVMXXX00 = McLineupType.PVM_HX_xxx00,
            BVMHXXX10 = McLineupType.BVM_HX_xxx10,
        }
        #endregion

        #region 処理状態(STATE_* の別名)
        private const int ADJUST_PROCESSING_STATE = STATE_AUTO_WB_SETTING;
        private const int START_PANEL_CORRECT_PROCESSING_STATE = STATE_PANEL_CORRECT_SETTING;
        private const int START_USER_WB_PROCESSING_STATE = STATE_USER_WB_SETTING;
        private const int FACTORY_CALIBRATION_PROCESSING_STATE = STATE_LUMINANCE_SENSOR_SETTING;
        private const int WB_ADJUST_SEQUENCE_COMPLETE = STATE_AUTO_WB_ENDING;
        private const int CANCEL_WB_ADJUST_PROCESSING_STATE = STATE_CALNCEL_AUTO_WB_PROCESSING;
        private const int CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE = STATE_CALNCEL_CALIBRATION_PROCESSING;
        #endregion

        #region 処理結果
        private static class SETTING_VALUE
        {
            public const int SETTING_RETURN_OK = GlobalStatus.OK_STATUS;
        }

        private enum ExecuteResult
        {
            OK = GlobalStatus.OK_STATUS,
            /// <summary>
            /// NG takes the next integer after OK_STATUS: 33, since OK_STATUS is 32.
            /// </summary>
            NG,
        }

        // 設定値の範囲外フラグ(R_VALUE_NG などと同じビット)
        private enum ALL_SETTING_VALUE_SPEC_NG
        {
            R_VALUE_MAX_OR_MIN = R_VALUE_NG,
            G_VALUE_MAX_OR_MIN = G_VALUE_NG,
            B_VALUE_MAX_OR_MIN = B_VALUE_NG,
            /// <summary>
            /// The OR of the three bits, so a flags value equal to this member means all three
            /// channels are out of range. Testing one channel needs the single-channel member and a
            /// bitwise AND.
            /// </summary>
            R_G_B_MAX_OR_MIN = R_VALUE_NG | G_VALUE_NG | B_VALUE_NG,
        }
        #endregion
    }
}
