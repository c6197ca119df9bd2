/****************************************************/
/*            ブラウン管レベル調整ツール            */
/*                 　メイン画面                     */
/****************************************************/
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using MonitorNetwork;
using SysaRia;

namespace BvmAutoWhiteBalanceTool
{
	public partial class MainFormAutoWhiteBalance : Form
	{
		#region 変数
		// ウインドウの管理
		public GlobalStatus global_status;                               // 処理の状態監視用クラス
		/// <summary>
		/// Only one processing window can be referenced here at a time; opening another replaces
		/// this reference.
		/// </summary>
		private FormAutoWhiteBalanceProcessing start_auto_wb;            // オートホワイトバランス処理を行うウインドウのクラス

		// 監視パネル
		private int old_monitor_id;										// 以前表示していたモニタのID
		/// <summary>
		/// The previous target and offset values are kept as the raw strings shown in the text
		/// boxes, not as numbers. Comparing or restoring them needs no parsing, and a non-numeric
		/// entry such as INVALID_TXT is kept as it is.
		/// </summary>
		private string old_targetx_text;								// 以前表示していたターゲットの値x
		private string old_targety_text;								// 以前表示していたターゲットの値y
		private string old_offsetx_text;								// 以前表示していたターゲットの値x_offset
		private string old_offsety_text;								// 以前表示していたターゲットの値y_offset
																		// 以前表示していたターゲットの輝度High
																		// 以前表示していたターゲットの輝度Low
		private string old_targetLh_text;
		private string old_targetLl_text;
		private string csv_split_point;

		// オフセットファイル
		private const string DEFAULT_BVM_OFFSET_FILE_NAME = "\\DEFAULT_BVM_OFFSET_V2.csv";
		/// <summary>
		/// Each model family has a pair of files: a DEFAULT_ name and a working name. Every name
		/// begins with a backslash, so plain concatenation after a folder path gives a full path.
		/// Path.Combine would instead treat the name as rooted and drop the folder.
		/// </summary>
		private const string BVM_OFFSET_FILE_NAME = "\\BVM_OFFSET_V2.csv";
		private const string DEFAULT_BVM_XYZ_OFFSET_FILE_NAME = "\\DEFAULT_BVM_OFFSET_XYZ_V2.csv";
		private const string BVM_XYZ_OFFSET_FILE_NAME = "\\BVM_OFFSET_XYZ_V2.csv";
		private const string DEFAULT_LMD_OFFSET_FILE_NAME = "\\DEFAULT_LMD_OFFSET_V2.csv";
		private const string LMD_OFFSET_FILE_NAME = "\\LMD_OFFSET_V2.csv";
		private const string DEFAULT_PVM_OFFSET_FILE_NAME = "\\DEFAULT_PVM_OFFSET_V2.csv";
		private const string PVM_OFFSET_FILE_NAME = "\\PVM_OFFSET_V2.csv";
		private const string DEFAULT_BVMX_OFFSET_FILE_NAME = "\\DEFAULT_BVMX_OFFSET_V2.csv";
		private const string BVMX_OFFSET_FILE_NAME = "\\BVMX_OFFSET_V2.csv";
		private const string DEFAULT_PVMX_OFFSET_FILE_NAME = "\\DEFAULT_PVMX_OFFSET_V2.csv";
		private const string PVMX_OFFSET_FILE_NAME = "\\PVMX_OFFSET_V2.csv";
		private const string DEFAULT_BVMHX_OFFSET_FILE_NAME = "\\DEFAULT_BVMHX_OFFSET_V2.csv";
		private const string BVMHX_OFFSET_FILE_NAME = "\\BVMHX_OFFSET_V2.csv";
        private const string DEFAULT_PVMXXX00_OFFSET_FILE_NAME = "\\DEFAULT_PVMXXX00_OFFSET_V2.csv";
        private const string PVMXXX00_OFFSET_FILE_NAME = "\\PVMXXX00_OFFSET_V2.csv";
		
