namespace BvmAutoWhiteBalanceTool.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BvmAutoWhiteBalanceTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対する
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AUTO_WB_PROCESS_CANCEL_ADJUST {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_CANCEL_ADJUST", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_CANCEL_CALIBRATION {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_CANCEL_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_FORM_TITLE {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_LABEL_HIGHLIGHT {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_LABEL_HIGHLIGHT", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_LABEL_LOWLIGHT {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_LABEL_LOWLIGHT", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_LABEL_Y {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_LABEL_Y", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_MESSAGE_CALIBRATION_FINISH {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_MESSAGE_CALIBRATION_FINISH", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_ADJUST_FINISH {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_ADJUST_FINISH", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_ADJUST_START {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_ADJUST_START", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_ERROR {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_ERROR", resourceCulture);
            }
        }
        
        internal static string AUTO_WB_PROCESS_STATUS_FIRST_SETTING {
            get {
                return ResourceManager.GetString("AUTO_WB_PROCESS_STATUS_FIRST_SETTING", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_ADJUST_ERROR {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_ADJUST_ERROR", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_AUTO_OFFSET_VALUE_FORCE_INIT {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_AUTO_OFFSET_VALUE_FORCE_INIT", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_BVM_RANGE_OVER {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_BVM_RANGE_OVER", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_BVM_RANGE_UNDER {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_BVM_RANGE_UNDER", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CA210_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CA210_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CA310_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CA310_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CA410_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CA410_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CALIBRATION_ERROR {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CALIBRATION_ERROR", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CALIBRATION_LUMI_SEN {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CALIBRATION_LUMI_SEN", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CALIBRATION_RET_CODE {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CALIBRATION_RET_CODE", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CALIBRATION_TEMP_SEN {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CALIBRATION_TEMP_SEN", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CHANGE_MONITOR_SETTING {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CHANGE_MONITOR_SETTING", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CONT_BRIT_INVALID {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CONT_BRIT_INVALID", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_CURRENT_LUMINANCE_IS_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_CURRENT_LUMINANCE_IS_OUT_OF_RANGE", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_DECIMAL_POINT {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_DECIMAL_POINT", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_FORM_TITLE {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_INTERNAL_SIG_INVALID {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_INTERNAL_SIG_INVALID", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_INVALID_VALUE_TARGET_HIGH {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_INVALID_VALUE_TARGET_HIGH", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_INVALID_VALUE_TARGET_LOW {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_INVALID_VALUE_TARGET_LOW", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_INVALID_VALUE_TARGET_LUMINANCE {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_INVALID_VALUE_TARGET_LUMINANCE", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_INVALID_VALUE_TARGET_x {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_INVALID_VALUE_TARGET_x", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_INVALID_VALUE_TARGET_y {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_INVALID_VALUE_TARGET_y", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_LMD_PVM_RANGE_OVER {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LMD_PVM_RANGE_OVER", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_LMD_PVM_RANGE_UNDER {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LMD_PVM_RANGE_UNDER", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_LMD_TARGET_LUMINANCE_MAX {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LMD_TARGET_LUMINANCE_MAX", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_LMD_TARGET_LUMINANCE_MIN {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LMD_TARGET_LUMINANCE_MIN", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MAX {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MAX", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MIN {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MIN", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_MONITOR_NOT_READY {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_MONITOR_NOT_READY", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_MULTIPLE_LAUNCH {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_MULTIPLE_LAUNCH", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_NETWORK_DISCONNECT {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_NETWORK_DISCONNECT", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_NOT_FOUND_LAN_MONITOR {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_NOT_FOUND_LAN_MONITOR", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_NOT_FOUND_P2P_MONITOR {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_NOT_FOUND_P2P_MONITOR", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_PROBE_DISCONNECT {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_PROBE_DISCONNECT", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_PROBE_INVALID_VALUE {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_PROBE_INVALID_VALUE", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_PROBE_NOT_CONNECT {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_PROBE_NOT_CONNECT", resourceCulture);
            }
        }
        
        internal static string ERROR_MESSAGE_TIMEOUT {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string LABEL_INFO_USER_PRESET_TEXT_CH_NO {
            get {
                return ResourceManager.GetString("LABEL_INFO_USER_PRESET_TEXT_CH_NO", resourceCulture);
            }
        }
        
        internal static string LABEL_INFO_USER_PRESET_TEXT_USER_PRESET {
            get {
                return ResourceManager.GetString("LABEL_INFO_USER_PRESET_TEXT_USER_PRESET", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_ASK_OFFSET_VALUE_RESET_ALL {
            get {
                return ResourceManager.GetString("MAIN_FORM_ASK_OFFSET_VALUE_RESET_ALL", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_ASK_OFFSET_VALUE_RESET_BVM {
            get {
                return ResourceManager.GetString("MAIN_FORM_ASK_OFFSET_VALUE_RESET_BVM", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_ASK_OFFSET_VALUE_RESET_LMD {
            get {
                return ResourceManager.GetString("MAIN_FORM_ASK_OFFSET_VALUE_RESET_LMD", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_ASK_OFFSET_VALUE_RESET_LMDA {
            get {
                return ResourceManager.GetString("MAIN_FORM_ASK_OFFSET_VALUE_RESET_LMDA", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_ASK_OFFSET_VALUE_RESET_PVM {
            get {
                return ResourceManager.GetString("MAIN_FORM_ASK_OFFSET_VALUE_RESET_PVM", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_ASK_OFFSET_VALUE_RESET_PVMA {
            get {
                return ResourceManager.GetString("MAIN_FORM_ASK_OFFSET_VALUE_RESET_PVMA", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_AUTO_ADJUST_MESSAGE_BVM {
            get {
                return ResourceManager.GetString("MAIN_FORM_AUTO_ADJUST_MESSAGE_BVM", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_AUTO_ADJUST_MESSAGE_BVMX {
            get {
                return ResourceManager.GetString("MAIN_FORM_AUTO_ADJUST_MESSAGE_BVMX", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_AUTO_ADJUST_MESSAGE_LMD_PVM {
            get {
                return ResourceManager.GetString("MAIN_FORM_AUTO_ADJUST_MESSAGE_LMD_PVM", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_AUTO_ADJUST_MESSAGE_LMDA_PVMA {
            get {
                return ResourceManager.GetString("MAIN_FORM_AUTO_ADJUST_MESSAGE_LMDA_PVMA", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_D55 {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_D55", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_D56 {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_D56", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_D61 {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_D61", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_D65 {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_D65", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_D93 {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_D93", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_DCI {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_DCI", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_DCINE {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_DCINE", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_BUTTON_TEXT_MEASURED_DATA {
            get {
                return ResourceManager.GetString("MAIN_FORM_BUTTON_TEXT_MEASURED_DATA", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_CA200_SERIES_REG_NAME {
            get {
                return ResourceManager.GetString("MAIN_FORM_CA200_SERIES_REG_NAME", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_CA200_SERIES_REG_NAME_V430 {
            get {
                return ResourceManager.GetString("MAIN_FORM_CA200_SERIES_REG_NAME_V430", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_COLOR_TEMP_IS_DXX {
            get {
                return ResourceManager.GetString("MAIN_FORM_COLOR_TEMP_IS_DXX", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_CONNECT_MONITOR_LAN {
            get {
                return ResourceManager.GetString("MAIN_FORM_CONNECT_MONITOR_LAN", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_CONNECT_MONITOR_P2P {
            get {
                return ResourceManager.GetString("MAIN_FORM_CONNECT_MONITOR_P2P", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_FORM_TITLE {
            get {
                return ResourceManager.GetString("MAIN_FORM_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_LMD_INPUT_SIGNAL_ANALOG_PC {
            get {
                return ResourceManager.GetString("MAIN_FORM_LMD_INPUT_SIGNAL_ANALOG_PC", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_LMD_INPUT_SIGNAL_ANALOG_VIDEO {
            get {
                return ResourceManager.GetString("MAIN_FORM_LMD_INPUT_SIGNAL_ANALOG_VIDEO", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_LMD_INPUT_SIGNAL_DVI_RGB {
            get {
                return ResourceManager.GetString("MAIN_FORM_LMD_INPUT_SIGNAL_DVI_RGB", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_LMD_INPUT_SIGNAL_SDI_YCBCR {
            get {
                return ResourceManager.GetString("MAIN_FORM_LMD_INPUT_SIGNAL_SDI_YCBCR", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_CA210 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_CA210", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_CA310 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_CA310", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_CA410 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_CA410", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_CR250 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_CR250", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_i1 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_i1", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_i1_PRO_PRO2 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_i1_PRO_PRO2", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_K10_A {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_K10_A", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_PM5639 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_PM5639", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_PR670 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_PR670", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_PR670_PR655 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_PR670_PR655", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_SPECBOS1211 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_SPECBOS1211", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_SPECTRAVAL1501_1511 {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_SPECTRAVAL1501_1511", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_STATUS_CALIBRATED {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_STATUS_CALIBRATED", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_STATUS_NOT_CALIBRATE {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_STATUS_NOT_CALIBRATE", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_PROBE_STATUS_NOT_CONNECT {
            get {
                return ResourceManager.GetString("MAIN_FORM_PROBE_STATUS_NOT_CONNECT", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_START_MEASURING {
            get {
                return ResourceManager.GetString("MAIN_FORM_START_MEASURING", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_STOP_MEASURING {
            get {
                return ResourceManager.GetString("MAIN_FORM_STOP_MEASURING", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_USER_PRESET_PASSWORD_LOCK {
            get {
                return ResourceManager.GetString("MAIN_FORM_USER_PRESET_PASSWORD_LOCK", resourceCulture);
            }
        }
        
        internal static string MAIN_FORM_USERX_COLOR_TEMP_PASSWORD_LOCK {
            get {
                return ResourceManager.GetString("MAIN_FORM_USERX_COLOR_TEMP_PASSWORD_LOCK", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_E {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_E", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_E_170 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_E_170", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_E_250 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_E_250", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_F {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_F", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_F_170 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_F_170", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_F_250 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_F_250", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_HX {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_HX", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_HX1710 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_HX1710", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_HX2410 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_HX2410", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_HX3110 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_HX3110", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_BVM_X {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_BVM_X", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_LMD {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_LMD", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_LMDA {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_LMDA", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM_X {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM_X", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM_X1800 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM_X1800", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM_X2400 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM_X2400", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM_X3200 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM_X3200", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM1741 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM1741", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM2541 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM2541", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM2551MD {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM2551MD", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVM740 {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVM740", resourceCulture);
            }
        }
        
        internal static string MONITOR_MODEL_PVMA {
            get {
                return ResourceManager.GetString("MONITOR_MODEL_PVMA", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_CA210 {
            get {
                return ResourceManager.GetString("PROBE_NAME_CA210", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_CA310 {
            get {
                return ResourceManager.GetString("PROBE_NAME_CA310", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_CA410 {
            get {
                return ResourceManager.GetString("PROBE_NAME_CA410", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_CR250 {
            get {
                return ResourceManager.GetString("PROBE_NAME_CR250", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_I1 {
            get {
                return ResourceManager.GetString("PROBE_NAME_I1", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_K10_A {
            get {
                return ResourceManager.GetString("PROBE_NAME_K10_A", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_PM5639 {
            get {
                return ResourceManager.GetString("PROBE_NAME_PM5639", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_PR670 {
            get {
                return ResourceManager.GetString("PROBE_NAME_PR670", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_SPECBOS1211 {
            get {
                return ResourceManager.GetString("PROBE_NAME_SPECBOS1211", resourceCulture);
            }
        }
        
        internal static string PROBE_NAME_SPECTRAVAL1501_1511 {
            get {
                return ResourceManager.GetString("PROBE_NAME_SPECTRAVAL1501_1511", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_JETI_CORE {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_JETI_CORE", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_JETI_RATIO_EX {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_JETI_RATIO_EX", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_KLEIN {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_KLEIN", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_SDK2 {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_SDK2", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_SDK2Calc {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_SDK2Calc", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_SDK2Comm {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_SDK2Comm", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_SDK2Net {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_SDK2Net", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_DLL_SDK2Socket {
            get {
                return ResourceManager.GetString("VERSION_INFOR_DLL_SDK2Socket", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_FORM_TITLE {
            get {
                return ResourceManager.GetString("VERSION_INFOR_FORM_TITLE", resourceCulture);
            }
        }
        
        internal static string VERSION_INFOR_VERSION_INFO {
            get {
                return ResourceManager.GetString("VERSION_INFOR_VERSION_INFO", resourceCulture);
            }
        }
    }
}
