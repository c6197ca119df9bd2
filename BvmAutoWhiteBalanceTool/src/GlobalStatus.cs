/*
 * Plain data holder passed to the windows as one shared object. It has no methods, and every
 * setting is a public field that callers read and write directly. Nested classes group the target,
 * the connected monitor's identity, the current white balance values, the tolerances and the
 * resolutions. The rest are parallel fields per monitor family (bvm, pvm, lmd, pvma, lmda, bvmx,
 * pvmx, bvmhx, pvmxxx00, bvmhxxx10), and code picks the set that matches connected_monitor. Thread
 * safety is left to callers, which lock sync_object_network and sync_object_probe around monitor
 * and probe access.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// State shared by the main window, the adjustment window and the debug-data window: the
    /// connected monitor, the probe, the targets, the per-family tuning values and the matrices.
    /// Members passed by ref or out are fields. The values set here are the ones in force when
    /// default_setting_v2.csv is absent; they are the values of the shipped file.
    /// </summary>
    public class GlobalStatus
    {
        /// <summary>
        /// Result of a command that succeeded.
        /// </summary>
        public const int OK_STATUS = 32;

        #region 目標値・モニタ情報
        /// <summary>
        /// Target chosen in the main window. The main window shows target_x with three digits after
        /// the separator, so 313 appears as 0.313.
        /// </summary>
        public class TargetValueSetting
        {
            // x, y in thousandths (0.313 is 313)
            public int target_x = 313;
            public int target_y = 329;
            // the same target in ten-thousandths
            public int target_x10 { get { return target_x * 10; } }
            /// <summary>
            /// Derived on each read, never stored. Like target_x10, it turns 329 into 3290, the
            /// ten-thousandths unit of AccuracyAdjustment.
            /// </summary>
            public int target_y10 { get { return target_y * 10; } }
            /// <summary>
            /// The main window shows these with ToString in the current culture's number format.
            /// </summary>
            public float target_Lumi_Highlight = 100.0F;
            public float target_Lumi_Lowlight = 2.7F;
            /// <summary>
            /// Read once, when the object is made, from the culture current at that moment, e.g.
            /// "," under a culture that writes 0,313. The main window builds and checks target text
            /// with it and measures its Length, so a separator longer than one character is also
            /// handled.
            /// </summary>
            public string arithmeticPoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // the designer shows these boxes checked
            public bool is_contrast_bright_hold = true;
            public bool is_y_adjustment_pvma = true;
            public bool is_y_adjustment_bvmx = true;
            public bool is_y_adjustment_pvmx = true;
            public bool is_y_adjustment_bvmhx = true;
            public bool is_y_adjustment_pvmxxx00 = true;
            public bool is_y_adjustment_bvmhxxx10 = true;
            public bool is_y_adjustment_lmda = false;
            public bool is_adjust_contrast_pvm_lmd = false;
        }

        public class SelectMonitorSetting
        {
            public string model_name = "";
            public string software_version = "";
            public string serial_number = "";
            public string ipAddress = "";
            public string unitId = "";
            public bool is_picture_preset_d_cine;
            public bool is_signal_format_xyz;
            public byte userPresetSetting;
            public byte colorTempertature;
        }

        public class CurrentSettingValue
        {
            public int UserWbGainR, UserWbGainG, UserWbGainB;
            public int UserWbBiasR, UserWbBiasG, UserWbBiasB;
            public float PanelCorrectGainR, PanelCorrectGainG, PanelCorrectGainB;
            public short PanelCorrectBiasR, PanelCorrectBiasG, PanelCorrectBiasB;
        }

        /// <summary>
        /// Allowed distance from the target: x, y in ten-thousandths, luminance in cd/m2.
        /// </summary>
        public class AccuracyAdjustment
        {
            /// <summary>
            /// 14 ten-thousandths is 0.0014 in x or y; around a target_x10 of 3130 that spans 3116
            /// to 3144.
            /// </summary>
            public int bias_x = 14, bias_y = 14, gain_x = 14, gain_y = 14;
            public float highlight = 1.0F, lowlight = 0;
        }

        /// <summary>
        /// The monitor's user white balance scale and limits (set per firmware on connect).
        /// </summary>
        public class Resolutions
        {
            public int resolution_scale = 1000;
            public int user_wb_gain_value_min = 50, user_wb_gain_value_max = 3500;
            public int user_wb_bias_value_min = -1500, user_wb_bias_value_max = 1500;
            public int calc_matrix_value_bias_from_setting_csv = -55;
        }

        /// <summary>
        /// Each nested instance is created with the object and nothing here replaces it, so a
        /// window may keep a reference to it.
        /// </summary>
        public TargetValueSetting target_value_setting = new TargetValueSetting();
        public SelectMonitorSetting select_monitor_setting = new SelectMonitorSetting();
        public CurrentSettingValue currentSettingValue = new CurrentSettingValue();
        #endregion

        #region モニタ接続
        /// <summary>
        /// Stays McLineupType.None until a monitor is connected. The main window switches on this
        /// value to pick messages and parameter sets.
        /// </summary>
        public int connected_monitor = McLineupType.None;
        /// <summary>
        /// The main window opens sdapUdp on selectNetworkAdapterIpAddr and drains it from a timer.
        /// </summary>
        public SdcpTcp sdcpTcp = new SdcpTcp();
        public SdapUdp sdapUdp = new SdapUdp();
        /// <summary>
        /// Monitors heard on the LAN. The main window guards this list with its own
        /// sync_object_sdap_list, not the lock objects here, because a timer thread and a cleanup
        /// thread change it.
        /// </summary>
        public List<MonitorList> sdapList = new List<MonitorList>();
        /// <summary>
        /// Lock taken around monitor commands, e.g. the channel check before an adjustment starts.
        /// </summary>
        public object sync_object_network = new object();
        public bool is_sync_object_network_locked;
        public int vmc_message_send_wait_time = 100;
        /// <summary>
        /// Text form of the chosen adapter's IPv4 address. FormSelectNetworkAdapter writes it on OK
        /// and uses it to preselect that entry the next time it opens.
        /// </summary>
        public string selectNetworkAdapterIpAddr = "";
        /// <summary>
        /// True once SDAP listening has been started. The next network setup first resets the old
        /// setup when this is set.
        /// </summary>
        public bool doneNetwrokAdapterSetting;
        public bool is_monitor_p2p_select;
        // 0 YUV, 1 RGB, 2 analog video, 3 analog PC
        public int input_signal;
        #endregion

        #region プローブ
        /// <summary>
        /// Starts as a DummyProbe so probe is never null before a real probe is chosen. The main
        /// window calls it under sync_object_probe.
        /// </summary>
        public SysaRia.IProbe probe = new SysaRia.DummyProbe(1);
        /// <summary>
        /// Written by FormSelectSerialPort on OK, as the port name the system reports.
        /// </summary>
        public string probe_serial_port = "";
        public string select_probe = "";
        /// <summary>
        /// Result of the last calibrate call from the main window, failure included.
        /// </summary>
        public bool probeCalibrated;
        public object sync_object_probe = new object();
        public bool is_sync_object_probe_locked;
        #endregion

        #region 調整パラメータ
        /// <summary>
        /// Each family has its own instance, so changing one family's tolerances leaves the others
        /// at these defaults.
        /// </summary>
        public AccuracyAdjustment bvm_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment pvm_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment lmd_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment pvma_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment lmda_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment bvmx_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment pvmx_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment bvmhx_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment pvmxxx00_accuracy_adjustment = new AccuracyAdjustment();
        public AccuracyAdjustment bvmhxxx10_accuracy_adjustment = new AccuracyAdjustment();

        /// <summary>
        /// Only the families from PVM_A on have resolutions. Every instance starts from the same
        /// defaults and is then changed per family.
        /// </summary>
        public Resolutions pvma_resolutions = new Resolutions();
        public Resolutions bvmx_resolutions = new Resolutions();
        public Resolutions pvmx_resolutions = new Resolutions();
        public Resolutions bvmhx_resolutions = new Resolutions();
        public Resolutions pvmxxx00_resolutions = new Resolutions();
        public Resolutions bvmhxxx10_resolutions = new Resolutions();

        // 調整ループ回数
        public int bvm_adjust_roop_num_gain = 0, bvm_adjust_roop_num_bias = 0, bvm_error_roop_num = 10;
        public int pvm_adjust_roop_num_gain = 0, pvm_adjust_roop_num_bias = 0, pvm_error_roop_num = 10;
        public int lmd_adjust_roop_num_gain = 0, lmd_adjust_roop_num_bias = 0, lmd_error_roop_num = 10;
        public int pvma_adjust_roop_num_gain = 0, pvma_adjust_roop_num_bias = 0, pvma_error_roop_num = 10;
        public int lmda_adjust_roop_num_gain = 0, lmda_adjust_roop_num_bias = 0, lmda_error_roop_num = 10;
        public int bvmx_adjust_loop_num_gain = 0, bvmx_adjust_loop_num_bias = 0, bvmx_error_loop_num = 10;
        public int pvmx_adjust_loop_num_gain = 0, pvmx_adjust_loop_num_bias = 0, pvmx_error_loop_num = 10;
        public int bvmhx_adjust_loop_num_gain = 0, bvmhx_adjust_loop_num_bias = 0, bvmhx_error_loop_num = 10;
        public int pvmxxx00_adjust_loop_num_gain = 0, pvmxxx00_adjust_loop_num_bias = 0, pvmxxx00_error_loop_num = 10;
        public int bvmhxxx10_adjust_loop_num_gain = 0, bvmhxxx10_adjust_loop_num_bias = 0, bvmhxxx10_error_loop_num = 10;

        // ガンマ
        public float bvm_gamma = 2.2F, pvm_gamma = 2.2F, lmd_gamma = 2.2F, pvma_gamma = 2.2F, lmda_gamma = 2.2F;
        public float bvmx_gamma = 2.2F, pvmx_gamma = 2.2F, bvmhx_gamma = 2.2F, pvmxxx00_gamma = 2.2F, bvmhxxx10_gamma = 2.2F;

        // マトリクス作成時のゲイン（初期値と変化率）とバイアス変化量
        public float bvm_init_matrix_value_gain = 1.0F, bvm_calc_matrix_value_gain = 0.9F;
        public float pvma_init_matrix_value_gain = 1.0F, pvma_calc_matrix_value_gain = 0.9F;
        public float lmda_init_matrix_value_gain = 1.0F, lmda_calc_matrix_value_gain = 0.9F;
        public float bvmx_init_matrix_value_gain = 1.0F, bvmx_calc_matrix_value_gain = 0.9F;
        public float pvmx_init_matrix_value_gain = 1.0F, pvmx_calc_matrix_value_gain = 0.9F;
        public float bvmhx_init_matrix_value_gain = 1.0F, bvmhx_calc_matrix_value_gain = 0.9F;
        public float pvmxxx00_init_matrix_value_gain = 1.0F, pvmxxx00_calc_matrix_value_gain = 0.9F;
        public float bvmhxxx10_init_matrix_value_gain = 1.0F, bvmhxxx10_calc_matrix_value_gain = 0.9F;
        // PVM/LMD: gain register values (512 = factory)
        public int pvm_init_matrix_val_gain = 512, pvm_calc_matrix_val_gain = 460;
        /// <summary>
        /// PVM and LMD keep their matrix gains as integer register values, unlike the float gains
        /// of the other families.
        /// </summary>
        public int lmd_init_matrix_val_gain = 512, lmd_calc_matrix_val_gain = 460;
        /// <summary>
        /// The bias step is -55 for every family, the same number as
        /// Resolutions.calc_matrix_value_bias_from_setting_csv.
        /// </summary>
        public int bvm_calc_matrix_value_bias = -55, pvm_calc_matrix_value_bias = -55, lmd_calc_matrix_value_bias = -55;
        public int pvma_calc_matrix_value_bias = -55, lmda_calc_matrix_value_bias = -55, bvmx_calc_matrix_value_bias = -55;
        public int pvmx_calc_matrix_value_bias = -55, bvmhx_calc_matrix_value_bias = -55, pvmxxx00_calc_matrix_value_bias = -55;
        public int bvmhxxx10_calc_matrix_value_bias = -55;

        // 終了判定閾値とコントラスト係数
        public double bvm_finish_threshold_gain = 0.002, bvm_finish_threshold_bias = 0.002, bvm_contrast_factor_high = 0.001, bvm_contrast_factor_low = 0.001;
        public double pvm_finish_threshold_gain = 0.002, pvm_finish_threshold_bias = 0.002, pvm_contrast_factor_high = 0.001, pvm_contrast_factor_low = 0.001;
        public double lmd_finish_threshold_gain = 0.002, lmd_finish_threshold_bias = 0.002, lmd_contrast_factor_high = 0.001, lmd_contrast_factor_low = 0.001;
        public double pvma_finish_threshold_gain = 0.002, pvma_finish_threshold_bias = 0.002, pvma_contrast_factor_high = 0.001, pvma_contrast_factor_low = 0.001;
        public double lmda_finish_threshold_gain = 0.002, lmda_finish_threshold_bias = 0.002, lmda_contrast_factor_high = 0.001, lmda_contrast_factor_low = 0.001;
        public double bvmx_finish_threshold_gain = 0.002, bvmx_finish_threshold_bias = 0.002, bvmx_contrast_factor_high = 0.001, bvmx_contrast_factor_low = 0.001;
        public double pvmx_finish_threshold_gain = 0.002, pvmx_finish_threshold_bias = 0.002, pvmx_contrast_factor_high = 0.001, pvmx_contrast_factor_low = 0.001;
        public double bvmhx_finish_threshold_gain = 0.002, bvmhx_finish_threshold_bias = 0.002, bvmhx_contrast_factor_high = 0.001, bvmhx_contrast_factor_low = 0.001;
        public double pvmxxx00_finish_threshold_gain = 0.002, pvmxxx00_finish_threshold_bias = 0.002, pvmxxx00_contrast_factor_high = 0.001, pvmxxx00_contrast_factor_low = 0.001;
        public double bvmhxxx10_finish_threshold_gain = 0.002, bvmhxxx10_finish_threshold_bias = 0.002, bvmhxxx10_contrast_factor_high = 0.001, bvmhxxx10_contrast_factor_low = 0.001;
        /// <summary>
        /// Only PVM, LMD and LMDa have the tight and loose thresholds and a gain/bias error
        /// counter.
        /// </summary>
        public int pvm_threshold_tight = 1, pvm_threshold_loose = 3, pvm_gain_bias_error_counter = 3;
        public int lmd_threshold_tight = 1, lmd_threshold_loose = 3, lmd_gain_bias_error_counter = 3;
        public int lmda_threshold_tight = 1, lmda_threshold_loose = 3, lmda_gain_bias_error_counter = 3;

        // 待ち時間(ms)
        public int pvm_lmd_signal_change_wait_msec = 3000;
        /// <summary>
        /// PVM and LMD share one measure wait; every other family has its own, all starting at 500
        /// ms.
        /// </summary>
        public int pvm_lmd_measure_wait_msec = 500;
        public int bvm_measure_wait_msec = 500, pvma_measure_wait_msec = 500, lmda_measure_wait_msec = 500;
        public int bvmx_measure_wait_msec = 500, pvmx_measure_wait_msec = 500, bvmhx_measure_wait_msec = 500;
        public int pvmxxx00_measure_wait_msec = 500, bvmhxxx10_measure_wait_msec = 500;
        #endregion

        #region マトリクス
        public MakeMatrix make_matrix = new MakeMatrix();
        /// <summary>
        /// All matrices are 3x3 and start as zeros. PVM and LMD share one gain and bias pair.
        /// </summary>
        public float[,] bvm_matrix_gain = new float[3, 3], bvm_matrix_bias = new float[3, 3];
        public float[,] pvm_lmd_matrix_gain = new float[3, 3], pvm_lmd_matrix_bias = new float[3, 3];
        public float[,] pvma_matrix_gain = new float[3, 3], pvma_matrix_bias = new float[3, 3];
        public float[,] lmda_matrix_gain = new float[3, 3], lmda_matrix_bias = new float[3, 3];
        public float[,] bvmx_matrix_gain = new float[3, 3], bvmx_matrix_bias = new float[3, 3];
        public float[,] pvmx_matrix_gain = new float[3, 3], pvmx_matrix_bias = new float[3, 3];
        public float[,] bvmhx_matrix_gain = new float[3, 3], bvmhx_matrix_bias = new float[3, 3];
        public float[,] pvmxxx00_matrix_gain = new float[3, 3], pvmxxx00_matrix_bias = new float[3, 3];
        public float[,] bvmhxxx10_matrix_gain = new float[3, 3], bvmhxxx10_matrix_bias = new float[3, 3];
        public bool is_gain_matirx_make;
        public bool is_bias_matirx_make;
        // 調整ログ
        public bool is_debug_file_write;
        /// <summary>
        /// Both writers stay null until assigned.
        /// </summary>
        public StreamWriter matrix_writer;
        public StreamWriter matrix_data_writer;
        #endregion
    }
}