		// ログ確認用
		private const string ADJUST_LOG_FILE = "\\debug_file_v2\\Debug_matrix.csv";
		/// <summary>
		/// Both log paths sit inside the LOG_FOLDER subfolder, so that folder must exist before
		/// either file is written. File.Create and StreamWriter do not create missing directories.
		/// </summary>
		private const string MAKE_MATRIX_LOG_FILE = "\\debug_file_v2\\Make_matrix_data.csv";
		private const string LOG_FOLDER = "\\debug_file_v2";

		// オフセットデータの配列の列
		private const int OFFSET_DATA_x = 0;
		/// <summary>
		/// These are column indices for the chromaticity pair in offset data: column 0 holds x and
		/// column 1 holds y.
		/// </summary>
		private const int OFFSET_DATA_y = 1;

		// モニタの型番リスト
		private System.Collections.Hashtable probe_list;			// プローブの型番リスト
		/// <summary>
		/// Each family has a Hashtable here and a matching ArrayList further down. Indexing a
		/// Hashtable with a missing key returns null rather than throwing, and its enumeration
		/// order is not defined. Any listing that depends on order has to come from the ArrayList
		/// fields.
		/// </summary>
		private System.Collections.Hashtable bvm_device_type_list;	// BVMモニタの型番リスト
        private System.Collections.Hashtable bvm_xyz_device_type_list;	// BVM-XYZモニタの型番リスト
		private System.Collections.Hashtable pvm_device_type_list;	// PVMモニタの型番リスト
		private System.Collections.Hashtable lmd_device_type_list;	// LMDモニタの型番リスト
		/// <summary>
		/// The bvmx, bvmhx, pvmx and pvmxxx00 tables carry the same BVM or PVM comments, but they
		/// are fields separate from bvm_device_type_list and pvm_device_type_list. Filling one does
		/// not fill the others.
		/// </summary>
		private System.Collections.Hashtable bvmx_device_type_list;	// BVMモニタの型番リスト
		private System.Collections.Hashtable pvmx_device_type_list;	// PVMモニタの型番リスト
		private System.Collections.Hashtable bvmhx_device_type_list;	// BVMモニタの型番リスト
        private System.Collections.Hashtable pvmxxx00_device_type_list;	// PVMモニタの型番リスト
							

		// モニタの初期色度リスト
		private System.Collections.Hashtable bvm_default_color_list;
        /// <summary>
        /// PVM and LMD share the single pvm_lmd_default_color_list table. Every other family has
        /// its own default-colour table, and there is no separate LMD one.
        /// </summary>
        private System.Collections.Hashtable bvm_xyz_default_color_list;
		private System.Collections.Hashtable pvm_lmd_default_color_list;
		private System.Collections.Hashtable bvmx_default_color_list;
		private System.Collections.Hashtable pvmx_default_color_list;
		private System.Collections.Hashtable bvmhx_default_color_list;
        private System.Collections.Hashtable pvmxxx00_default_color_list;
        /// <summary>
        /// probe_array pairs with probe_list in the same way that each device type array pairs with
        /// its Hashtable. An ArrayList keeps insertion order and allows duplicates, unlike
        /// Hashtable keys.
        /// </summary>
        private System.Collections.ArrayList probe_array;
        private System.Collections.ArrayList bvm_xyz_device_type_array;
		private System.Collections.ArrayList bvm_device_type_array;
		private System.Collections.ArrayList pvm_device_type_array;
		private System.Collections.ArrayList lmd_device_type_array;

		private System.Collections.ArrayList bvmx_device_type_array;
		private System.Collections.ArrayList pvmx_device_type_array;
		private System.Collections.ArrayList bvmhx_device_type_array;
        private System.Collections.ArrayList pvmxxx00_device_type_array;

		// 線形に変換してオフセットを加えた3x3の行列(3x3行列最大8000通り x(R,G,B)輝度)
		private double[,,,] bvm_offset_list;
        /// <summary>
        /// Each family follows one field pattern: a device type table and array, a four-dimensional
        /// offset array, and a DEFAULT_ and working offset file. A family added later would need
        /// one of each.
        /// </summary>
        private double[,,,] bvm_xyz_offset_list;
		private double[,,,] pvm_offset_list;
		private double[,,,] lmd_offset_list;

