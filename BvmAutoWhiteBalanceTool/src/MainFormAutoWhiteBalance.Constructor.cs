/*
 * Sets up the main white-balance form. It creates shared status and the network command objects,
 * starts the probe and monitor-list worker threads, and turns each model family's preset caption
 * array into a caption-to-index table. It then loads offset values for each monitor model family
 * from the user's application data folder. Each offset group is first tried with a false flag and
 * then with a true flag; if both fail, the form shows an error, disposes itself and returns before
 * any later step runs. Model names whose offsets loaded only on the second try are joined with
 * commas into a local string. Default settings and the target menu are set up only after every
 * offset group has loaded.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : Form
    {
        /// <summary>
        /// Preset button captions for the BVM family. The constructor turns them into
        /// bvm_default_color_list, where each caption maps to its position: the measured-data entry
        /// becomes 0, D93 becomes 1 and DCINE becomes 5.
        /// </summary>
        private string[] DefaultColorListBVM =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D61
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCINE
        };

        /// <summary>
        /// Two captions for the BVM XYZ mode. They become bvm_xyz_default_color_list, with measured
        /// data at 0 and calibration white at 1.
        /// </summary>
        private string[] DefaultColorListBVMXYZ =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE
        };

        /// <summary>
        /// Source for pvm_lmd_default_color_list. Its five captions get indexes 0 to 4, with D56 at
        /// index 3 where the BVM list has D61.
        /// </summary>
        private string[] DefaultColorListLmdPvm =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D56
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
        };

        /// <summary>
        /// Holds the same captions as DefaultColorListLmdPvm in the same order, without the final
        /// D55 entry.
        /// </summary>
        private string[] DefaultColorListLmdPvmShow =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D56
        };

        /// <summary>
        /// Four captions: measured data, D93, D65 and D55, with neither D61 nor D56.
        /// </summary>
        private string[] DefaultColorListPVMA =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
        };

        /// <summary>
        /// Holds the same two captions, in the same order, as DefaultColorListBVMXYZ.
        /// </summary>
        private string[] DefaultColorListPVMAXYZ =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE
        };

        /// <summary>
        /// Holds the same four captions, in the same order, as DefaultColorListPVMA.
        /// </summary>
        private string[] DefaultColorListLMDA =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
        };

        /// <summary>
        /// Holds the same two captions as the other XYZ lists.
        /// </summary>
        private string[] DefaultColorListLMDAXYZ =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE
        };

        /// <summary>
        /// Like DefaultColorListBVM, but the last entry is the DCI caption instead of DCINE. In
        /// bvmx_default_color_list the indexes run from 0 to 5.
        /// </summary>
        private string[] DefaultColorListBvmx =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D61
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCI
        };

        /// <summary>
        /// Same six captions as DefaultColorListBvmx. They feed pvmx_default_color_list instead.
        /// </summary>
        private string[] DefaultColorListPvmx =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D61
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCI
        };

        /// <summary>
        /// Same six captions as DefaultColorListBvmx. They feed bvmhx_default_color_list.
        /// </summary>
        private string[] DefaultColorListBvmhx =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D61
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCI
        };

        /// <summary>
        /// Same six captions again. They feed pvmxxx00_default_color_list, which the constructor
        /// fills the same way.
        /// </summary>
        private string[] DefaultColorListPvmxxx00 =
        {
            Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D61
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55
                , Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCI
        };

        private System.ComponentModel.IContainer components = null;

        public MainFormAutoWhiteBalance()
        {
            // Runs first so the designer-created controls exist before later steps use them, such
            // as debugDataToolStripMenuItem at the end of the constructor.
            InitializeComponent();

            // 大域変数の初期化
            global_status = new GlobalStatus();

            // モニター情報の使い回し禁止
            old_monitor_id = -1;
            // The decimal separator from target_value_setting is spliced into the text so it
            // matches the locale. With "." this gives "0.313"; with "," it gives "0,313". The y,
            // offset and low-luminance lines follow the same pattern, so the low value reads "2.7"
            // or "2,7".
            old_targetx_text = "0" + global_status.target_value_setting.arithmeticPoint + "313";
            old_targety_text = "0" + global_status.target_value_setting.arithmeticPoint + "329";
            old_offsetx_text = "0" + global_status.target_value_setting.arithmeticPoint + "0";
            old_offsety_text = "0" + global_status.target_value_setting.arithmeticPoint + "0";
            // The high-luminance text has no fractional part, so it needs no separator.
            old_targetLh_text = "100";
            old_targetLl_text = "2" + global_status.target_value_setting.arithmeticPoint + "7";

            // These run after global_status and every old_* string above has been assigned, so
            // anything they read from those fields is already set.
            changeTextboxTargetColorTmpValue();
            changeTextboxTargetLuminanceValue();

            // ソケット通信X-Link解析オブジェクト
            sdcp_packet = new MonitorNetwork.SdcpPacket();

            // ソケット通信システムコマンドオブジェクトの初期化
            control_vms_command = new ControlVmsCommand();

            // カラーリマインダー制御クラス初期化
            control_vmc_command = new ControlVmcCommand();

            // モニター通信延長用スレッド初期化
            reset_event_keep_connect_monitor = new ManualResetEvent(false);
            // This thread and its event are only created here. Unlike the list thread and the two
            // probe threads, this thread is not started in the constructor.
            thread_keep_connect_monitor = new Thread(threadKeepConnectMonitor);

            // モニター管理LIST初期化スレッド
            sync_object_sdap_list = new object();
            // The lock object is created on the line above, before this thread starts, so it
            // already exists whenever the thread runs.
            thread_remove_monitor_list = new Thread(threadRemoveMonitorList);
            manual_reset_remove_monitor = new ManualResetEvent(false);
            // A background thread does not keep the process alive after the foreground threads
            // end. This thread starts here, before any offset file is read, so it is already
            // running if a later load failure makes the constructor return early.
            thread_remove_monitor_list.IsBackground = true;
            thread_remove_monitor_list.Start();

            // プローブ接続認識／解除検知スレッド初期化
            manual_reset_event_check_probe = new ManualResetEvent(false);
            // Both events start unsignaled, so any wait on them blocks until Set is called.
            manual_reset_event_measure_probe_data = new ManualResetEvent(false);
            threadCheckConnectProbe = new Thread(threadMethodCheckConnectProbe);
            // Both probe threads are background threads and start immediately, like the list
            // thread. They run alongside the rest of this constructor.
            threadCheckConnectProbe.IsBackground = true;
            threadCheckConnectProbe.Start();
            threadMeasureProbeData = new Thread(threadMethodMeasureFromProbe);
            threadMeasureProbeData.IsBackground = true;
            threadMeasureProbeData.Start();

            // CSV用の区切り文字
            if (global_status.target_value_setting.arithmeticPoint == ".")
            {
                // With a decimal point, the comma is free to serve as the CSV field separator.
                csv_split_point = ",";
            }
            else
            {
                // Any other separator, such as a comma, would clash with comma-separated fields
                // inside numbers, so a semicolon separates the fields instead.
                csv_split_point = ";";
            }

            this.bvm_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListBVM)
            {
                // Each caption is stored with the table's count taken just before it is added,
                // which equals its array index. Hashtable.Add throws ArgumentException if two
                // captions in one array have the same text, so every array must hold distinct
                // captions.
                this.bvm_default_color_list.Add(str, this.bvm_default_color_list.Count);
            }

            this.bvm_xyz_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListBVMXYZ)
            {
                this.bvm_xyz_default_color_list.Add(str, this.bvm_xyz_default_color_list.Count);
            }

            this.pvm_lmd_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListLmdPvm)
            {
                this.pvm_lmd_default_color_list.Add(str, this.pvm_lmd_default_color_list.Count);
            }

            this.bvmx_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListBvmx)
            {
                this.bvmx_default_color_list.Add(str, this.bvmx_default_color_list.Count);
            }

            this.pvmx_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListPvmx)
            {
                this.pvmx_default_color_list.Add(str, this.pvmx_default_color_list.Count);
            }

            this.bvmhx_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListBvmhx)
            {
                this.bvmhx_default_color_list.Add(str, this.bvmhx_default_color_list.Count);
            }

            this.pvmxxx00_default_color_list = new Hashtable();
            foreach (string str in this.DefaultColorListPvmxxx00)
            {
                this.pvmxxx00_default_color_list.Add(str, this.pvmxxx00_default_color_list.Count);
            }

            // ユーザーのアプリケーションデータフォルダのパスを取得
            this.program_data_file_save_path = String.Format(@"{0}\{1}\{2}"
                , Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                , Application.CompanyName
                , Application.ProductName);

            // プローブ情報をハッシュテーブルに保存を行う
            this.set_probe_to_hashtable();

            // デフォルト値読み込み
            string defaultOffsetValueFileName = null;
            // Set only when the BVM offsets load on the second, true-flag attempt. The BVM XYZ
            // step checks it so the BVM model name is not appended a second time.
            bool defaultOffsetValueFileUseExperimentModeOffset = false;

            // OFFSET値が読み込み失敗した場合はエラー出して終了
            if (!this.load_offset_value_bvm(program_data_file_save_path, false))
            {
                // Second attempt with the flag set to true. It is reached only when the false-flag
                // load returns false.
                if (!this.load_offset_value_bvm(program_data_file_save_path, true))
                {
                    this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                    // Disposing the form and returning skips every later step, including the other
                    // offset groups, loadDefaultSettingData and the target menu setup. Every
                    // failure branch below does the same.
                    base.Dispose();
                    return;
                }
                else
                {
                    // The string is still null at this point, and += on a null string yields just
                    // the appended text. The list therefore starts with the BVM model name and no
                    // comma.
                    defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_BVM;
                    defaultOffsetValueFileUseExperimentModeOffset = true;
                }
            }

            // BVMのxyzのOFFSET値が読み込み失敗した場合はエラー出して終了
            if (!this.load_offset_value_bvm_xyz(program_data_file_save_path, false))
            {
                // The XYZ offsets use the same two-step attempt as the BVM offsets. Either step
                // failing twice stops construction.
                if (!this.load_offset_value_bvm_xyz(program_data_file_save_path, true))
                {
                    this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                    base.Dispose();
                    return;
                }
                else
                {
                    // If the BVM step already added the name, the XYZ fallback adds nothing.
                    // Otherwise the name is appended with no comma, which is correct because
                    // nothing has been recorded before this point.
                    if (defaultOffsetValueFileUseExperimentModeOffset == false)
                    {
                        defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_BVM;
                    }
                }
            }

            // When the init loader returns true, the two-step PVM load is skipped and no name is
            // recorded. The same pattern holds for the LMD, BVM X, PVM X, BVM HX and pvmxxx00
            // groups below.
            if (!this.load_offset_value_init_pvm(program_data_file_save_path))
            {
                // OFFSET値が読み込み失敗した場合はエラー出して終了
                if (!this.load_offset_value_pvm(program_data_file_save_path, false))
                {
                    if (!this.load_offset_value_pvm(program_data_file_save_path, true))
                    {
                        this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                        base.Dispose();
                        return;
                    }
                    else
                    {
                        // A comma goes in only when a name is already present. For example, if
                        // both BVM and PVM fall back, the string becomes the BVM name, a comma,
                        // then the PVM name.
                        if(defaultOffsetValueFileName == null)
                        {
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM;
                        }
                        else
                        {
                            defaultOffsetValueFileName += ",";
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM;
                        }
                        
                    }
                }
            }

            if (!this.load_offset_value_init_lmd(program_data_file_save_path))
            {
                // OFFSET値が読み込み失敗した場合はエラー出して終了
                if (!this.load_offset_value_lmd(program_data_file_save_path, false))
                {
                    if (!this.load_offset_value_lmd(program_data_file_save_path, true))
                    {
                        this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                        base.Dispose();
                        return;
                    }
                    else
                    {
                        // Same comma rule as the PVM group. If only LMD falls back, the string
                        // holds just the LMD model name.
                        if(defaultOffsetValueFileName == null)
                        {
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_LMD;
                        }
                        else
                        {
                            defaultOffsetValueFileName += ",";
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_LMD;
                        }

                    }
                }
            }

            if (!this.load_offset_value_init_bvmx(program_data_file_save_path))
            {
                // OFFSET値が読み込み失敗した場合はエラー出して終了
                if (!this.load_offset_value_bvmx(program_data_file_save_path, false))
                {
                    if (!this.load_offset_value_bvmx(program_data_file_save_path, true))
                    {
                        this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                        base.Dispose();
                        return;
                    }
                    else
                    {
                        // Same comma rule. If BVM, PVM and BVM X all fall back, the names are
                        // recorded in that order, separated by commas.
                        if (defaultOffsetValueFileName == null)
                        {
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_BVM_X;
                        }
                        else
                        {
                            defaultOffsetValueFileName += ",";
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_BVM_X;
                        }

                    }
                }
            }

            if (!this.load_offset_value_init_pvmx(program_data_file_save_path))
            {
                // OFFSET値が読み込み失敗した場合はエラー出して終了
                if (!this.load_offset_value_pvmx(program_data_file_save_path, false))
                {
                    if (!this.load_offset_value_pvmx(program_data_file_save_path, true))
                    {
                        this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                        base.Dispose();
                        return;
                    }
                    else
                    {
                        // Same comma rule for the PVM X model name.
                        if (defaultOffsetValueFileName == null)
                        {
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM_X;
                        }
                        else
                        {
                            defaultOffsetValueFileName += ",";
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM_X;
                        }

                    }
                }
            }

            if (!this.load_offset_value_init_bvmhx(program_data_file_save_path))
            {
                // OFFSET値が読み込み失敗した場合はエラー出して終了
                if (!this.load_offset_value_bvmhx(program_data_file_save_path, false))
                {
                    if (!this.load_offset_value_bvmhx(program_data_file_save_path, true))
                    {
                        this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                        base.Dispose();
                        return;
                    }
                    else
                    {
                        // Same comma rule for the BVM HX model name.
                        if (defaultOffsetValueFileName == null)
                        {
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_BVM_HX;
                        }
                        else
                        {
                            defaultOffsetValueFileName += ",";
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_BVM_HX;
                        }

                    }
                }
            }

            if (!this.load_offset_value_init_pvmxxx00(program_data_file_save_path))
            {
                // OFFSET値が読み込み失敗した場合はエラー出して終了
                if (!this.load_offset_value_pvmxxx00(program_data_file_save_path, false))
                {
                    if (!this.load_offset_value_pvmxxx00(program_data_file_save_path, true))
                    {
                        this.message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_LOAD_ERROR);
                        base.Dispose();
                        return; 
                    }
                    else
                    {
                        // This group records the X1800 name first, using the same comma rule as
                        // the other groups.
                        if (defaultOffsetValueFileName == null)
                        {
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM_X1800;
                        }
                        else
                        {
                            defaultOffsetValueFileName += ",";
                            defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM_X1800;
                        }

                        // One fallback in this group records three model names. After X1800, the
                        // X2400 and X3200 names are always added, each after a comma. If nothing
                        // was recorded before, the result is those three names joined by commas.
                        defaultOffsetValueFileName += ",";
                        defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM_X2400;
                        defaultOffsetValueFileName += ",";
                        defaultOffsetValueFileName += Properties.Resources.MONITOR_MODEL_PVM_X3200;
                    }
                }
            }

            // Reached only when every offset group has loaded through one of its loaders. The
            // target menu is set up after this call.
            this.loadDefaultSettingData();

            // ターゲットメニューの初期値を設定する
            this.setDefaultTargetMenuList();

            // デバックメニューを隠す
            debugDataToolStripMenuItem.Visible = false;
        }

    }
}
