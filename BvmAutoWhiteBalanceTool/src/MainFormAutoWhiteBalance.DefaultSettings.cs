/*
 * Loads adjustment settings for each monitor model and measuring instrument from a CSV file in the
 * program data folder into global_status and the form's measure_average fields. It also opens and
 * closes two debug log writers. The file is read strictly by position: each ReadLine call consumes
 * one row, and each row is either discarded or parsed into a fixed set of fields, so inserting or
 * removing a row shifts every later setting. Each parsed row gets separator conversion when
 * csv_split_point is ";", a split and a minimum column count check, plus a tag check on column 0
 * for the per-model rows. When the file is absent, hard-coded tolerances, zero loop counts and
 * averaging counts are set instead. loadDefaultSettingData turns on is_debug_file_write, the flag
 * both writer methods test, and close_matrix_debug_file expects the writers opened by
 * make_matrix_debug_file.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : System.Windows.Forms.Form
    {
    #region ファイル処理関数
    /////////////////////////////////////////////////////////////////////
    // 共通のファイル処理関数

    #region おまかせ調整用設定ファイルオブジェクト

    /// <summary>
    /// 決められたフォルダから、おまかせ調整の設定ファイルを読み取る
    /// </summary>
    private void loadDefaultSettingData()
    {
    // The flag is set on every call, whether or not the settings file exists, so a later
    // make_matrix_debug_file call opens the log writers unless the flag is cleared in between.
    global_status.is_debug_file_write = true;
    // The folder and file name are joined by plain string concatenation, so
    // program_data_file_save_path must already end with a directory separator, or
    // DefaultSettingFileName begin with one, for the path to point inside the folder.
    string csv_file_path = program_data_file_save_path + DefaultSettingFileName;

    // Only one branch runs. With the file present, any setting whose row is missing, too short or
    // carries another tag keeps the value it had before this call. The defaults in the else branch
    // are used only when the file does not exist at all.
    if (File.Exists(csv_file_path) == true)
    {
    // The reader is closed only at the end of this branch, after the last row; every ReadLine
    // below advances it by exactly one row.
    StreamReader csv_file_stream = new System.IO.StreamReader(csv_file_path);
    string csv_file_read_line = null;

    //how many power on
    csv_file_read_line = csv_file_stream.ReadLine();

    //how many time of gain adjustment
    csv_file_read_line = csv_file_stream.ReadLine();

    // Third row, BVM; the two rows before it are read and discarded. Rows three to twelve each
    // hold one model, in the fixed order BVM, PVM, LMD, PVM-A, LMD-A, BVM-X300, PVM-X550,
    // BVM-HX310, PVM-Xxx00, BVM-HXxx10.
    csv_file_read_line = csv_file_stream.ReadLine();
    string[] setting_string = null;

    // ReadLine returns null once the end of the file is reached, and every later ReadLine also
    // returns null, so a file cut short leaves all remaining settings unchanged.
    if (csv_file_read_line != null)
    {
    // With ";" as separator the row is expected in comma-separated, dot-decimal form and is
    // rewritten. Commas become semicolons first, then dots become commas, so "BVM,1.5,0.8" becomes
    // "BVM;1,5;0,8". Swapping the two Replace calls would turn the new decimal commas into
    // separators too. float.Parse and double.Parse use the current culture, so the rewritten
    // decimals parse as intended only where that culture uses a comma decimal mark.
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    // Only the first character of csv_split_point is used as the delimiter.
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    // A row with fewer than 14 columns is skipped silently; columns past index 13 are ignored.
    if (setting_string.Length >= 14)
    {
    // A row with a different tag in column 0 is skipped but still consumed, so the next block
    // reads the next row regardless.
    if (setting_string[0] == "BVM")
    {
    // Model row layout: column 1 feeds the init_matrix gain field, 2 the calc_matrix gain field, 3
    // the calc_matrix bias field, 4 and 5 gain_x and gain_y, 6 highlight, 7 and 8 bias_x and
    // bias_y, 9 lowlight and 10 gamma. The assignments are not in column order. A non-numeric or
    // empty field makes Parse throw FormatException, which is not caught here; fields already
    // assigned from this row keep their new values.
    this.global_status.bvm_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.bvm_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.bvm_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.bvm_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.bvm_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.bvm_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    // Column 12 holds the bias loop count and column 11 the gain loop count; the error loop count
    // is in column 13.
    this.global_status.bvm_adjust_roop_num_bias = int.Parse(setting_string[12]);
    this.global_status.bvm_adjust_roop_num_gain = int.Parse(setting_string[11]);
    this.global_status.bvm_error_roop_num = int.Parse(setting_string[13]);
    this.global_status.bvm_gamma = float.Parse(setting_string[10]);
    this.global_status.bvm_calc_matrix_value_bias = int.Parse(setting_string[3]);
    // For BVM both gain matrix values are parsed as float, so decimal text is accepted.
    this.global_status.bvm_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.bvm_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // The PVM row uses the same column positions, but column 9 (lowlight) is not read.
    if (setting_string[0] == "PVM")
    {
    this.global_status.pvm_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.pvm_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.pvm_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.pvm_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.pvm_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.pvm_adjust_roop_num_bias = int.Parse(setting_string[12]);
    this.global_status.pvm_adjust_roop_num_gain = int.Parse(setting_string[11]);
    this.global_status.pvm_error_roop_num = int.Parse(setting_string[13]);
    this.global_status.pvm_gamma = float.Parse(setting_string[10]);
    this.global_status.pvm_calc_matrix_value_bias = int.Parse(setting_string[3]);
    // For PVM the two gain matrix columns go through int.Parse, so they must hold whole numbers;
    // decimal text such as "1,5" throws FormatException.
    this.global_status.pvm_init_matrix_val_gain = int.Parse(setting_string[1]);
    this.global_status.pvm_calc_matrix_val_gain = int.Parse(setting_string[2]);

    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // LMD follows the PVM variant: no lowlight, and integer gain matrix values in columns 1 and 2.
    if (setting_string[0] == "LMD")
    {
    this.global_status.lmd_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.lmd_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.lmd_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.lmd_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.lmd_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.lmd_adjust_roop_num_bias = int.Parse(setting_string[12]);
    this.global_status.lmd_adjust_roop_num_gain = int.Parse(setting_string[11]);
    this.global_status.lmd_error_roop_num = int.Parse(setting_string[13]);
    this.global_status.lmd_gamma = float.Parse(setting_string[10]);
    this.global_status.lmd_calc_matrix_value_bias = int.Parse(setting_string[3]);
    this.global_status.lmd_init_matrix_val_gain = int.Parse(setting_string[1]);
    this.global_status.lmd_calc_matrix_val_gain = int.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // PVM-A uses the full BVM layout, including lowlight and float gain matrix values; Int32.Parse
    // is the same method as int.Parse.
    if (setting_string[0] == "PVM-A")
    {
    this.global_status.pvma_accuracy_adjustment.bias_x = Int32.Parse(setting_string[7]);
    this.global_status.pvma_accuracy_adjustment.bias_y = Int32.Parse(setting_string[8]);
    this.global_status.pvma_accuracy_adjustment.gain_x = Int32.Parse(setting_string[4]);
    this.global_status.pvma_accuracy_adjustment.gain_y = Int32.Parse(setting_string[5]);
    this.global_status.pvma_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.pvma_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.pvma_adjust_roop_num_bias = Int32.Parse(setting_string[12]);
    this.global_status.pvma_adjust_roop_num_gain = Int32.Parse(setting_string[11]);
    this.global_status.pvma_error_roop_num = Int32.Parse(setting_string[13]);
    this.global_status.pvma_gamma = float.Parse(setting_string[10]);
    this.global_status.pvma_calc_matrix_value_bias = Int32.Parse(setting_string[3]);
    // Only PVM-A also copies its bias matrix value into pvma_resolutions, so after a successful
    // read that object holds the same value as global_status.
    this.global_status.pvma_resolutions.calc_matrix_value_bias_from_setting_csv =
    this.global_status.pvma_calc_matrix_value_bias;
    this.global_status.pvma_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.pvma_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();

    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // LMD-A reads lowlight and float gain matrix values like BVM, unlike LMD.
    if (setting_string[0] == "LMD-A")
    {
    this.global_status.lmda_accuracy_adjustment.bias_x = Int32.Parse(setting_string[7]);
    this.global_status.lmda_accuracy_adjustment.bias_y = Int32.Parse(setting_string[8]);
    this.global_status.lmda_accuracy_adjustment.gain_x = Int32.Parse(setting_string[4]);
    this.global_status.lmda_accuracy_adjustment.gain_y = Int32.Parse(setting_string[5]);
    this.global_status.lmda_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.lmda_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.lmda_adjust_roop_num_bias = Int32.Parse(setting_string[12]);
    this.global_status.lmda_adjust_roop_num_gain = Int32.Parse(setting_string[11]);
    this.global_status.lmda_error_roop_num = Int32.Parse(setting_string[13]);
    this.global_status.lmda_gamma = float.Parse(setting_string[10]);
    this.global_status.lmda_calc_matrix_value_bias = Int32.Parse(setting_string[3]);
    this.global_status.lmda_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.lmda_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // From BVM-X300 on, the field names use "loop" instead of "roop", but the column mapping is
    // unchanged.
    if (setting_string[0] == "BVM-X300")
    {
    this.global_status.bvmx_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.bvmx_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.bvmx_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.bvmx_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.bvmx_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.bvmx_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.bvmx_adjust_loop_num_bias = int.Parse(setting_string[12]);
    this.global_status.bvmx_adjust_loop_num_gain = int.Parse(setting_string[11]);
    this.global_status.bvmx_error_loop_num = int.Parse(setting_string[13]);
    this.global_status.bvmx_gamma = float.Parse(setting_string[10]);
    this.global_status.bvmx_calc_matrix_value_bias = int.Parse(setting_string[3]);
    this.global_status.bvmx_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.bvmx_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // PVM-X550 uses the full layout, with lowlight and float gain matrix values.
    if (setting_string[0] == "PVM-X550")
    {
    this.global_status.pvmx_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.pvmx_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.pvmx_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.pvmx_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.pvmx_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.pvmx_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.pvmx_adjust_loop_num_bias = int.Parse(setting_string[12]);
    this.global_status.pvmx_adjust_loop_num_gain = int.Parse(setting_string[11]);
    this.global_status.pvmx_error_loop_num = int.Parse(setting_string[13]);
    this.global_status.pvmx_gamma = float.Parse(setting_string[10]);
    this.global_status.pvmx_calc_matrix_value_bias = int.Parse(setting_string[3]);
    this.global_status.pvmx_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.pvmx_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // BVM-HX310, full layout.
    if (setting_string[0] == "BVM-HX310")
    {
    this.global_status.bvmhx_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.bvmhx_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.bvmhx_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.bvmhx_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.bvmhx_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.bvmhx_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.bvmhx_adjust_loop_num_bias = int.Parse(setting_string[12]);
    this.global_status.bvmhx_adjust_loop_num_gain = int.Parse(setting_string[11]);
    this.global_status.bvmhx_error_loop_num = int.Parse(setting_string[13]);
    this.global_status.bvmhx_gamma = float.Parse(setting_string[10]);
    this.global_status.bvmhx_calc_matrix_value_bias = int.Parse(setting_string[3]);
    this.global_status.bvmhx_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.bvmhx_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // PVM-Xxx00, full layout.
    if (setting_string[0] == "PVM-Xxx00")
    {
    this.global_status.pvmxxx00_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.pvmxxx00_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.pvmxxx00_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.pvmxxx00_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.pvmxxx00_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.pvmxxx00_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.pvmxxx00_adjust_loop_num_bias = int.Parse(setting_string[12]);
    this.global_status.pvmxxx00_adjust_loop_num_gain = int.Parse(setting_string[11]);
    this.global_status.pvmxxx00_error_loop_num = int.Parse(setting_string[13]);
    this.global_status.pvmxxx00_gamma = float.Parse(setting_string[10]);
    this.global_status.pvmxxx00_calc_matrix_value_bias = int.Parse(setting_string[3]);
    this.global_status.pvmxxx00_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.pvmxxx00_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    csv_file_read_line = csv_file_stream.ReadLine();
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 14)
    {
    // BVM-HXxx10, the last model row; the row after it is read and discarded.
    if (setting_string[0] == "BVM-HXxx10")
    {
    this.global_status.bvmhxxx10_accuracy_adjustment.bias_x = int.Parse(setting_string[7]);
    this.global_status.bvmhxxx10_accuracy_adjustment.bias_y = int.Parse(setting_string[8]);
    this.global_status.bvmhxxx10_accuracy_adjustment.gain_x = int.Parse(setting_string[4]);
    this.global_status.bvmhxxx10_accuracy_adjustment.gain_y = int.Parse(setting_string[5]);
    this.global_status.bvmhxxx10_accuracy_adjustment.highlight = float.Parse(setting_string[6]);
    this.global_status.bvmhxxx10_accuracy_adjustment.lowlight = float.Parse(setting_string[9]);
    this.global_status.bvmhxxx10_adjust_loop_num_bias = int.Parse(setting_string[12]);
    this.global_status.bvmhxxx10_adjust_loop_num_gain = int.Parse(setting_string[11]);
    this.global_status.bvmhxxx10_error_loop_num = int.Parse(setting_string[13]);
    this.global_status.bvmhxxx10_gamma = float.Parse(setting_string[10]);
    this.global_status.bvmhxxx10_calc_matrix_value_bias = int.Parse(setting_string[3]);
    this.global_status.bvmhxxx10_init_matrix_value_gain = float.Parse(setting_string[1]);
    this.global_status.bvmhxxx10_calc_matrix_value_gain = float.Parse(setting_string[2]);
    }
    }
    }

    //追加モデル（まだ詳細仕様未定）
    csv_file_read_line = csv_file_stream.ReadLine();
    //PVM2555

    csv_file_read_line = csv_file_stream.ReadLine();
    //can setting file get data device average number
    if (csv_file_read_line != null)
    {
    // Fourteenth row: averaging counts per instrument, read after the thirteenth row is discarded.
    // The comma/dot rewrite is applied here too, although all ten columns are parsed as integers.
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    // The row needs at least ten columns; a shorter row leaves every averaging count unchanged,
    // not just the missing ones.
    if (setting_string.Length >= 10)
    {
    //setting_string[0] = measure_average_i1
    this.measure_average_i1 = Int32.Parse(setting_string[0]);
    //setting_string[1] = measure_average_ca210
    this.measure_average_ca210 = Int32.Parse(setting_string[1]);
    //setting_string[2] = measure_average_ca310
    this.measure_average_ca310 = Int32.Parse(setting_string[2]);
    //setting_string[3] = measure_average_ca410
    this.measure_average_ca410 = Int32.Parse(setting_string[3]);
    //setting_string[4] = measure_average_pm5639
    this.measure_average_pm5639 = Int32.Parse(setting_string[4]);
    //setting_string[5] = measure_average_k10
    this.measure_average_k10 = Int32.Parse(setting_string[5]);

    // Columns 6 to 8 continue the instrument list: specbos1211, spectraval1501_1511 and
    // pr_670_655.
    this.measure_average_specbos1211 = Int32.Parse(setting_string[6]);
    this.measure_average_spectraval1501_1511 = Int32.Parse(setting_string[7]);
    this.measure_average_pr_670_655 = Int32.Parse(setting_string[8]);

    // Column 9, the last of the ten.
    measure_average_cr_250 = Int32.Parse(setting_string[9]);
    }

    }
    //PVMA
    csv_file_read_line = csv_file_stream.ReadLine();


    //---------------- from software_ver_0.0.29

    //for ca measure wait time
    csv_file_read_line = csv_file_stream.ReadLine();
    // Sixteenth row (the fifteenth is discarded): ten wait times in column order. Column 0 is the
    // shared PVM/LMD signal change wait and column 1 the shared PVM/LMD measure wait. Columns 2 to
    // 9 hold one measure wait per model, from BVM to BVM-HXxx10. None of these are set in the else
    // branch.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 10)
    {
    this.global_status.pvm_lmd_signal_change_wait_msec = Int32.Parse(setting_string[0]);
    this.global_status.pvm_lmd_measure_wait_msec = Int32.Parse(setting_string[1]);
    this.global_status.bvm_measure_wait_msec = Int32.Parse(setting_string[2]);
    this.global_status.pvma_measure_wait_msec = Int32.Parse(setting_string[3]);
    this.global_status.lmda_measure_wait_msec = Int32.Parse(setting_string[4]);
    this.global_status.bvmx_measure_wait_msec = Int32.Parse(setting_string[5]);
    this.global_status.pvmx_measure_wait_msec = Int32.Parse(setting_string[6]);
    this.global_status.bvmhx_measure_wait_msec = Int32.Parse(setting_string[7]);
    this.global_status.pvmxxx00_measure_wait_msec = Int32.Parse(setting_string[8]);
    this.global_status.bvmhxxx10_measure_wait_msec = Int32.Parse(setting_string[9]);
    }
    }
    // The seventeenth row is discarded. From here on the file alternates: one discarded row, then
    // one data row.
    csv_file_read_line = csv_file_stream.ReadLine();


    //from part1
    csv_file_read_line = csv_file_stream.ReadLine();
    // Eighteenth row: finish thresholds and contrast factors for BVM, PVM and LMD in three groups
    // of four columns (gain threshold, bias threshold, contrast high, contrast low), parsed as
    // double. Group n starts at column 4n, so the PVM group occupies columns 4 to 7.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    // All 12 columns are required. These rows carry no model tag, so the model they configure
    // depends only on their position.
    if (setting_string.Length >= 12)
    {
    this.global_status.bvm_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.bvm_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.bvm_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.bvm_contrast_factor_low = double.Parse(setting_string[3]);
    this.global_status.pvm_finish_threshold_gain = double.Parse(setting_string[4]);
    this.global_status.pvm_finish_threshold_bias = double.Parse(setting_string[5]);
    this.global_status.pvm_contrast_factor_high = double.Parse(setting_string[6]);
    this.global_status.pvm_contrast_factor_low = double.Parse(setting_string[7]);
    this.global_status.lmd_finish_threshold_gain = double.Parse(setting_string[8]);
    this.global_status.lmd_finish_threshold_bias = double.Parse(setting_string[9]);
    this.global_status.lmd_contrast_factor_high = double.Parse(setting_string[10]);
    this.global_status.lmd_contrast_factor_low = double.Parse(setting_string[11]);
    }
    }

    // The nineteenth row is discarded.
    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Twentieth row: integer tight and loose thresholds and the gain/bias error counter, in
    // columns 0 to 2 for PVM and 3 to 5 for LMD.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 6)
    {
    this.global_status.pvm_threshold_tight = int.Parse(setting_string[0]);
    this.global_status.pvm_threshold_loose = int.Parse(setting_string[1]);
    this.global_status.pvm_gain_bias_error_counter = int.Parse(setting_string[2]);
    this.global_status.lmd_threshold_tight = int.Parse(setting_string[3]);
    this.global_status.lmd_threshold_loose = int.Parse(setting_string[4]);
    this.global_status.lmd_gain_bias_error_counter = int.Parse(setting_string[5]);
    }
    }


    // The twenty-first row is discarded.
    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Twenty-second row: PVM-A has only the four double values; its tight and loose thresholds and
    // error counter are not read from the file.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 4)
    {
    this.global_status.pvma_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.pvma_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.pvma_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.pvma_contrast_factor_low = double.Parse(setting_string[3]);
    }
    }


    // The twenty-third row is discarded.
    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Twenty-fourth row: LMD-A puts both kinds in one row, the four double values in columns 0 to
    // 3 followed by the three integers, hence the 7-column minimum.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 7)
    {
    this.global_status.lmda_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.lmda_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.lmda_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.lmda_contrast_factor_low = double.Parse(setting_string[3]);
    this.global_status.lmda_threshold_tight = int.Parse(setting_string[4]);
    this.global_status.lmda_threshold_loose = int.Parse(setting_string[5]);
    this.global_status.lmda_gain_bias_error_counter = int.Parse(setting_string[6]);
    }
    }

    // The twenty-fifth row is discarded.
    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Twenty-sixth row: BVM-X300, with the same four-column double layout as the PVM-A row.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 4)
    {
    this.global_status.bvmx_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.bvmx_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.bvmx_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.bvmx_contrast_factor_low = double.Parse(setting_string[3]);
    }

    }


    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Twenty-eighth row: PVM-X550, same layout.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 4)
    {
    this.global_status.pvmx_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.pvmx_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.pvmx_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.pvmx_contrast_factor_low = double.Parse(setting_string[3]);
    }

    }

    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();

    // Thirtieth row: BVM-HX310, same layout.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 4)
    {
    this.global_status.bvmhx_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.bvmhx_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.bvmhx_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.bvmhx_contrast_factor_low = double.Parse(setting_string[3]);
    }

    }

    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Thirty-second row: PVM-Xxx00, same layout.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 4)
    {
    this.global_status.pvmxxx00_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.pvmxxx00_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.pvmxxx00_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.pvmxxx00_contrast_factor_low = double.Parse(setting_string[3]);
    }

    }

    csv_file_read_line = csv_file_stream.ReadLine();

    csv_file_read_line = csv_file_stream.ReadLine();
    // Thirty-fourth and last row read: BVM-HXxx10. Anything after it in the file is ignored.
    if (csv_file_read_line != null)
    {
    if (this.csv_split_point == ";")
    {
    csv_file_read_line = csv_file_read_line.Replace(',', ';');
    csv_file_read_line = csv_file_read_line.Replace('.', ',');
    }
    setting_string = csv_file_read_line.Split(this.csv_split_point[0]);
    if (setting_string.Length >= 4)
    {
    this.global_status.bvmhxxx10_finish_threshold_gain = double.Parse(setting_string[0]);
    this.global_status.bvmhxxx10_finish_threshold_bias = double.Parse(setting_string[1]);
    this.global_status.bvmhxxx10_contrast_factor_high = double.Parse(setting_string[2]);
    this.global_status.bvmhxxx10_contrast_factor_low = double.Parse(setting_string[3]);
    }

    }


    //---------------- ----------------

    csv_file_stream.Close();
    }
    else
    {
    // Without a file, every model's gain and bias loop counts are zeroed. The error loop counts,
    // gamma, matrix values, wait times and thresholds are not touched and keep their prior values.
    this.global_status.bvm_adjust_roop_num_gain = 0;
    this.global_status.bvm_adjust_roop_num_bias = 0;
    this.global_status.pvm_adjust_roop_num_gain = 0;
    this.global_status.pvm_adjust_roop_num_bias = 0;
    this.global_status.lmd_adjust_roop_num_gain = 0;
    this.global_status.lmd_adjust_roop_num_bias = 0;
    this.global_status.pvma_adjust_roop_num_gain = 0;
    this.global_status.pvma_adjust_roop_num_bias = 0;
    this.global_status.lmda_adjust_roop_num_gain = 0;
    this.global_status.lmda_adjust_roop_num_bias = 0;
    this.global_status.bvmx_adjust_loop_num_gain = 0;
    this.global_status.bvmx_adjust_loop_num_bias = 0;
    this.global_status.pvmx_adjust_loop_num_gain = 0;
    this.global_status.pvmx_adjust_loop_num_bias = 0;
    this.global_status.bvmhx_adjust_loop_num_gain = 0;
    this.global_status.bvmhx_adjust_loop_num_bias = 0;
    this.global_status.pvmxxx00_adjust_loop_num_gain = 0;
    this.global_status.pvmxxx00_adjust_loop_num_bias = 0;
    this.global_status.bvmhxxx10_adjust_loop_num_gain = 0;
    this.global_status.bvmhxxx10_adjust_loop_num_bias = 0;

    // BVM default: highlight 1.0, lowlight 0 and all four x/y tolerances 14. PVM-A, BVM-X300,
    // PVM-X550, BVM-HX310, PVM-Xxx00 and BVM-HXxx10 get the same values below.
    this.global_status.bvm_accuracy_adjustment.highlight = 1.0F;
    this.global_status.bvm_accuracy_adjustment.lowlight = 0;
    this.global_status.bvm_accuracy_adjustment.bias_x = 14;
    this.global_status.bvm_accuracy_adjustment.bias_y = 14;
    this.global_status.bvm_accuracy_adjustment.gain_x = 14;
    this.global_status.bvm_accuracy_adjustment.gain_y = 14;


    // The PVM defaults set highlight and the four tolerances but not lowlight, which keeps its
    // prior value; LMD below does the same.
    this.global_status.pvm_accuracy_adjustment.highlight = 3.4F;
    this.global_status.pvm_accuracy_adjustment.bias_x = 34;
    this.global_status.pvm_accuracy_adjustment.bias_y = 34;
    this.global_status.pvm_accuracy_adjustment.gain_x = 34;
    this.global_status.pvm_accuracy_adjustment.gain_y = 34;


    this.global_status.lmd_accuracy_adjustment.highlight = 5.4F;
    this.global_status.lmd_accuracy_adjustment.bias_x = 54;
    this.global_status.lmd_accuracy_adjustment.bias_y = 54;
    this.global_status.lmd_accuracy_adjustment.gain_x = 54;
    this.global_status.lmd_accuracy_adjustment.gain_y = 54;


    this.global_status.pvma_accuracy_adjustment.highlight = 1.0F;
    this.global_status.pvma_accuracy_adjustment.lowlight = 0;
    this.global_status.pvma_accuracy_adjustment.bias_x = 14;
    this.global_status.pvma_accuracy_adjustment.bias_y = 14;
    this.global_status.pvma_accuracy_adjustment.gain_x = 14;
    this.global_status.pvma_accuracy_adjustment.gain_y = 14;

    // LMD-A takes the LMD values and also sets lowlight to 0.
    this.global_status.lmda_accuracy_adjustment.highlight = 5.4F;
    this.global_status.lmda_accuracy_adjustment.lowlight = 0;
    this.global_status.lmda_accuracy_adjustment.bias_x = 54;
    this.global_status.lmda_accuracy_adjustment.bias_y = 54;
    this.global_status.lmda_accuracy_adjustment.gain_x = 54;
    this.global_status.lmda_accuracy_adjustment.gain_y = 54;

    this.global_status.bvmx_accuracy_adjustment.highlight = 1.0F;
    this.global_status.bvmx_accuracy_adjustment.lowlight = 0;
    this.global_status.bvmx_accuracy_adjustment.bias_x = 14;
    this.global_status.bvmx_accuracy_adjustment.bias_y = 14;
    this.global_status.bvmx_accuracy_adjustment.gain_x = 14;
    this.global_status.bvmx_accuracy_adjustment.gain_y = 14;

    this.global_status.pvmx_accuracy_adjustment.highlight = 1.0F;
    this.global_status.pvmx_accuracy_adjustment.lowlight = 0;
    this.global_status.pvmx_accuracy_adjustment.bias_x = 14;
    this.global_status.pvmx_accuracy_adjustment.bias_y = 14;
    this.global_status.pvmx_accuracy_adjustment.gain_x = 14;
    this.global_status.pvmx_accuracy_adjustment.gain_y = 14;

    this.global_status.bvmhx_accuracy_adjustment.highlight = 1.0F;
    this.global_status.bvmhx_accuracy_adjustment.lowlight = 0;
    this.global_status.bvmhx_accuracy_adjustment.bias_x = 14;
    this.global_status.bvmhx_accuracy_adjustment.bias_y = 14;
    this.global_status.bvmhx_accuracy_adjustment.gain_x = 14;
    this.global_status.bvmhx_accuracy_adjustment.gain_y = 14;

    this.global_status.pvmxxx00_accuracy_adjustment.highlight = 1.0F;
    this.global_status.pvmxxx00_accuracy_adjustment.lowlight = 0;
    this.global_status.pvmxxx00_accuracy_adjustment.bias_x = 14;
    this.global_status.pvmxxx00_accuracy_adjustment.bias_y = 14;
    this.global_status.pvmxxx00_accuracy_adjustment.gain_x = 14;
    this.global_status.pvmxxx00_accuracy_adjustment.gain_y = 14;

    this.global_status.bvmhxxx10_accuracy_adjustment.highlight = 1.0F;
    this.global_status.bvmhxxx10_accuracy_adjustment.lowlight = 0;
    this.global_status.bvmhxxx10_accuracy_adjustment.bias_x = 14;
    this.global_status.bvmhxxx10_accuracy_adjustment.bias_y = 14;
    this.global_status.bvmhxxx10_accuracy_adjustment.gain_x = 14;
    this.global_status.bvmhxxx10_accuracy_adjustment.gain_y = 14;

    // Averaging count defaults are 1 for every instrument except pm5639 and k10, which get 3.
    this.measure_average_i1 = 1;
    this.measure_average_ca210 = 1;
    this.measure_average_ca310 = 1;
    this.measure_average_ca410 = 1;
    this.measure_average_pm5639 = 3;
    this.measure_average_k10 = 3;

    this.measure_average_specbos1211 = 1;
    this.measure_average_spectraval1501_1511 = 1;
    this.measure_average_pr_670_655 = 1;

    measure_average_cr_250 = 1;
    }
    }
    #endregion

    #region おまかせ調整用ログファイルオブジェクト

    /// <summary>
    /// それぞれのファイルライター
    /// </summary>
    private void make_matrix_debug_file()
    {
    // The writers are created only while the debug flag is true; otherwise both writer fields keep
    // what they held before.
    if (this.global_status.is_debug_file_write)
    {
    //計算過程をファイルに書く
    string save_matrix_calculation_file = this.program_data_file_save_path + ADJUST_LOG_FILE;
    // The calculation writer goes to ADJUST_LOG_FILE and the data writer to MAKE_MATRIX_LOG_FILE.
    // Both sit in the same folder as the settings file and use the same plain concatenation.
    string save_matrix_comit_file = this.program_data_file_save_path + MAKE_MATRIX_LOG_FILE;

    // StreamWriter(string) creates the file or overwrites an existing one, so each call starts
    // both logs empty. It throws if the folder does not exist or the file is in use.
    this.global_status.matrix_writer = new System.IO.StreamWriter(save_matrix_calculation_file);
    this.global_status.matrix_data_writer = new System.IO.StreamWriter(save_matrix_comit_file);
    }
    }

    /// <summary>
    /// それぞれのファイルを閉じる
    /// </summary>
    private void close_matrix_debug_file()
    {
    // This expects make_matrix_debug_file to have opened both writers under the same flag. If the
    // flag was turned on only after that method ran, the writer fields hold whatever they held
    // before.
    if (this.global_status.is_debug_file_write)
    {
    // Close flushes buffered text to the file before releasing it, so earlier log writes may only
    // reach disk here. An exception from this call is not caught and skips closing the second
    // writer.
    this.global_status.matrix_writer.Close();
    //<<< work-around ExceptionAdjustmentValue(-1)
    try
    {
    // Only the data writer's Close is guarded. A failure there is reported by its message on the
    // console, and the method then returns normally.
    this.global_status.matrix_data_writer.Close();
    }
    catch (Exception e)
    {
    Console.WriteLine(e.Message);
    }
    //--- work-around ExceptionAdjustmentValue(-1)
    }
    }

    #endregion

    #endregion
    }
}