		private double[,,,] bvmx_offset_list;
		private double[,,,] pvmx_offset_list;
		private double[,,,] bvmhx_offset_list;
        private double[,,,] pvmxxx00_offset_list;

		private string program_data_file_save_path;
		/// <summary>
		/// There is one averaging value per probe model and nothing ties them together. A new probe
		/// model would need its own field here.
		/// </summary>
		private int measure_average_i1;
		private int measure_average_ca210;
		private int measure_average_ca310;
		private int measure_average_ca410;
        private int measure_average_pm5639;
		private int measure_average_k10;
		private int measure_average_specbos1211;
		private int measure_average_spectraval1501_1511;
		private int measure_average_pr_670_655;
		private int measure_average_cr_250;
		#endregion
		#region 定数

		// ターゲット入力可能範囲
		private const int TARGET_COLOR_x_MAX_BVM = 350;             // (int)ターゲット色度座標xの最大値(BVM)
		/// <summary>
		/// These integer limits equal the float text box limits times 1000: 265 matches 0.265 and
		/// 350 matches 0.35. For example, a target x of 0.313 falls inside this range as 313.
		/// </summary>
		private const int TARGET_COLOR_x_MIN_BVM = 265;             // (int)ターゲット色度座標xの最小値(BVM)
		private const int TARGET_COLOR_x_MAX_PVMA = 350;            // (int)ターゲット色度座標xの最大値(PVM)
		private const int TARGET_COLOR_x_MIN_PVMA = 265;            // (int)ターゲット色度座標xの最小値(PVM)
		private const int TARGET_COLOR_x_MAX_LMDA = 350;            // (int)ターゲット色度座標xの最大値(LMD)
		private const int TARGET_COLOR_x_MIN_LMDA = 265;            // (int)ターゲット色度座標xの最小値(LMD)
		
		/// <summary>
		/// Every per-family x limit from BVM through BVMHXXX10 is the same 265..350. Because they
		/// are separate constants, changing one family's range leaves the others untouched.
		/// </summary>
		private const int TARGET_COLOR_x_MAX_BVMX = 350;             // (int)ターゲット色度座標xの最大値(BVMX)
		private const int TARGET_COLOR_x_MIN_BVMX = 265;             // (int)ターゲット色度座標xの最小値(BVMX)
		private const int TARGET_COLOR_x_MAX_PVMX = 350;            // (int)ターゲット色度座標xの最大値(PVMX)
		private const int TARGET_COLOR_x_MIN_PVMX = 265;            // (int)ターゲット色度座標xの最小値(PVMX)
		private const int TARGET_COLOR_x_MAX_BVMHX = 350;            // (int)ターゲット色度座標xの最大値(BVMHX)
		private const int TARGET_COLOR_x_MIN_BVMHX = 265;            // (int)ターゲット色度座標xの最小値(BVMHX)
        private const int TARGET_COLOR_x_MAX_PVMXXX00 = 350;            // (int)ターゲット色度座標xの最大値(PVMXXX00)
        private const int TARGET_COLOR_x_MIN_PVMXXX00 = 265;            // (int)ターゲット色度座標xの最小値(PVMXXX00)
        private const int TARGET_COLOR_x_MAX_BVMHXXX10 = 350;             // (int)ターゲット色度座標xの最大値(BVMHXXX10)
		private const int TARGET_COLOR_x_MIN_BVMHXXX10 = 265;             // (int)ターゲット色度座標xの最小値(BVMHXXX10)

        /// <summary>
        /// The PVM-LMD range of 1..999 is far wider than the other families' ranges. On the same
        /// ×1000 scale it spans 0.001 to 0.999.
        /// </summary>
        private const int TARGET_COLOR_x_MAX_PVM_LMD = 999;             // (int)ターゲット色度座標xの最大値(PVM-LMD)
        private const int TARGET_COLOR_x_MIN_PVM_LMD = 1;            // (int)ターゲット色度座標xの最小値(PVM-LMD)

