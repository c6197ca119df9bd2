/*
 * Runs the progress form for automatic white-balance adjustment of a connected monitor. The
 * constructor reads the monitor kind from the shared GlobalStatus, lays out the display rows for
 * that kind, shows the target chromaticity and luminance, and starts one background thread to do
 * the adjustment. Each monitor kind has its own start method and worker method, except PVM and
 * LMD, which share one setup path and one worker. Every layout helper calls
 * user_interface_setting_reset first and then re-shows only the luminance row that kind uses. The
 * constant tables hold per-model value ranges, wait times and error codes, and fields such as
 * processing_state, the command objects and the ManualResetEvent are set up before the worker
 * thread starts.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using SysaRia;
using System.Globalization;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        //--------
        //constant
        //--------
        //processing_state
        private const int STATE_AUTO_WB_SETTING = 1;               // Auto White Balance setting

        /// <summary>
        /// The processing states are distinct values from 1 to 8. Every start method except the
        /// shared PVM/LMD path sets processing_state to STATE_AUTO_WB_SETTING before its worker
        /// starts.
        /// </summary>
        private const int STATE_PANEL_CORRECT_SETTING = 2;         // Panel correct setting
        private const int STATE_USER_WB_SETTING = 3;               // User Auto WB setting
        private const int STATE_LUMINANCE_SENSOR_SETTING = 4;      // Luminance sensor setting
        private const int STATE_AUTO_WB_ENDING = 5;                // Auto White Balance ending
        private const int STATE_CALNCEL_AUTO_WB_PROCESSING = 6;    // Auto White Balance cancel
        private const int STATE_CALNCEL_CALIBRATION_PROCESSING = 7; // Calibration cancel
        private const int STATE_LUMINANCE_SENSOR_ENDING = 8;       // Luminance sensor ending
        /// <summary>
        /// Current step of the run. The PVM and LMD start path never assigns it in this code, so on
        /// that path it keeps the int default of 0, which matches none of the STATE_ constants.
        /// </summary>
        private int processing_state;

        /// <summary>
        /// Initialised to null and not assigned anywhere in the code shown here.
        /// </summary>
        private string write_prosece_state;
        /// <summary>
        /// Reset to 0 in the constructor before any worker thread is started.
        /// </summary>
        private int count_adjust_number;

        /// <summary>
        /// The status object passed to the constructor. The constructor and every start method read
        /// connected_monitor and target_value_setting from it.
        /// </summary>
        private GlobalStatus global_status;
        /// <summary>
        /// Created only in the start methods for BVM, PVMA, LMDA, BVMX, PVMX, BVMHX, PVMXXX00 and
        /// BVMHXXX10. The shared PVM/LMD path leaves it null.
        /// </summary>
        private CalculateMonitorSettingValue calc_setting_value;
        /// <summary>
        /// Both command helpers are created in the constructor for every monitor kind, before the
        /// worker starts.
        /// </summary>
        private ControlVmsCommand control_vms_command;
        private ControlVmcCommand control_vmc_command;

        // SdcpPacketインスタンスを調整時のみ生成する
        private SdcpPacket sdcpPacket;

        /// <summary>
        /// Holds the single worker thread that the chosen start method creates and starts. Each
        /// form instance starts exactly one such thread from its constructor.
        /// </summary>
        private Thread thread_auto_white_balance_processing;
        /// <summary>
        /// Every start method creates this event in the signaled state (true). Any WaitOne on it
        /// returns at once until Reset is called.
        /// </summary>
        private ManualResetEvent manual_reset_auto_wb;

        /// <summary>
        /// Built from global_status in the constructor, before the monitor-specific start method
        /// runs.
        /// </summary>
        private LmdPvmStatus lmd_pvm_status;
        /// <summary>
        /// Starts at DONE when the form is constructed.
        /// </summary>
        private LMD_PVM_AUTO_White_BALANCE_STATE white_balance_state;
        /// <summary>
        /// Decimal separator of the current culture, read once at construction. It is "." under
        /// en-US and "," under de-DE, so the target x/y boxes follow the user's number format.
        /// </summary>
        private string arithmeticPoint;

        //GUI表示領域
        private string current_value_x;
        private string current_value_y;
        private string current_value_high;
        private string current_value_low;
        //--------

        //--------
        //グローバル変数
        //--------
        //flag
        private const int color_data_max = 550;             // カラー情報　最大値(面内"R550" or "G550" or "B550"が見つからずとも、強制的に抜けるようにする為)
        /// <summary>
        /// Lower bound used together with color_data_max when scanning color data values.
        /// </summary>
        private const int color_data_min = 50;              // カラー情報　最小値(暗範囲の偏りを探すため)

        //threshold
        private const float lumi_high_max = (float)400.0;  // 輝度MAX値(暝画面明るさ設定の上限値)
        /// <summary>
        /// The high-luminance bounds and the low-luminance bounds are separate pairs, 10 to 400 and
        /// 0.1 to 15. The two ranges overlap between 10 and 15.
        /// </summary>
        private const float lumi_high_min = 10;             // 輝度MIN値(暝画面明るさ設定の下限値)
        private const float lumi_low_max = 15;              // 輝度暗MAX値(暝画面明るさ設定の上限値)
        private const float lumi_low_min = (float)0.1;        // 輝度暗MIN値(暝画面明るさ設定の下限値)
        //--------

        private bool is_get_bias_lumi_done = false;

        /// <summary>
        /// Created at field initialisation, so it is never null even before any bias measurement.
        /// is_get_bias_lumi_done starts false alongside it.
        /// </summary>
        private SysaRia.CIExyY lmda_bias_base_value = new CIExyY();

        //通信エラー値定数(ホストのメッセージ受信エラー)
        public const int MESS_RECV_ERROR_LMD = -2000;             //LMD通信エラー

        /// <summary>
        /// Public constant, so other classes can compare a received error code against -2000
        /// without holding a form instance.
        /// </summary>
        private const int SET_START_COLOR = 500;                 //処理開始時の設定値

        /////////////////
        //自動カラーゲイン/ゲイン値設定最大値
        private const int SET_GAIN_COLORW_LMD = 765;               //LMD最大値
        /// <summary>
        /// Gain limits and bias limits come in separate LMD and PVM pairs. Code that clamps a value
        /// must pick the pair that matches the connected monitor.
        /// </summary>
        private const int SET_BIAS_COLORW_LMD = 239;               //LMD最小値

        private const int SET_GAIN_COLORW_PVM = 876;               //PVM最大値
        private const int SET_BIAS_COLORW_PVM = 250;               //PVM最小値
        /////////////////

        /////////////////
        //自動カラーバイアス/バイアス値設定最大値
        private const int SET_CONTRAST_COLORW_DIGITAL_YUV = 940;   //コントラスト(YUV)最大値
        /// <summary>
        /// The contrast maximum depends on the input signal type: 940 for YUV, 1020 for RGB, 777
        /// for analog video and 803 for analog PC.
        /// </summary>
        private const int SET_CONTRAST_COLORW_DIGITAL_RGB = 1020;  //コントラスト(RGB)最大値
        private const int SET_CONTRAST_COLORW_ANALOG_VIDEO = 777; //コントラスト(ANALOG_VIDEO)最大値
        private const int SET_CONTRAST_COLORW_ANALOG_PC = 803;     //コントラスト(ANALOG_PC)最大値
        private const int SET_BRIGHTNESS_COLOR = 239;          //明るさ最大値
        /////////////////

        //待ち時間
        private const int SIGNAL_CHANGE_WAIT_TIME = 3000;   //信号切替わり待ち時間
        /// <summary>
        /// The two wait constants are kept apart so that the signal-switch wait (3000) and the
        /// level-change wait (2000) can be tuned independently.
        /// </summary>
        private const int SIGNAL_LEVEL_CHANGE_WAIT_TIME = 2000;   //信号レベル切替わり待ち時間

        /// <summary>
        /// GAIN_FACTORY_VALUE and BIAS_FACTORY_VALUE are the gain/bias pair, 512 and 0. The
        /// contrast and brightness factory values follow as a separate group.
        /// </summary>
        private const int GAIN_FACTORY_VALUE = 512;               // ファクトリゲイン値
        private const int BIAS_FACTORY_VALUE = 0;                 // ファクトリバイアス値

        //コントラスト+明るさ初期値
        private const int CONTRAST_FACTORY_VALUE_LMD = 80;         // LMDコントラスト値
        /// <summary>
        /// LMD and PVM have their own contrast factory constants even though both are 80, so
        /// changing one does not change the other.
        /// </summary>
        private const int CONTRAST_FACTORY_VALUE_PVM = 80;         // PVMコントラスト値
        private const int BRIGHT_FACTORY_VALUE = 50;               // 明るさ値
        /// <summary>
        /// Timeout used when acquiring a lock, as the existing comment states.
        /// </summary>
        private const int EX_LOCK_TIMEOUT = 1000;           //lockタイムアウト時間



        /// <summary>
        /// GAIN_VALUE (0) and BIAS_VALUE (16) are column offsets.
        /// </summary>
        private const int GAIN_VALUE = 0;                    //ゲイン値列数
        private const int BIAS_VALUE = 16;                  //バイアス値列数
        /// <summary>
        /// R, G and B use distinct bits (1, 2, 4), so they can be OR-ed into one value. For
        /// example, R and B both out of range gives 1 | 4 = 5, and testing with &amp; 2 shows G is
        /// fine.
        /// </summary>
        private const int R_VALUE_NG = 1;                    //フラグR値
        private const int G_VALUE_NG = 2;                    //フラグG値
        private const int B_VALUE_NG = 4;                     //フラグB値

        //面内調整でのロジック適合範囲( ゲイン値:0.000～2.000 バイアス値:-2048～2048 )
        private const float PANEL_CORRECT_GAIN_VALUE_MIN = 0;     //面内調整ロジック適合範囲最小値
        /// <summary>
        /// The gain range is a float and the bias range is an int, so gain checks compare floats
        /// and bias checks compare integers.
        /// </summary>
        private const float PANEL_CORRECT_GAIN_VALUE_MAX = (float)2.000;     //面内調整ロジック適合範囲最大値
        private const int PANEL_CORRECT_BIAS_VALUE_MIN = -2048;   //面内調整ロジック適合範囲最小値
        private const int PANEL_CORRECT_BIAS_VALUE_MAX = 2048;    //面内調整ロジック適合範囲最大値

        // USER_WB調整でのロジック適合範囲
        private const int USER_WB_GAIN_VALUE_MIN       =	   49; // USER_WB調整ロジック適合範囲最小値（870モニタ）
        /// <summary>
        /// The XYZ-correction gain range (-951 to 2418) is separate from the plain gain range (49
        /// to 3418). Both share the bias range -1526 to 4578.
        /// </summary>
        private const int USER_WB_GAIN_VALUE_MAX       =	 3418; // USER_WB調整ロジック適合範囲最大値（870モニタ）
        private const int USER_WB_XYZ_GAIN_VALUE_MIN   =	 -951; // USER_WB調整ロジック適合範囲最小値（XYZ補正）
        private const int USER_WB_XYZ_GAIN_VALUE_MAX   =	 2418; // USER_WB調整ロジック適合範囲最大値（XYZ補正）
        private const int USER_WB_BIAS_VALUE_MIN       =	-1526; // USER_WB調整ロジック適合範囲最小値（870モニタ）
        private const int USER_WB_BIAS_VALUE_MAX       =	 4578; // USER_WB調整ロジック適合範囲最大値（870モニタ）

        /// <summary>
        /// The PVMA limits are public, so other classes can use them too. The gain window here (6
        /// to 437) is much narrower than the 870 monitor's.
        /// </summary>
        public  const int USER_WB_GAIN_VALUE_MIN_PVMA  =	    6; // USER_WB調整ゲイン適合範囲最小値（PVMA）
        public  const int USER_WB_GAIN_VALUE_MAX_PVMA  =	  437; // USER_WB調整ゲイン適合範囲最大値（PVMA）
        public  const int USER_WB_BIAS_VALUE_MIN_PVMA  =	-2048; // USER_WB調整バイアス適合範囲最小値（PVMA）
        public  const int USER_WB_BIAS_VALUE_MAX_PVMA  =	 2048; // USER_WB調整バイアス適合範囲最大値（PVMA）

        /// <summary>
        /// The LMDA bias range runs from -1024 to 0, so an LMDA bias can only lower the value.
        /// </summary>
        private const int USER_WB_GAIN_VALUE_MIN_LMDA  =	  128; // USER_WB調整LMDA最小値
        private const int USER_WB_GAIN_VALUE_MAX_LMDA  =	  512; // USER_WB調整LMDA最大値
        private const int USER_WB_BIAS_VALUE_MIN_LMDA  =	-1024; // USER_WB調整LMDA最小値
        private const int USER_WB_BIAS_VALUE_MAX_LMDA  =	    0; // USER_WB調整LMDA最大値

        /// <summary>
        /// BVMX, PVMX, BVMHX, PVMXXX00 and BVMHXXX10 currently hold identical numbers (gain 50 to
        /// 3500, bias -1500 to 1500). Each model still has its own named set, so editing one set
        /// leaves the others untouched.
        /// </summary>
        public  const int USER_WB_GAIN_VALUE_MIN_BVMX  =	   50; // USER_WB調整ゲイン適合範囲最小値（BVMX）
        public  const int USER_WB_GAIN_VALUE_MAX_BVMX  =	 3500; // USER_WB調整ゲイン適合範囲最大値（BVMX）
        public  const int USER_WB_BIAS_VALUE_MIN_BVMX  =	-1500; // USER_WB調整バイアス適合範囲最小値（BVMX）
        public  const int USER_WB_BIAS_VALUE_MAX_BVMX  =	 1500; // USER_WB調整バイアス適合範囲最大値（BVMX）

        public  const int USER_WB_GAIN_VALUE_MIN_PVMX  =	   50; // USER_WB調整ゲイン適合範囲最小値（PVMX）
        public  const int USER_WB_GAIN_VALUE_MAX_PVMX  =	 3500; // USER_WB調整ゲイン適合範囲最大値（PVMX）
        public  const int USER_WB_BIAS_VALUE_MIN_PVMX  =	-1500; // USER_WB調整バイアス適合範囲最小値（PVMX）
        public  const int USER_WB_BIAS_VALUE_MAX_PVMX  =	 1500; // USER_WB調整バイアス適合範囲最大値（PVMX）

        /// <summary>
        /// Same numbers as the BVMX set above, kept as a separate public set for BVMHX.
        /// </summary>
        public  const int USER_WB_GAIN_VALUE_MIN_BVMHX  =	   50; // USER_WB調整ゲイン適合範囲最小値（BVMHX）
        public  const int USER_WB_GAIN_VALUE_MAX_BVMHX  =	 3500; // USER_WB調整ゲイン適合範囲最大値（BVMHX）
        public  const int USER_WB_BIAS_VALUE_MIN_BVMHX  =	-1500; // USER_WB調整バイアス適合範囲最小値（BVMHX）
        public  const int USER_WB_BIAS_VALUE_MAX_BVMHX  =	 1500; // USER_WB調整バイアス適合範囲最大値（BVMHX）

        /// <summary>
        /// Same numbers as the BVMX set, kept as a separate public set for PVMXXX00.
        /// </summary>
        public  const int USER_WB_GAIN_VALUE_MIN_PVMXXX00  = 50; // USER_WB調整ゲイン適合範囲最小値（PVMXXX00）
        public  const int USER_WB_GAIN_VALUE_MAX_PVMXXX00  = 3500; // USER_WB調整ゲイン適合範囲最大値（PVMXXX00）
        public  const int USER_WB_BIAS_VALUE_MIN_PVMXXX00  = -1500; // USER_WB調整バイアス適合範囲最小値（PVMXXX00）
        public  const int USER_WB_BIAS_VALUE_MAX_PVMXXX00  = 1500; // USER_WB調整バイアス適合範囲最大値（PVMXXX00）

        /// <summary>
        /// Same numbers as the BVMX set, kept as a separate public set for BVMHXXX10.
        /// </summary>
        public  const int USER_WB_GAIN_VALUE_MIN_BVMHXXX10  = 50; // USER_WB調整ゲイン適合範囲最小値（BVMHXXX10）
        public  const int USER_WB_GAIN_VALUE_MAX_BVMHXXX10 =  3500; // USER_WB調整ゲイン適合範囲最大値（BVMHXXX10）
        public  const int USER_WB_BIAS_VALUE_MIN_BVMHXXX10 = -1500; // USER_WB調整バイアス適合範囲最小値（BVMHXXX10）
        public  const int USER_WB_BIAS_VALUE_MAX_BVMHXXX10 = 1500; // USER_WB調整バイアス適合範囲最大値（BVMHXXX10）

        // Luminance sensor
        private const int LUMINANCE_NO_ERROR = 0;
        /// <summary>
        /// The three luminance outcomes are mutually exclusive codes (0, 1, 2), not bit flags, and
        /// are meant to be stored in is_luminance_error.
        /// </summary>
        private const int LUMINANCE_OVER = 1;
        private const int LUMINANCE_UNDER = 2;
        private int is_luminance_error;
        private int enable_setting_luminance;

        /// <summary>
        /// Timeout for cancel handling, 20000, set apart from EX_LOCK_TIMEOUT and the signal waits.
        /// </summary>
        private const int LMD_CANCEL_WAIT_TIME  =   20000; //キャンセル処理時のタイムアウト
        private int gain_debug_roop;
        private int bias_debug_roop;

        private string calibration_error_message;
        /// <summary>
        /// Shows an error dialog owned by this form, with the resource title, an OK button and the
        /// error icon. An exception thrown while showing it is caught and written to the console,
        /// so the caller continues either way.
        /// </summary>
        void message_box_error_message(string error_message)
        {
            try
            {
                MessageBox.Show(this, error_message, Properties.Resources.ERROR_MESSAGE_FORM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Limit on consecutive probe read failures. With a value of 2, the first failed read is
        /// tolerated and the second in a row ends the run.
        /// </summary>
        private const int PROBE_READ_ERROR_LIMIT = 2; // プローブの計測ミスが連続で2回に達したら、中断する

        /// <summary>
        /// Standard Windows Forms designer container, null until components are added to it. The
        /// controls declared below are the progress form's labels and boxes that the layout helpers
        /// show and hide.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button button_Cancel;
        private Label label_Status;
        private Label label_targetValue;
        private Label label_currentValue;
        private Label label_target_x;
        private TextBox textBox_target_x;
        private Label label_target_y;
        private TextBox textBox_target_y;
        private Label label_target_highlight;
        private TextBox textBox_target_hightlight;
        private Label label_target_lowlight;
        private TextBox textBox_target_lowlight;
        private TextBox textBox_current_lowlight;
        private Label label_current_lowlight;
        private TextBox textBox_current_highlight;
        private Label label_current_highlight;
        private TextBox textBox_current_y;
        private Label label_current_y;
        private TextBox textBox_current_x;
        private Label label_current_x;

        /// <summary>
        /// Order matters here. InitializeComponent must run first, because the start methods write
        /// into the text boxes and labels. The command objects, arithmeticPoint, lmd_pvm_status and
        /// the counters are set before dispatch, so they already exist when the worker thread
        /// starts inside the constructor.
        /// </summary>
        public FormAutoWhiteBalanceProcessing(GlobalStatus status)
        {
            InitializeComponent();

            global_status = status;

            control_vms_command = new ControlVmsCommand();
            control_vmc_command = new ControlVmcCommand();
            // Created unconditionally here, for every monitor kind.
            sdcpPacket = new SdcpPacket();

            //ピリオドとComma　判定
            arithmeticPoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            lmd_pvm_status = new LmdPvmStatus(global_status);
            white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.DONE;
            count_adjust_number = 0;
            // Dispatch on connected_monitor. 1 is BVM, 2 LMD, 4 PVMA, 5 LMDA, 6 BVMX, 7 PVMX, 8
            // BVMHX, 9 PVMXXX00 and 10 BVMHXXX10. Any other value, such as 3 or 0, falls through
            // to the PVM path.
            if (1 == global_status.connected_monitor) // BVM
            {
                startBVMAutoWhiteBalanceProcessing();
            }
            else if (4 == global_status.connected_monitor) // PVMA
            {
                startPVMAAutoWhiteBalanceProcessing();
            }
            else if (5 == global_status.connected_monitor) // LMDA
            {
                startLMDAAutoWhiteBalanceProcessing();
            }
            else if (2 == global_status.connected_monitor) // LMD
            {
                startLMDAutoWhiteBalanceProcessing();
            }
            else if (6 == global_status.connected_monitor) // BVMX
            {
                startBVMXAutoWhiteBalanceProcessing();
            }
            else if (7 == global_status.connected_monitor) // PVMX
            {
                startPVMXAutoWhiteBalanceProcessing();
            }
            else if (8 == global_status.connected_monitor) // BVMHX
            {
                startBVMHXAutoWhiteBalanceProcessing();
            }
            else if (9 == global_status.connected_monitor) // PVMXXX00
            {
                startPVMXXX00AutoWhiteBalanceProcessing();
            }
            else if (10 == global_status.connected_monitor) // BVMHXXX10
            {
                startBVMHXXX10AutoWhiteBalanceProcessing();
            }
            else // PVM
            {
                startPVMAutoWhiteBalanceProcessing();
            }
        }

        /// <summary>
        /// PVM,LMD調整　コマンド処理開始
        /// </summary>
        private void startLmdPvmCommonAutoWhiteBalanceProcessing()
        {
            //platform ui
            pvm_lmd_user_interface_setting();
            // Unlike the other start methods, this shared path does not create calc_setting_value
            // or set processing_state. It only sets up the layout, the event and the target
            // display.
            manual_reset_auto_wb = new ManualResetEvent(true);
            //表示領域設定
            //目標xy値
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            //目標輝度
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString("0.0");
        }

        /// <summary>
        /// PVM調整コマンド処理開始
        /// </summary>
        private void startPVMAutoWhiteBalanceProcessing()
        {
            // Shares its body with startLMDAutoWhiteBalanceProcessing. Both run the same setup and
            // the same worker method, threadMethodLmdPvmAutoWbProcessing.
            startLmdPvmCommonAutoWhiteBalanceProcessing();
            thread_auto_white_balance_processing = new Thread(threadMethodLmdPvmAutoWbProcessing);
            thread_auto_white_balance_processing.Start();
        }

        /// <summary>
        /// LMD調整コマンド処理開始
        /// </summary>
        private void startLMDAutoWhiteBalanceProcessing()
        {
            // Same body as the PVM start. LMD and PVM differ only in which constructor branch
            // picked them.
            startLmdPvmCommonAutoWhiteBalanceProcessing();
            thread_auto_white_balance_processing = new Thread(threadMethodLmdPvmAutoWbProcessing);
            thread_auto_white_balance_processing.Start();
        }

        /// <summary>
        /// BVM調整コマンド処理開始
        /// </summary>
        private void startBVMAutoWhiteBalanceProcessing()
        {
            //platform ui
            bvm_user_interface_setting();

            // Marks the first step before the worker exists, so the worker begins from
            // STATE_AUTO_WB_SETTING.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            // The worker is started before the target boxes are filled. The UI thread writes the
            // boxes just after Start returns, while the worker may already be running.
            thread_auto_white_balance_processing = new Thread(threadMethodBvmAutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            // The low-light target is written even though user_interface_setting_reset leaves that
            // box hidden, and no layout helper here shows it again.
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// PVMA調整コマンド処理開始
        /// </summary>
        private void startPVMAAutoWhiteBalanceProcessing()
        {
            //platform ui
            pvma_user_interface_setting();

            // Same sequence as the BVM start: state, calculator, event, thread, then target
            // display. Only the layout helper and the worker method differ.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            // Created signaled, like every other start method, before the worker starts.
            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodPvmaAutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// LMDA調整コマンド処理開始
        /// </summary>
        private void startLMDAAutoWhiteBalanceProcessing()
        {
            //platform ui
            lmda_user_interface_setting();

            // LMDA follows the same sequence, with its own layout helper and worker method.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodLmdaAutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// BVMX調整コマンド処理開始
        /// </summary>
        private void startBVMXAutoWhiteBalanceProcessing()
        {
            //platform ui
            bvmx_user_interface_setting();

            // BVMX follows the same sequence, with its own layout helper and worker method.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodBvmxAutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// PVMX調整コマンド処理開始
        /// </summary>
        private void startPVMXAutoWhiteBalanceProcessing()
        {
            //platform ui
            pvmx_user_interface_setting();

            // PVMX follows the same sequence, with its own layout helper and worker method.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodPvmxAutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// BVMHX調整コマンド処理開始
        /// </summary>
        private void startBVMHXAutoWhiteBalanceProcessing()
        {
            //platform ui
            bvmhx_user_interface_setting();

            // BVMHX follows the same sequence, with its own layout helper and worker method.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodBvmhxAutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// PVMXXX00調整コマンド処理開始
        /// </summary>
        private void startPVMXXX00AutoWhiteBalanceProcessing()
        {
            //platform ui
            pvmxxx00_user_interface_setting();

            // PVMXXX00 follows the same sequence, with its own layout helper and worker method.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodPvmxxx00AutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// BVMHXXX10調整コマンド処理開始
        /// </summary>
        private void startBVMHXXX10AutoWhiteBalanceProcessing()
        {
            //platform ui
            bvmhxxx10_user_interface_setting();

            // BVMHXXX10 follows the same sequence, with its own layout helper and worker method.
            processing_state = STATE_AUTO_WB_SETTING;

            //ゲイン、バイアス値計算オブジェクト
            calc_setting_value = new CalculateMonitorSettingValue(ref global_status);

            manual_reset_auto_wb = new ManualResetEvent(true);
            thread_auto_white_balance_processing = new Thread(threadMethodBvmhxxx10AutoWbProcessing);
            thread_auto_white_balance_processing.Start();

            //目標値表示
            textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x.ToString();
            textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y.ToString();
            textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// Common starting layout. It hides every highlight and low-light label and box, and puts
        /// the HIGHLIGHT resource text back on both highlight labels. Each monitor-specific helper
        /// calls this first, so any row it does not re-show stays hidden.
        /// </summary>
        private void user_interface_setting_reset()
        {
            label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_HIGHLIGHT;
            label_current_highlight.Visible = false;
            label_current_lowlight.Visible = false;
            label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_HIGHLIGHT;
            label_target_highlight.Visible = false;
            label_target_lowlight.Visible = false;
            textBox_current_highlight.Visible = false;
            textBox_current_lowlight.Visible = false;
            textBox_target_hightlight.Visible = false;
            textBox_target_lowlight.Visible = false;
        }

        /// <summary>
        /// BVM always shows the target and current luminance row, with no flag check, and relabels
        /// it with the Y resource.
        /// </summary>
        private void bvm_user_interface_setting()
        {
            user_interface_setting_reset();

            label_target_highlight.Visible = true;
            label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            textBox_target_hightlight.Visible = true;
            label_current_highlight.Visible = true;
            label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            textBox_current_highlight.Visible = true;
       }

        /// <summary>
        /// PVMA shows the luminance row only when is_y_adjustment_pvma is true. When it is false,
        /// the labels are still switched to the Y text but stay hidden.
        /// </summary>
        private void pvma_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_pvma)
            {
                label_target_highlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_target_hightlight.Visible = true;
                label_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_current_highlight.Visible = true;
            }
            else
            {
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            }
        }

        /// <summary>
        /// Same pattern as PVMA, driven by is_y_adjustment_lmda.
        /// </summary>
        private void lmda_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_lmda)
            {
                label_target_highlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_target_hightlight.Visible = true;
                label_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_current_highlight.Visible = true;
            }
            else
            {
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            }
        }

        /// <summary>
        /// The four controls' Visible values are copied straight from is_adjust_contrast_pvm_lmd,
        /// so true shows the row and false keeps it hidden. The labels always get the Y text.
        /// </summary>
        private void pvm_lmd_user_interface_setting()
        {
            user_interface_setting_reset();

            label_target_highlight.Visible = global_status.target_value_setting.is_adjust_contrast_pvm_lmd;
            label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            label_current_highlight.Visible = global_status.target_value_setting.is_adjust_contrast_pvm_lmd;
            label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            textBox_current_highlight.Visible = global_status.target_value_setting.is_adjust_contrast_pvm_lmd;
            textBox_target_hightlight.Visible = global_status.target_value_setting.is_adjust_contrast_pvm_lmd;
        }

        /// <summary>
        /// When is_y_adjustment_bvmx is false there is no else branch, so the hidden labels keep
        /// the HIGHLIGHT text set by the reset.
        /// </summary>
        private void bvmx_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_bvmx)
            {
                label_target_highlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_target_hightlight.Visible = true;
                label_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_current_highlight.Visible = true;
            }
        }

        /// <summary>
        /// Same pattern as BVMX, driven by is_y_adjustment_pvmx. Visibility is set before the label
        /// text here, with the same end result.
        /// </summary>
        private void pvmx_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_pvmx)
            {
                label_target_highlight.Visible = true;
                textBox_target_hightlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                label_current_highlight.Visible = true;
                textBox_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
            }
        }

        /// <summary>
        /// Same pattern as BVMX, driven by is_y_adjustment_bvmhx. The low-light row stays hidden
        /// either way.
        /// </summary>
        private void bvmhx_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_bvmhx)
            {
                label_target_highlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_target_hightlight.Visible = true;
                label_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_current_highlight.Visible = true;
            }
        }

        /// <summary>
        /// Same pattern as BVMX, driven by is_y_adjustment_pvmxxx00.
        /// </summary>
        private void pvmxxx00_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_pvmxxx00)
            {
                label_target_highlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_target_hightlight.Visible = true;
                label_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_current_highlight.Visible = true;
            }
        }

        /// <summary>
        /// Same pattern as BVMX, driven by is_y_adjustment_bvmhxxx10. Only the luminance row can be
        /// re-shown, and only when the flag is true.
        /// </summary>
        private void bvmhxxx10_user_interface_setting()
        {
            user_interface_setting_reset();

            if (true == global_status.target_value_setting.is_y_adjustment_bvmhxxx10)
            {
                label_target_highlight.Visible = true;
                label_target_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_target_hightlight.Visible = true;
                label_current_highlight.Visible = true;
                label_current_highlight.Text = Properties.Resources.AUTO_WB_PROCESS_LABEL_Y;
                textBox_current_highlight.Visible = true;
            }
        }
    }
}