        /// <summary>
        /// The BVM-XYZ lower bound is 300 instead of 265. A target x of 280 is inside the BVM range
        /// but outside this one.
        /// </summary>
        private const int TARGET_COLOR_x_XYZ_MAX = 350;             // (int)ターゲット色度座標xの最大値(BVM-XYZ)
        private const int TARGET_COLOR_x_XYZ_MIN = 300;             // (int)ターゲット色度座標xの最小値(BVM-XYZ)


        /// <summary>
        /// The y limits of 270..360 match the float text box limits of 0.27..0.36 times 1000, in
        /// the same way as the x limits.
        /// </summary>
        private const int TARGET_COLOR_y_MAX_BVM = 360;             // (int)ターゲット色度座標yの最大値(BVM)
		private const int TARGET_COLOR_y_MIN_BVM = 270;             // (int)ターゲット色度座標yの最小値(BVM)
		private const int TARGET_COLOR_y_MAX_PVMA = 360;            // (int)ターゲット色度座標yの最大値(PVM)
		private const int TARGET_COLOR_y_MIN_PVMA = 270;            // (int)ターゲット色度座標yの最小値(PVM)
		private const int TARGET_COLOR_y_MAX_LMDA = 360;            // (int)ターゲット色度座標yの最大値(LMD)
		private const int TARGET_COLOR_y_MIN_LMDA = 270;            // (int)ターゲット色度座標yの最小値(LMD)
		
		private const int TARGET_COLOR_y_MAX_BVMX = 360;             // (int)ターゲット色度座標yの最大値(BVMX)
		private const int TARGET_COLOR_y_MIN_BVMX = 270;             // (int)ターゲット色度座標yの最小値(BVMX)
		private const int TARGET_COLOR_y_MAX_PVMX = 360;            // (int)ターゲット色度座標yの最大値(PVMX)
		private const int TARGET_COLOR_y_MIN_PVMX = 270;            // (int)ターゲット色度座標yの最小値(PVMX)
        private const int TARGET_COLOR_y_MAX_BVMHX = 360;            // (int)ターゲット色度座標yの最大値(BVMHX)
		private const int TARGET_COLOR_y_MIN_BVMHX = 270;            // (int)ターゲット色度座標yの最小値(BVMHX)
		private const int TARGET_COLOR_y_MAX_PVMXXX00 = 360;            // (int)ターゲット色度座標yの最大値(PVMXXX00)
        private const int TARGET_COLOR_y_MIN_PVMXXX00 = 270;            // (int)ターゲット色度座標yの最小値(PVMXXX00)
		private const int TARGET_COLOR_y_MAX_BVMHXXX10 = 360;             // (int)ターゲット色度座標yの最大値(BVMHXXX10)
		private const int TARGET_COLOR_y_MIN_BVMHXXX10 = 270;             // (int)ターゲット色度座標yの最小値(BVMHXXX10)

        private const int TARGET_COLOR_y_MAX_PVM_LMD = 999;             // (int)ターゲット色度座標yの最大値(PVM-LMD)
        private const int TARGET_COLOR_y_MIN_PVM_LMD = 1;            // (int)ターゲット色度座標yの最小値(PVM-LMD)

        /// <summary>
        /// The BVM-XYZ y range narrows to 310..360. A y of 300 passes the BVM check but not this
        /// one.
        /// </summary>
        private const int TARGET_COLOR_y_XYZ_MAX = 360;             // (int)ターゲット色度座標yの最大値(BVM-XYZ)
        private const int TARGET_COLOR_y_XYZ_MIN = 310;             // (int)ターゲット色度座標yの最小値(BVM-XYZ)

		/// <summary>
		/// High-light limits are whole numbers: 40..150 normally and 20..72 under D_CINE. Neither
		/// range contains the other, so 30 is accepted only under D_CINE and 100 only outside it.
		/// </summary>
		private const int TARGET_HIGHLIGHT_MAX = 150;               // (int)ターゲット輝度High最大値
		private const int TARGET_HIGHLIGHT_MIN = 40;                // (int)ターゲット輝度High最小値
		private const int TARGET_HIGHLIGHT_D_CINE_MAX = 72;                // (int)ターゲット輝度High最大値(D_CINEのみ)
		private const int TARGET_HIGHLIGHT_D_CINE_MIN = 20;                // (int)ターゲット輝度High最小値(D_CINEのみ)
        /// <summary>
        /// LMD and PVM use one shared luminance range of 20..300, separate from the High and Low
        /// light limits above.
        /// </summary>
        private const int TARGET_LMD_PVM_LUMINANCE_MAX = 300;       // (int)ターゲット輝度最大値(LMDとPVM)
        private const int TARGET_LMD_PVM_LUMINANCE_MIN = 20;        // (int)ターゲット輝度最小値(LMDとPVM)

		/// <summary>
		/// Low-light limits are floats because they need one decimal place: 0.5..9.9 normally and
		/// 0.3..4.8 under D_CINE. For example, 4.8 fits both ranges, 0.4 fits only D_CINE and 5.0
		/// fits only the normal range.
		/// </summary>
		private const float TARGET_LOWLIGHT_MAX = 9.9f;              // (float)ターゲット輝度Low最大値
		private const float TARGET_LOWLIGHT_MIN = 0.5f;              // (float)ターゲット輝度Low最小値
		private const float TARGET_LOWLIGHT_D_CINE_MAX = 4.8f;              // (float)ターゲット輝度Low最大値(D_CINEのみ)
		private const float TARGET_LOWLIGHT_D_CINE_MIN = 0.3f;              // (float)ターゲット輝度Low最小値(D_CINEのみ)

		// ターゲット色度TextBoxに入力できる値の範囲
		private const float TARGET_COLOR_x_textBox_MAX = 0.35f;          // ターゲット色度座標xの最大値(float)
		/// <summary>
		/// These float bounds equal the BVM-style integer ranges divided by 1000. The BVM-XYZ and
		/// PVM-LMD integer ranges differ from them.
		/// </summary>
		private const float TARGET_COLOR_x_textBox_MIN = 0.265f;          // ターゲット色度座標xの最小値(float)
		private const float TARGET_COLOR_y_textBox_MAX = 0.36f;          // ターゲット色度座標yの最大値(float)
		private const float TARGET_COLOR_y_textBox_MIN = 0.27f;          // ターゲット色度座標yの最小値(float)

		// Y_ADJUSTチェックボックスの位置情報
		private const int Y_ADJUST_checkBox_LOCATION_X = 135;          // Y_ADJUSチェックボックスのx座標
		/// <summary>
		/// These are pixel positions within the parent control. The two y positions, 309 and 280,
		/// are 29 pixels apart: the higher value is used when the High-light field sits lower on
		/// the form, and the lower value when it sits higher.
		/// </summary>
		private const int Y_ADJUST_checkBox_LOCATION_Y = 309;          // Y_ADJUSチェックボックスのy座標(ターゲット輝度High高い位置)
        private const int Y_ADJUST_checkBox_LOCATION_Y_NO_BIAS_ADJ = 280;          // Y_ADJUSチェックボックスのy座標(ターゲット輝度High低い位置)

		// 輝度HOLD_ONチェックボックスの位置情報
		private const int HOLD_ON_checkBox_LOCATION_X = 135;          // HOLD_ONチェックボックスのx座標
		/// <summary>
		/// The HOLD_ON check box uses exactly the same coordinates as Y_ADJUST, 135 by 309 or 280.
		/// If the layout changes, the two sets should be kept in step.
		/// </summary>
		private const int HOLD_ON_checkBox_LOCATION_Y = 309;          // HOLD_ONチェックボックスのy座標(ターゲット輝度High高い位置)
        private const int HOLD_ON_checkBox_LOCATION_Y_NO_BIAS_ADJ = 280;          // HOLD_ONチェックボックスのy座標(ターゲット輝度High低い位置)

		// ターゲット空白テキスト
		private const string INVALID_TXT = "------";

		// アプリケーションファイル名と初期設定ファイル
		private const string ApplicationFileName1 = "Monitor_AutoWhiteAdjustment.exe";
		/// <summary>
		/// The two names differ only in the case of the extension. Windows file names ignore case,
		/// but an ordinal string comparison does not, so both spellings are listed.
		/// </summary>
		private const string ApplicationFileName2 = "Monitor_AutoWhiteAdjustment.EXE";
		private const string DefaultSettingFileName = "\\default_setting_v2.csv";

		// SDCP送受信
		private string invoke_error_message;                    // 他スレッドがcontrol.invokeで書き込む場合に、エラーメッセージを格納する
		private MonitorNetwork.SdcpPacket sdcp_packet;          // 送受信用のパケットデータ
		private ControlVmsCommand control_vms_command;          // 輝度切り替えなのでBVM-Fコマンド
		private ControlVmcCommand control_vmc_command;          // HDR対応機種向けのコマンド
		
		// BVM-HXXX10専用定数
		private const int MONITOR_SET_NOT_XYZ_NOT_PRESET_DCINE = 1;		// XYZ計測オフ、プリセット設定オフ
		/// <summary>
		/// The four codes cover every combination of the two flags, XYZ measurement and preset.
		/// They are ordinal values, not bit masks: 1 | 2 gives 3, which means XYZ on and preset
		/// off, not both flags on.
		/// </summary>
		private const int MONITOR_SET_NOT_XYZ_PRESET_DCINE = 2;			// XYZ計測オフ、プリセット設定オン
		private const int MONITOR_SET_XYZ_NOT_PRESET_DCINE = 3;			// XYZ計測オン、プリセット設定オフ
		private const int MONITOR_SET_XYZ_PRESET_DCINE = 4;				// XYZ計測オン、プリセット設定オン

        // 接続監視スレッド
        private Thread thread_keep_connect_monitor;                 // 接続を監視するスレッド
        /// <summary>
        /// A ManualResetEvent stays signalled after Set until Reset is called, so every waiting
        /// thread is released. A thread that watches this event will keep seeing the stop signal
        /// until it is reset, and the same holds for the other thread and event pairs below.
        /// </summary>
        private ManualResetEvent reset_event_keep_connect_monitor;   // 接続を監視するスレッドのイベント

		// プローブ
		private const int PM5639_BORATE = 4800;                     // 5639を使用の際のボーレート（機種によって異なるため定数指定）
		/// <summary>
		/// This single flag records only whether the chosen probe is a CA210. Every other probe
		/// model reads as false, so it cannot tell those models apart.
		/// </summary>
		private bool is_ca210_select;                               // 使用が決定しているプローブがCA210か(true ; CA210, false; 他プローブ)
		private bool oldProbeState;                                 // プローブの接続・非接続、どちらかが入る
		private Thread threadCheckConnectProbe;                     // プローブの接続確認を行うスレッド
		/// <summary>
		/// The probe check thread and this event go together. Set ends the thread's wait, and the
		/// event has to be Reset before a new check thread waits on it again.
		/// </summary>
		private ManualResetEvent manual_reset_event_check_probe;    // プローブの接続確認を行うスレッドのイベント
		private const string GET_PROBE_TYPE = "ProbeType";          // TextBoxWriter の書き込み内容
		private string writeProbeMessage;                            // プローブタイプを書き込む文字
		
		private bool is_measure_start;                                              // ユーザが測定開始ボタンを押したらtrue
		private ManualResetEvent manual_reset_event_measure_probe_data;             // 測定スレッド終了に使用するイベント
		private Thread threadMeasureProbeData;                                      // プローブの測定を行うスレッド
		/// <summary>
		/// This holds the latest measurement as one SysaRia.CIExyY value. Each new reading replaces
		/// the previous one rather than adding to it.
		/// </summary>
		private SysaRia.CIExyY writeMonitorProbeMeasureData;                 // 測定値

		private bool is_probe_change;                                               // フォーム起動中にプローブを変えた場合
		private bool is_probe_view_on;                                              // ViewModeのオンオフ(true:ON, false:OFF)

		// 接続モニタの選択
		private FormSelectMonitor formSelectMonitor;
		private Thread thread_remove_monitor_list;                                  // 一定時間通信の途絶えたモニタをSDAPListから削除
		private ManualResetEvent manual_reset_remove_monitor;                       // 上記イベントを終了させるためのイベント

		// モニタとの接続リスト
		private object sync_object_sdap_list;

		// モニタ情報のタイマー
		private System.Threading.Timer timer;

		// NIC選択
		private FormSelectNetworkAdapter formNetworkAdaptor;
		#endregion
		#region コントロール
		/// <summary>
		/// These control references stay null until the form's layout code assigns them. Code that
		/// touches them must run after the controls are built and, from another thread, through
		/// Invoke.
		/// </summary>
		private System.Windows.Forms.MenuStrip menuStrip_MainForm;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem versionToolStripMenuItem;
		private System.Windows.Forms.Button button_NetworkSetup;
		private System.Windows.Forms.GroupBox groupBox_MonitorConnection;
		private System.Windows.Forms.GroupBox groupBox_MeasuredData;
		private System.Windows.Forms.GroupBox groupBox_Target;
		private System.Windows.Forms.RadioButton radioButton_PeerToPeer;
		private System.Windows.Forms.RadioButton radioButton_Lan;
		private System.Windows.Forms.Label label_IpAddress;
		private System.Windows.Forms.Label label_MonitorId;
		private System.Windows.Forms.Label label_ProbeStatus;
		private System.Windows.Forms.Label label_MeasureDataLumiY;
		private System.Windows.Forms.Label label_MeasureDatay;
		private System.Windows.Forms.Label label_MeasureDatax;
		private System.Windows.Forms.Label label_XyzFormat;
		private System.Windows.Forms.Label label_PresetDCine;
		private System.Windows.Forms.Label label_Targety;
		private System.Windows.Forms.Label label_Targetx;
		private System.Windows.Forms.TextBox textBox_MonitorId;
		private System.Windows.Forms.Button button_ShowList;
		private System.Windows.Forms.TextBox textBox_MonitorIpAddress;
		private System.Windows.Forms.Button button_ConnectMonitor;
		private System.Windows.Forms.Button button_ProbeCalibrate;
		private System.Windows.Forms.TextBox textBox_MeasuredDatax;
		private System.Windows.Forms.Button button_StartMeasuring;
		private System.Windows.Forms.TextBox textBox_MeasuredDataLumiY;
		private System.Windows.Forms.TextBox textBox_MeasuredDatay;
		private System.Windows.Forms.Label label_TargetHighLight;
		private System.Windows.Forms.Label label_TargetLowLight;
		private System.Windows.Forms.TextBox textBox_Targety;
		private System.Windows.Forms.TextBox textBox_Targetx;
		private System.Windows.Forms.TextBox textBox_TargetLumiHighlight;
		private System.Windows.Forms.CheckBox checkBox_ContrastBrightHold;
		private System.Windows.Forms.TextBox textBox_TargetLumiLowlight;
		private System.Windows.Forms.Button button_AutoAdjustStart;
		private System.Windows.Forms.Button button_note;
		private System.Windows.Forms.ComboBox comboBox_SelectProbe;
		private System.Windows.Forms.Label label_Network_Menubar;
		private System.Windows.Forms.Label label_Network_Menu;
		private System.Windows.Forms.Button button_P2PReconnection;
		private System.Windows.Forms.Label label_ConnectionType;
		private System.Windows.Forms.Label label_NetworkAdapter;
		private System.Windows.Forms.Label label_MonitorList;
		private System.Windows.Forms.Label label_MonitorSelectionBar;
		private System.Windows.Forms.Label label_MonitorSelection;
		private System.Windows.Forms.Label label_ProbeSetup;
		private System.Windows.Forms.Label label_Probe;
		private System.Windows.Forms.Label label_ProbeSetupBar;
		private System.Windows.Forms.Label label_ProbeStatusMenu;
		private System.Windows.Forms.Label label_ColorTemp;
		private System.Windows.Forms.ComboBox comboBox_DefaultTarget;
		private System.Windows.Forms.Label label_SetTo;
		private System.Windows.Forms.Label label_ConnectedMonitorName;
		private System.Windows.Forms.Label label_ModelName;
		private System.Windows.Forms.CheckBox checkBox_AutoOffset;
		private System.Windows.Forms.Label label_Offset;
		private System.Windows.Forms.Label label_ColorTempBar;
		private System.Windows.Forms.Label label_Target;
		private System.Windows.Forms.Label label_Reference;
		private System.Windows.Forms.ComboBox comboBox_ReferenceMonitorDevice;
		private System.Windows.Forms.Label label_Plusx;
		private System.Windows.Forms.TextBox textBox_Offsetx;
		private System.Windows.Forms.Label label_SettoTarget;
		private System.Windows.Forms.Label label_Plusy;
		private System.Windows.Forms.Label label_ColorTargetx;
		private System.Windows.Forms.Label label_AdjustTarget;
		private System.Windows.Forms.Label label_Equaly;
		private System.Windows.Forms.Label label_Equalx;
		private System.Windows.Forms.Label label_OffsetValue;
		private System.Windows.Forms.TextBox textBox_Offsety;
		private System.Windows.Forms.Label label_LuminanceBar;
		private System.Windows.Forms.Label label_Luminance;
		private System.Windows.Forms.Label label_ColorTargety;
		private System.Windows.Forms.Label label_HighlightY;
		private System.Windows.Forms.Label label_LowhightY;
		private System.Windows.Forms.GroupBox groupBox_Information;
		private System.Windows.Forms.CheckBox checkBox_YAdjustment;
		private System.Windows.Forms.Label label_InputSignal;
		private System.Windows.Forms.ComboBox comboBox_LmdPvmInputSignal;
		private System.Windows.Forms.Label label_MeasuredLuminance;
		private System.Windows.Forms.ToolStripMenuItem maintenanceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem restoreDefaultOffsetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bVMToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pVMToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lMDToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem japaneseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem debugDataToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDebugBvm;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDebugPvm;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDebugLmd;
		/// <summary>
		/// There are seven Y-adjust check boxes in all: a general one and one each for BVMHX, PVMA,
		/// BVMX, PVMX, PVMXXX00 and BVMHXXX10. Each is a separate control with its own Checked
		/// state.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox_YAdjustment_BVMHX;
		private System.Windows.Forms.CheckBox checkBox_YAdjustment_PVMA;
		private System.Windows.Forms.CheckBox checkBox_YAdjustment_BVMX;
		private System.Windows.Forms.CheckBox checkBox_YAdjustment_PVMX;
		private System.Windows.Forms.Label text_Info_ColorTemp;
		private System.Windows.Forms.Label Label_Info_ColorTemp;
		private System.Windows.Forms.Label text_Info_UserPreset;
		private System.Windows.Forms.Label Label_Info_UserPreset;
		private System.Windows.Forms.Button openlogfolder;
		private System.Windows.Forms.Label Measure_Count_Label;
		private System.Windows.Forms.TextBox Measure_Counter;
		private System.Windows.Forms.CheckBox checkBox_YAdjustment_PVMXXX00;
		/// <summary>
		/// The BVMHXXX10 check box pairs with the MONITOR_SET_ codes and the BVMHXXX10 target
		/// ranges defined above. It has no offset file or device table of its own in this class.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox_YAdjustment_BVMHXXX10;
		#endregion
	}
}
