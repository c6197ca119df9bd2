/*
 * Builds the probe name lookups and loads probe correction values from delimited text files for
 * six monitor families: BVM, BVM XYZ, PVM, LMD, BVMX and PVMX. Each family gets a four-dimensional
 * double table indexed by device type, probe, color and a boost/offset slot. Each loader chooses
 * the default or custom file, reads every line, rebuilds that family's device-type lookup from the
 * first line, then calls its make_ method, which allocates the table and has its set_ method fill
 * it from the third line on. The init_ loaders first append default rows that the custom file
 * lacks. set_probe_to_hashtable must run before any loader, because probe_list sizes every table
 * and resolves each row's probe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;

using System.Windows.Forms;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class MainFormAutoWhiteBalance : System.Windows.Forms.Form
    {
        //-------------------------------------------------
        // 初期化
        //-------------------------------------------------
        #region 初期化
        /// <summary>
        /// Probe情報をハッシュテーブルと配列に登録
        /// </summary>
        private void set_probe_to_hashtable()
        {
            //ハッシュテーブル
            probe_list = new Hashtable();
            // Each probe name maps to its position 0 to 9. That value becomes the second index of
            // every offset table, and probe_list.Count sizes that dimension. Hashtable.Add throws
            // ArgumentException on a duplicate key, so the ten resource strings must all differ.
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_i1_PRO_PRO2, 0);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_CA210, 1);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_CA310, 2);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_CA410, 3);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_PM5639, 4);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_K10_A, 5);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_SPECBOS1211, 6);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_SPECTRAVAL1501_1511, 7);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_PR670_PR655, 8);
            probe_list.Add(Properties.Resources.MAIN_FORM_PROBE_CR250, 9);

            //配列
            probe_array = new ArrayList();
            // Holds the same names in the same order as probe_list, so probe_array[i] gives back
            // the name whose probe_list value is i. For example, the fourth entry added here is
            // the name that maps to 3. Reordering one list without the other breaks that round
            // trip.
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_i1_PRO_PRO2);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_CA210);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_CA310);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_CA410);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_PM5639);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_K10_A);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_SPECBOS1211);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_SPECTRAVAL1501_1511);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_PR670_PR655);
            probe_array.Add(Properties.Resources.MAIN_FORM_PROBE_CR250);
        }
        //-------------------------
        // オフセット値 データ読込み
        //-------------------------
        #region Offset値データ読込み
        /// <summary>
        /// 機種名の表示を修正
        /// OEMが、端子を伏せるために、機種名の先頭からPVMを抜いて登録して行っている。
        /// それを元の機種名に修正
        /// </summary>
        /// <param name="name"></param>
        private string convert_device_type_name(string name)
        {
            // Only the exact, case-sensitive string "PVM-X" is rewritten, to "PVM-X550"; every
            // other name comes back unchanged. Every loader passes each non-empty header cell
            // through here, so the converted name is the key stored in the device lookups.
            string x = name;
            if (name == "PVM-X")
            {//PVM-Xは、端子を伏せていないのでPVM-X550とする
                x = "PVM-X550";
            }
            return x;
        }
        /// <summary>
        /// プローブ補正値を読込む BVM用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_bvm(string folder_path ,bool is_default_data_load)
        {
            // folder_path and the file-name constant are joined by plain concatenation, so any
            // directory separator must already be at the end of folder_path or at the start of the
            // constant. A true is_default_data_load picks the default file and false picks the
            // custom file.
            string file_path;
            if (is_default_data_load)
            {//デフォルトデータ
                file_path = folder_path + DEFAULT_BVM_OFFSET_FILE_NAME;
            }
            else
            {//カスタムデータ
                file_path = folder_path + BVM_OFFSET_FILE_NAME;
            }
            // Holds every line of the file in file order. Index 0 is the device header, index 1 is
            // never read by set_offset_value_bvm, and data rows start at index 2.
            ArrayList array_list = new ArrayList();
            // A missing file falls through to return false without touching any field, so the
            // previous BVM device lookup and table stay in place.
            if (File.Exists(file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                // ReadLine strips line terminators and returns null at end of file. StreamReader
                // with no encoding argument reads UTF-8 and honours a byte order mark if present.
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    // In ';' mode each comma becomes the column separator and each dot becomes a
                    // comma, so "P,C,1.5,0.2" turns into "P;C;1,5;0,2". The order matters:
                    // swapping dots first would create commas that the second Replace then turned
                    // into semicolons. float.TryParse without a format provider uses the current
                    // culture, so the rewritten numbers parse only where that culture uses a comma
                    // decimal mark. Names holding '.' or ',' are rewritten too and no longer match
                    // their lookup keys.
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',',';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    array_list.Add(lineStr);
                }
                // The whole file is buffered before the reader is closed, so every later step
                // works only on array_list.
                sr.Close();

                // bvm_device_type_list maps a device name to its first-dimension index in
                // bvm_offset_list, and bvm_device_type_array maps the index back to the name. Both
                // are rebuilt from scratch, so names from an earlier load do not survive.
                bvm_device_type_list = new Hashtable();
                bvm_device_type_array = new ArrayList();
                // The file must have at least one line, or array_list[0] throws
                // ArgumentOutOfRangeException. Only the first character of csv_split_point is used
                // as the separator, while the ';' check above compares the whole string.
                string[] device_type_array = array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    // Empty cells are skipped and the index counts only named cells, so devices
                    // are numbered by order, not by column. A header ",,A,,B," gives A=0 and B=1,
                    // and A's pair must then sit in cells 2 and 3 of each data row, B's in cells 4
                    // and 5. Two names that are equal after conversion, such as "PVM-X" and
                    // "PVM-X550", make Hashtable.Add throw ArgumentException.
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        bvm_device_type_array.Add(device_type);
                        bvm_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                // False here means a value cell failed to parse. By then the device lookups
                // already describe this file, and bvm_offset_list holds only the rows read before
                // the failure.
                if (!make_offset_value_bvm(array_list))
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// プローブ補正値を読込む BVM用　XYZ
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_bvm_xyz(string folder_path, bool is_default_data_load)
        {
            // Uses the same selection and reading as load_offset_value_bvm, but with the XYZ file
            // names and the bvm_xyz_ lookups and table. The plain BVM data loaded earlier is left
            // as it is.
            string file_path;
            if (is_default_data_load)
            {//デフォルトデータ
                file_path = folder_path + DEFAULT_BVM_XYZ_OFFSET_FILE_NAME;
            }
            else
            {//カスタムデータ
                file_path = folder_path + BVM_XYZ_OFFSET_FILE_NAME;
            }
            ArrayList array_list = new ArrayList();
            // A missing XYZ file returns false and leaves every bvm_xyz_ field unchanged.
            if (File.Exists(file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    array_list.Add(lineStr);
                }
                sr.Close();

                // The XYZ device lookups are independent of the plain BVM ones. The same device
                // gets a different index in each if the two headers list devices in different
                // orders.
                bvm_xyz_device_type_list = new Hashtable();
                bvm_xyz_device_type_array = new ArrayList();
                string[] device_type_array = array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        bvm_xyz_device_type_array.Add(device_type);
                        bvm_xyz_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                // Allocates and fills bvm_xyz_offset_list. On false, the XYZ lookups already
                // reflect this file.
                if (!make_offset_value_bvm_xyz(array_list))
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 補正値テーブルを作成する BVM用
        /// </summary>
        /// <param name="array_list"></param>
        private bool make_offset_value_bvm(ArrayList array_list)
        {
            // The table shape is [device, probe, color, 2], where slot 0 is the boost and slot 1
            // the offset. With 3 header devices and 10 probes it holds 3 × 10 ×
            // DefaultColorListBVM.Length × 2 doubles, all starting at 0.0. A probe and color pair
            // with no row in the file keeps 0.0 in both slots. The caller must already have
            // rebuilt bvm_device_type_list.
            bvm_offset_list = new double[bvm_device_type_list.Count, probe_list.Count, DefaultColorListBVM.Length, 2];
            if (!set_offset_value_bvm(array_list, bvm_device_type_list.Count)) return false;
            return true;
        }
        /// <summary>
        /// 補正値テーブルを作成する BVM用 XYZ
        /// </summary>
        /// <param name="array_list"></param>
        private bool make_offset_value_bvm_xyz(ArrayList array_list)
        {
            // Same shape as the BVM table, with the color dimension sized by
            // DefaultColorListBVMXYZ.Length. Every color index that set_offset_value_bvm_xyz gets
            // from bvm_xyz_default_color_list must stay below that length.
            bvm_xyz_offset_list = new double[bvm_xyz_device_type_list.Count, probe_list.Count, DefaultColorListBVMXYZ.Length, 2];
            if (!set_offset_value_bvm_xyz(array_list, bvm_xyz_device_type_list.Count)) return false;
            return true;
        }
        /// <summary>
        /// ラベルのProcde名が変更されていたら、オフセット値のProcde名も変更する
        /// </summary>
        /// <param name="array_list">オフセットデータのリスト</param>
        /// <param name="new_probe_name">新しいProcde名</param>
        /// <param name="old_probe_name">以前のProcde名</param>
        /// <returns></returns>
        private bool conv_old_name_offset_value(ref ArrayList array_list,string new_probe_name,string old_probe_name)
        {
            int probe_num = int.Parse(probe_list[new_probe_name].ToString());
            string[] str_array = array_list[probe_num + 2].ToString().Split(csv_split_point[0]);
            // Only the first cell is compared, by exact case-sensitive equality. A mismatch
            // returns false and leaves the list untouched.
            if (old_probe_name == str_array[0])
            {
                string write_str = null;
                str_array[0] = new_probe_name;
                // Rejoins the cells with the first character of csv_split_point between them and
                // none after the last. For example, "Old;C;1,5" with new name "New" becomes
                // "New;C;1,5", and the other cells keep their text.
                for (int i = 0; i < str_array.Length; i++)
                {
                    if (str_array.Length - 1 == i)
                    {
                        write_str += str_array[i];
                    }
                    else
                    {
                        write_str += str_array[i] + csv_split_point[0];
                    }
                }
                if (write_str != null)
                {
                    // The edit changes only the in-memory line list passed in; nothing is written
                    // to disk here.
                    array_list[probe_num + 2] = write_str;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// オフセット値を配列に登録 BVM用
        /// </summary>
        /// <param name="array_list"></param>
        /// <param name="bvm_device_type_num"></param>
        private bool set_offset_value_bvm(ArrayList array_list, int bvm_device_type_num)
        {
            for (int i = 2; i < array_list.Count; i++)
            {
                string[] split_array = array_list[i].ToString().Split(csv_split_point[0]);

                // A row needs two leading cells plus two per device. With 3 devices that is 8
                // cells, indexes 0 to 7, and the highest index read is (2 × 2) + 3 = 7. Shorter
                // rows, blank lines included, are skipped silently rather than failing the load.
                if (split_array.Length < (bvm_device_type_num * 2) + 2)
                {
                    continue;
                }
                string probe_name = split_array[0];
                string color_name = split_array[1];

                int probe_index = 0;
                int color_index = 0;
                // An unknown probe name makes probe_list return null, Convert.ToString turns that
                // into an empty string, and TryParse fails, so the row is skipped. An empty probe
                // cell is skipped directly by the else branch.
                if (probe_name != "" && probe_name != null)
                {
                    if (!int.TryParse(Convert.ToString(probe_list[probe_name]), out probe_index))
                        continue;
                }
                else
                    continue;
                if (color_name != "" && color_name != null)
                {
                    // A color name is resolved through bvm_default_color_list, and a row whose
                    // lookup gives no integer is skipped. The index it does give must be below
                    // DefaultColorListBVM.Length, the size of the third dimension, or the writes
                    // below throw IndexOutOfRangeException.
                    if (!int.TryParse(Convert.ToString(bvm_default_color_list[color_name]), out color_index))
                        continue;
                }
                else
                    continue;

                // Device j reads cells 2j+2 and 2j+3, so device 1 reads cells 4 and 5. One
                // unparsable cell ends the whole load with false, leaving rows already stored in
                // place and later rows unread. Bad names, by contrast, only skip their own row.
                for (int j = 0; j < bvm_device_type_num; j++)
                {
                    float boost_value;
                    if (!float.TryParse(split_array[(j * 2) + 2], out boost_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }
                    float offset_value;
                    if (!float.TryParse(split_array[(j * 2) + 3], out offset_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }

                    // Values parse as float and are widened to double, so they carry only float
                    // precision. A later row with the same probe and color overwrites an earlier
                    // one.
                    bvm_offset_list[j, probe_index, color_index, 0] = boost_value;
                    bvm_offset_list[j, probe_index, color_index, 1] = offset_value;
                }
            }
            // True means every data row was either stored or skipped. It does not mean every probe
            // and color pair was present in the file.
            return true;

        }
        /// <summary>
        /// オフセット値を配列に登録 BVM用 XYZ
        /// </summary>
        /// <param name="array_list"></param>
        /// <param name="bvm_xyz_device_type_num"></param>
        private bool set_offset_value_bvm_xyz(ArrayList array_list, int bvm_xyz_device_type_num)
        {
            // Follows the same rules as set_offset_value_bvm, but writes bvm_xyz_offset_list and
            // resolves colors through bvm_xyz_default_color_list.
            for (int i = 2; i < array_list.Count; i++)
            {
                string[] split_array = array_list[i].ToString().Split(csv_split_point[0]);

                // Only the lower bound on the cell count is checked. Cells beyond the last
                // device's pair are ignored, so a row may carry extra trailing columns.
                if (split_array.Length < (bvm_xyz_device_type_num * 2) + 2)
                {
                    continue;
                }
                string probe_name = split_array[0];
                string color_name = split_array[1];

                int probe_index = 0;
                int color_index = 0;
                if (probe_name != "" && probe_name != null)
                {
                    if (!int.TryParse(Convert.ToString(probe_list[probe_name]), out probe_index))
                        continue;
                }
                else
                    continue;
                if (color_name != "" && color_name != null)
                {
                    // The third index comes from the XYZ color lookup, not the plain BVM one, so
                    // the same color name can land at a different index in each table.
                    if (!int.TryParse(Convert.ToString(bvm_xyz_default_color_list[color_name]), out color_index))
                        continue;
                }
                else
                    continue;

                for (int j = 0; j < bvm_xyz_device_type_num; j++)
                {
                    float boost_value;
                    if (!float.TryParse(split_array[(j * 2) + 2], out boost_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }
                    float offset_value;
                    if (!float.TryParse(split_array[(j * 2) + 3], out offset_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }

                    // The XYZ table uses the same slot layout: boost at 0 and offset at 1.
                    bvm_xyz_offset_list[j, probe_index, color_index, 0] = boost_value;
                    bvm_xyz_offset_list[j, probe_index, color_index, 1] = offset_value;
                }
            }
            return true;
        }
        /// <summary>
        /// プローブ補正値を読込む PVM初期化用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_init_pvm(string folder_path)
        {
            // Both the default and the custom PVM files must exist; if either is missing, the
            // method returns false and no pvm_ field changes. The custom file is the base, and the
            // default file only supplies rows the custom file lacks.
            string file_path = folder_path + DEFAULT_PVM_OFFSET_FILE_NAME;
            string custome_file_path = folder_path + PVM_OFFSET_FILE_NAME;

            // The first two lists hold the lines of the default and custom files.
            // added_monitor_list collects default data rows that are to be appended to the custom
            // lines.
            ArrayList default_array_list = new ArrayList();
            ArrayList custome_array_list = new ArrayList();
            ArrayList added_monitor_list = new ArrayList();

            if (File.Exists(file_path) && File.Exists(custome_file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    default_array_list.Add(lineStr);
                }
                sr.Close();

                //ファイル内容をリストに読込む
                StreamReader csr = new StreamReader(custome_file_path);
                string clineStr = null;
                while ((clineStr = csr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        clineStr = clineStr.Replace(',', ';');
                        clineStr = clineStr.Replace('.', ',');
                    }
                    custome_array_list.Add(clineStr);
                }
                csr.Close();

                bool is_exit_monitor;
                // A default row counts as missing when no custom data row shares both its first
                // cell (probe) and its second cell (color). If the custom file has only P;C1 and
                // the default has P;C1 and P;C2, only the P;C2 row is appended. Every compared row
                // needs at least two cells, or indexing [1] throws IndexOutOfRangeException; a
                // blank line has only one cell.
                for (int d_index = 2; d_index < default_array_list.Count; d_index++){
                    is_exit_monitor = true;
                    string[] d_monitor_array = default_array_list[d_index].ToString().Split(csv_split_point[0]);
                    for (int c_index = 2; c_index < custome_array_list.Count; c_index++)
                    {
                        string[] c_monitor_array = custome_array_list[c_index].ToString().Split(csv_split_point[0]);
                        if (d_monitor_array[0] == c_monitor_array[0] && d_monitor_array[1] == c_monitor_array[1])
                            is_exit_monitor = false;
                    }
                    // Missing rows are gathered here and appended only after the scan. A probe and
                    // color pair that appears twice in the default file is therefore appended
                    // twice, and set_offset_value_pvm lets the later copy win.
                    if (is_exit_monitor){
                        added_monitor_list.Add(default_array_list[d_index]);
                    }
                }

                // The merge exists only in custome_array_list in memory; the custom file on disk
                // is not rewritten here.
                if (added_monitor_list.Count > 0){//足りていない場合登録
                    custome_array_list.AddRange(added_monitor_list);
                }

                pvm_device_type_list = new Hashtable();
                pvm_device_type_array = new ArrayList();
                // The device header comes from the custom file only, so appended default rows are
                // read with the custom file's column order. A default row with fewer cells than
                // that header needs is skipped by set_offset_value_pvm.
                string[] device_type_array = custome_array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        pvm_device_type_array.Add(device_type);
                        pvm_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                // Builds pvm_offset_list from the merged lines. False means a value cell failed to
                // parse.
                if (!make_offset_value_pvm(custome_array_list))
                    return false;
                return true;
            }
            return false;
        }
        private bool load_offset_value_pvm(string folder_path, bool is_default_data_load)
        {
            // Follows the same steps as load_offset_value_bvm for the PVM file pair, with no
            // merge. The chosen file alone fills the pvm_ lookups and table, replacing whatever
            // load_offset_value_init_pvm built.
            string file_path;
            if (is_default_data_load)
            {//デフォルトデータ
                file_path = folder_path + DEFAULT_PVM_OFFSET_FILE_NAME;
            }
            else
            {//カスタムデータ
                file_path = folder_path + PVM_OFFSET_FILE_NAME;
            }
            ArrayList array_list = new ArrayList();
            if (File.Exists(file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    array_list.Add(lineStr);
                }
                sr.Close();

                // These are the same fields that load_offset_value_init_pvm fills, so whichever
                // PVM loader runs last decides the PVM devices and values.
                pvm_device_type_list = new Hashtable();
                pvm_device_type_array = new ArrayList();
                string[] device_type_array = array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        pvm_device_type_array.Add(device_type);
                        pvm_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                if (!make_offset_value_pvm(array_list))
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 補正値テーブルを作成する PVM用
        /// </summary>
        /// <param name="array_list"></param>
        private bool make_offset_value_pvm(ArrayList array_list)
        {
            // The color dimension uses DefaultColorListLmdPvm.Length, the same length the LMD
            // table uses, because PVM and LMD share one color list.
            pvm_offset_list = new double[pvm_device_type_list.Count, probe_list.Count, DefaultColorListLmdPvm.Length, 2];
            if (!set_offset_value_pvm(array_list, pvm_device_type_list.Count)) return false;
            return true;
        }
        /// <summary>
        /// オフセット値を配列に登録 PVM用
        /// </summary>
        /// <param name="array_list"></param>
        /// <param name="pvm_device_type_num"></param>
        private bool set_offset_value_pvm(ArrayList array_list, int pvm_device_type_num)
        {
            // Follows the same rules as set_offset_value_bvm. Colors resolve through
            // pvm_lmd_default_color_list, which set_offset_value_lmd also uses, and the indexes it
            // returns must fit DefaultColorListLmdPvm.Length.
            for (int i = 2; i < array_list.Count; i++)
            {
                string[] split_array = array_list[i].ToString().Split(csv_split_point[0]);

                if (split_array.Length < (pvm_device_type_num * 2) + 2)
                {
                    continue;
                }
                string probe_name = split_array[0];
                string color_name = split_array[1];

                int probe_index = 0;
                int color_index = 0;
                if (probe_name != "" && probe_name != null)
                {
                    if (!int.TryParse(Convert.ToString(probe_list[probe_name]), out probe_index))
                        continue;
                }
                else
                    continue;
                if (color_name != "" && color_name != null)
                {
                    if (!int.TryParse(Convert.ToString(pvm_lmd_default_color_list[color_name]), out color_index))
                        continue;
                }
                else
                    continue;

                // As in the BVM version, one bad number stops the load with false, even when it
                // belongs to a default row appended by the init merge.
                for (int j = 0; j < pvm_device_type_num; j++)
                {
                    float boost_value;
                    if (!float.TryParse(split_array[(j * 2) + 2], out boost_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }
                    float offset_value;
                    if (!float.TryParse(split_array[(j * 2) + 3], out offset_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }

                    pvm_offset_list[j, probe_index, color_index, 0] = boost_value;
                    pvm_offset_list[j, probe_index, color_index, 1] = offset_value;
                }
            }
            return true;

        }
        /// <summary>
        /// プローブ補正値を読込む LMD初期化用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_init_lmd(string folder_path)
        {
            // Applies the same merge as load_offset_value_init_pvm to the LMD default and custom
            // files. The custom file is the base, and default rows whose probe and color pair it
            // lacks are appended before the lmd_ lookups and table are rebuilt.
            string file_path = folder_path + DEFAULT_LMD_OFFSET_FILE_NAME;
            string custome_file_path = folder_path + LMD_OFFSET_FILE_NAME;
            ArrayList default_array_list = new ArrayList();
            ArrayList custome_array_list = new ArrayList();
            ArrayList added_monitor_list = new ArrayList();
            // Both files are required; if either is missing, the result is false and the lmd_
            // fields keep their earlier contents.
            if (File.Exists(file_path) && File.Exists(custome_file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    default_array_list.Add(lineStr);
                }
                sr.Close();
                //ファイル内容をリストに読込む
                StreamReader csr = new StreamReader(custome_file_path);
                string clineStr = null;
                while ((clineStr = csr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        clineStr = clineStr.Replace(',', ';');
                        clineStr = clineStr.Replace('.', ',');
                    }
                    custome_array_list.Add(clineStr);
                }
                csr.Close();

                bool is_exit_monitor;
                // Each default row is compared against every custom data row, so the work grows
                // with the product of the two row counts.
                for (int d_index = 2; d_index < default_array_list.Count; d_index++)
                {
                    is_exit_monitor = true;
                    string[] d_monitor_array = default_array_list[d_index].ToString().Split(csv_split_point[0]);
                    for (int c_index = 2; c_index < custome_array_list.Count; c_index++)
                    {
                        string[] c_monitor_array = custome_array_list[c_index].ToString().Split(csv_split_point[0]);
                        if (d_monitor_array[0] == c_monitor_array[0] && d_monitor_array[1] == c_monitor_array[1])
                            is_exit_monitor = false;
                    }
                    if (is_exit_monitor)
                    {
                        added_monitor_list.Add(default_array_list[d_index]);
                    }
                }

                if (added_monitor_list.Count > 0)
                {//足りていない場合登録
                    custome_array_list.AddRange(added_monitor_list);
                }

                // The LMD device header is read from the custom file, as in the PVM merge.
                lmd_device_type_list = new Hashtable();
                lmd_device_type_array = new ArrayList();
                string[] device_type_array = custome_array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        lmd_device_type_array.Add(device_type);
                        lmd_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                // The merged list feeds make_offset_value_lmd; the custom file on disk stays
                // unchanged.
                if (!make_offset_value_lmd(custome_array_list))
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// プローブ補正値を読込む 
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_lmd(string folder_path, bool is_default_data_load)
        {
            // Loads a single LMD file, default or custom, with no merge, overwriting the lmd_
            // fields set by any earlier LMD load.
            string file_path;
            if (is_default_data_load)
            {//デフォルトデータ
                file_path = folder_path + DEFAULT_LMD_OFFSET_FILE_NAME;
            }
            else
            {//カスタムデータ
                file_path = folder_path + LMD_OFFSET_FILE_NAME;
            }
            ArrayList array_list = new ArrayList();
            if (File.Exists(file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    array_list.Add(lineStr);
                }
                sr.Close();

                lmd_device_type_list = new Hashtable();
                lmd_device_type_array = new ArrayList();
                // The device names come from this file's first line, so the default and custom LMD
                // files may list different devices or orders.
                string[] device_type_array = array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        lmd_device_type_array.Add(device_type);
                        lmd_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                if (!make_offset_value_lmd(array_list))
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 補正値テーブルを作成する LMD用
        /// </summary>
        /// <param name="array_list"></param>
        private bool make_offset_value_lmd(ArrayList array_list)
        {
            // Shares DefaultColorListLmdPvm with the PVM table, so both tables have the same color
            // dimension. The first dimension is the number of named cells in the LMD header.
            lmd_offset_list = new double[lmd_device_type_list.Count, probe_list.Count, DefaultColorListLmdPvm.Length, 2];
            if (!set_offset_value_lmd(array_list, lmd_device_type_list.Count)) return false;
            return true;
        }
        /// <summary>
        /// オフセット値を配列に登録 LMD用
        /// </summary>
        /// <param name="array_list"></param>
        /// <param name="lmd_device_type_num"></param>
        private bool set_offset_value_lmd(ArrayList array_list, int lmd_device_type_num)
        {
            // Follows the same rules as set_offset_value_pvm, but writes lmd_offset_list. Color
            // names resolve through the shared pvm_lmd_default_color_list.
            for (int i = 2; i < array_list.Count; i++)
            {
                string[] split_array = array_list[i].ToString().Split(csv_split_point[0]);

                if (split_array.Length < (lmd_device_type_num * 2) + 2)
                {
                    continue;
                }
                string probe_name = split_array[0];
                string color_name = split_array[1];

                int probe_index = 0;
                int color_index = 0;
                if (probe_name != "" && probe_name != null)
                {
                    if (!int.TryParse(Convert.ToString(probe_list[probe_name]), out probe_index))
                        continue;
                }
                else
                    continue;
                if (color_name != "" && color_name != null)
                {
                    if (!int.TryParse(Convert.ToString(pvm_lmd_default_color_list[color_name]), out color_index))
                        continue;
                }
                else
                    continue;

                // With 2 LMD devices each row needs 6 cells: cells 2 and 3 feed device 0, and
                // cells 4 and 5 feed device 1.
                for (int j = 0; j < lmd_device_type_num; j++)
                {
                    float boost_value;
                    if (!float.TryParse(split_array[(j * 2) + 2], out boost_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }
                    float offset_value;
                    if (!float.TryParse(split_array[(j * 2) + 3], out offset_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }

                    // Slot 0 gets the boost and slot 1 the offset, the same layout as every other
                    // family's table.
                    lmd_offset_list[j, probe_index, color_index, 0] = boost_value;
                    lmd_offset_list[j, probe_index, color_index, 1] = offset_value;
                }
            }
            return true;

        }
        /// <summary>
        /// プローブ補正値を読込む BVMX初期化用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_init_bvmx(string folder_path)
        {
            // Applies the init merge to the BVMX files: both must exist, the header is taken from
            // the custom file, and default rows whose first two cells match no custom row are
            // appended.
            string file_path = folder_path + DEFAULT_BVMX_OFFSET_FILE_NAME;
            string custome_file_path = folder_path + BVMX_OFFSET_FILE_NAME;

            ArrayList default_array_list = new ArrayList();
            ArrayList custome_array_list = new ArrayList();
            ArrayList added_monitor_list = new ArrayList();

            if (File.Exists(file_path) && File.Exists(custome_file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    default_array_list.Add(lineStr);
                }
                sr.Close();

                //ファイル内容をリストに読込む
                StreamReader csr = new StreamReader(custome_file_path);
                string clineStr = null;
                while ((clineStr = csr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        clineStr = clineStr.Replace(',', ';');
                        clineStr = clineStr.Replace('.', ',');
                    }
                    custome_array_list.Add(clineStr);
                }
                csr.Close();

                // A row is judged missing only by its first two cells. A custom row with the same
                // probe and color but different values keeps its own values.
                bool is_exit_monitor;
                for (int d_index = 2; d_index < default_array_list.Count; d_index++)
                {
                    is_exit_monitor = true;
                    string[] d_monitor_array = default_array_list[d_index].ToString().Split(csv_split_point[0]);
                    for (int c_index = 2; c_index < custome_array_list.Count; c_index++)
                    {
                        string[] c_monitor_array = custome_array_list[c_index].ToString().Split(csv_split_point[0]);
                        if (d_monitor_array[0] == c_monitor_array[0] && d_monitor_array[1] == c_monitor_array[1])
                            is_exit_monitor = false;
                    }
                    if (is_exit_monitor)
                    {
                        added_monitor_list.Add(default_array_list[d_index]);
                    }
                }

                if (added_monitor_list.Count > 0)
                {//足りていない場合登録
                    custome_array_list.AddRange(added_monitor_list);
                }

                // The BVMX lookups are rebuilt from the custom header after the merge.
                bvmx_device_type_list = new Hashtable();
                bvmx_device_type_array = new ArrayList();
                string[] device_type_array = custome_array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        bvmx_device_type_array.Add(device_type);
                        bvmx_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                // False comes from a value cell that fails to parse, including one in an appended
                // default row.
                if (!make_offset_value_bvmx(custome_array_list)){
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        ///  プローブ補正値を読込む　BVMX用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_bvmx(string folder_path, bool is_default_data_load)
        {
            // Single-file BVMX load: picks the default or custom file and replaces the bvmx_
            // lookups and table without merging.
            string  file_path;
            if (is_default_data_load)
            {//デフォルトデータ
                file_path = folder_path + DEFAULT_BVMX_OFFSET_FILE_NAME;
            }
            else
            {//カスタムデータ
                file_path = folder_path + BVMX_OFFSET_FILE_NAME;
            }
            ArrayList array_list = new ArrayList();
            if (File.Exists(file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    array_list.Add(lineStr);
                }
                sr.Close();

                bvmx_device_type_list = new Hashtable();
                bvmx_device_type_array = new ArrayList();
                // The first line must exist, or array_list[0] throws on an empty file.
                string[] device_type_array = array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        bvmx_device_type_array.Add(device_type);
                        bvmx_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                if (!make_offset_value_bvmx(array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 補正値テーブルを作成する　BVMX用
        /// </summary>
        /// <param name="array_list"></param>
        private bool make_offset_value_bvmx(ArrayList array_list)
        {
            // The color dimension is DefaultColorListBvmx.Length, separate from the BVM and BVM
            // XYZ color lists.
            bvmx_offset_list = new double[bvmx_device_type_list.Count, probe_list.Count, DefaultColorListBvmx.Length, 2];
            if (!set_offset_value_bvmx(array_list, bvmx_device_type_list.Count)) return false;
            return true;
        }
        /// <summary>
        /// オフセット値を配列に登録 BVMX用
        /// </summary>
        /// <param name="array_list"></param>
        /// <param name="bvmx_device_type_num"></param>
        private bool set_offset_value_bvmx(ArrayList array_list, int bvmx_device_type_num)
        {
            // Follows the same rules as set_offset_value_bvm, but writes bvmx_offset_list and
            // resolves colors through bvmx_default_color_list.
            for (int i = 2; i < array_list.Count; i++)
            {
                string[] split_array = array_list[i].ToString().Split(csv_split_point[0]);

                if (split_array.Length < (bvmx_device_type_num * 2) + 2)
                {
                    continue;
                }
                string probe_name = split_array[0];
                string color_name = split_array[1];

                int probe_index = 0;
                int color_index = 0;
                if (probe_name != "" && probe_name != null)
                {
                    if (!int.TryParse(Convert.ToString(probe_list[probe_name]), out probe_index))
                        continue;
                }
                else
                    continue;
                if (color_name != "" && color_name != null)
                {
                    if (!int.TryParse(Convert.ToString(bvmx_default_color_list[color_name]), out color_index))
                        continue;
                }
                else
                    continue;

                // Any probe and color pair absent from the file keeps a 0.0 boost and offset for
                // every BVMX device.
                for (int j = 0; j < bvmx_device_type_num; j++)
                {
                    float boost_value;
                    if (!float.TryParse(split_array[(j * 2) + 2], out boost_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }
                    float offset_value;
                    if (!float.TryParse(split_array[(j * 2) + 3], out offset_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }

                    bvmx_offset_list[j, probe_index, color_index, 0] = boost_value;
                    bvmx_offset_list[j, probe_index, color_index, 1] = offset_value;
                }
            }
            return true;
        }
        /// <summary>
        /// プローブ補正値を読込む PVMX初期化用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_init_pvmx(string folder_path)
        {
            // Applies the init merge to the PVMX files, with the same requirement that both PVMX
            // files exist.
            string file_path = folder_path + DEFAULT_PVMX_OFFSET_FILE_NAME;
            string custome_file_path = folder_path + PVMX_OFFSET_FILE_NAME;

            ArrayList default_array_list = new ArrayList();
            ArrayList custome_array_list = new ArrayList();
            ArrayList added_monitor_list = new ArrayList();

            if (File.Exists(file_path) && File.Exists(custome_file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    default_array_list.Add(lineStr);
                }
                sr.Close();

                //ファイル内容をリストに読込む
                StreamReader csr = new StreamReader(custome_file_path);
                string clineStr = null;
                while ((clineStr = csr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        clineStr = clineStr.Replace(',', ';');
                        clineStr = clineStr.Replace('.', ',');
                    }
                    custome_array_list.Add(clineStr);
                }
                csr.Close();

                // Matching uses exact string equality on the already rewritten lines. In ';' mode
                // both files go through the same separator rewrite before they are compared.
                bool is_exit_monitor;
                for (int d_index = 2; d_index < default_array_list.Count; d_index++)
                {
                    is_exit_monitor = true;
                    string[] d_monitor_array = default_array_list[d_index].ToString().Split(csv_split_point[0]);
                    for (int c_index = 2; c_index < custome_array_list.Count; c_index++)
                    {
                        string[] c_monitor_array = custome_array_list[c_index].ToString().Split(csv_split_point[0]);
                        if (d_monitor_array[0] == c_monitor_array[0] && d_monitor_array[1] == c_monitor_array[1])
                            is_exit_monitor = false;
                    }
                    if (is_exit_monitor)
                    {
                        added_monitor_list.Add(default_array_list[d_index]);
                    }
                }

                // The custom rows stay first in the list. A default row is added only when no
                // custom row shares its probe and color, so appended rows never overwrite custom
                // values.
                if (added_monitor_list.Count > 0)
                {//足りていない場合登録
                    custome_array_list.AddRange(added_monitor_list);
                }

                // The PVMX device lookups come from the custom header after the merge.
                pvmx_device_type_list = new Hashtable();
                pvmx_device_type_array = new ArrayList();
                string[] device_type_array = custome_array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        pvmx_device_type_array.Add(device_type);
                        pvmx_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                if (!make_offset_value_pvmx(custome_array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        ///  プローブ補正値を読込む　PVMX用
        /// </summary>
        /// <param name="folder_path"></param>
        /// <returns></returns>
        private bool load_offset_value_pvmx(string folder_path, bool is_default_data_load)
        {
            // Single-file PVMX load, default or custom, replacing the pvmx_ lookups and table
            // without merging.
            string file_path;
            if (is_default_data_load)
            {//デフォルトデータ
                file_path = folder_path + DEFAULT_PVMX_OFFSET_FILE_NAME;
            }
            else
            {//カスタムデータ
                file_path = folder_path + PVMX_OFFSET_FILE_NAME;
            }

            ArrayList array_list = new ArrayList();
            if (File.Exists(file_path))
            {//ファイルが存在する場合
                //ファイル内容をリストに読込む
                StreamReader sr = new StreamReader(file_path);
                string lineStr = null;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (csv_split_point == ";")
                    {
                        lineStr = lineStr.Replace(',', ';');
                        lineStr = lineStr.Replace('.', ',');
                    }
                    array_list.Add(lineStr);
                }
                sr.Close();

                pvmx_device_type_list = new Hashtable();
                pvmx_device_type_array = new ArrayList();
                // Header handling matches the other loaders: empty cells are skipped, names pass
                // through convert_device_type_name, and indexes are counted in order.
                string[] device_type_array = array_list[0].ToString().Split(csv_split_point[0]);
                int device_type_index = 0;
                string device_type = "";
                foreach (string device_name in device_type_array)
                {
                    if (device_name != "")
                    {
                        device_type = convert_device_type_name(device_name);
                        pvmx_device_type_array.Add(device_type);
                        pvmx_device_type_list.Add(device_type, device_type_index);
                        device_type_index++;
                    }
                }

                if (!make_offset_value_pvmx(array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 補正値テーブルを作成する　PVMX用
        /// </summary>
        /// <param name="array_list"></param>
        private bool make_offset_value_pvmx(ArrayList array_list)
        {
            // The color dimension is DefaultColorListPvmx.Length. The probe dimension is
            // probe_list.Count, which set_probe_to_hashtable fills with ten entries.
            pvmx_offset_list = new double[pvmx_device_type_list.Count, probe_list.Count, DefaultColorListPvmx.Length, 2];
            if (!set_offset_value_pvmx(array_list, pvmx_device_type_list.Count)) return false;
            return true;
        }
        /// <summary>
        /// オフセット値を配列に登録 PVMX用
        /// </summary>
        /// <param name="array_list"></param>
        /// <param name="pvmx_device_type_num"></param>
        private bool set_offset_value_pvmx(ArrayList array_list, int pvmx_device_type_num)
        {
            // Follows the same rules as set_offset_value_bvm, but writes pvmx_offset_list and
            // resolves colors through pvmx_default_color_list.
            for (int i = 2; i < array_list.Count; i++)
            {
                string[] split_array = array_list[i].ToString().Split(csv_split_point[0]);

                if (split_array.Length < (pvmx_device_type_num * 2) + 2)
                {
                    continue;
                }
                string probe_name = split_array[0];
                string color_name = split_array[1];

                int probe_index = 0;
                int color_index = 0;
                if (probe_name != "" && probe_name != null)
                {
                    if (!int.TryParse(Convert.ToString(probe_list[probe_name]), out probe_index))
                        continue;
                }
                else
                    continue;
                if (color_name != "" && color_name != null)
                {
                    if (!int.TryParse(Convert.ToString(pvmx_default_color_list[color_name]), out color_index))
                        continue;
                }
                else
                    continue;

                // Devices are walked in header order, so pvmx_offset_list[j, ...] lines up with
                // pvmx_device_type_array[j].
                for (int j = 0; j < pvmx_device_type_num; j++)
                {
                    float boost_value;
                    if (!float.TryParse(split_array[(j * 2) + 2], out boost_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }
                    float offset_value;
                    if (!float.TryParse(split_array[(j * 2) + 3], out offset_value))
                    {//浮動少数に変換できない場合
                        return false;
                    }

                    pvmx_offset_list[j, probe_index, color_index, 0] = boost_value;
                    pvmx_offset_list[j, probe_index, color_index, 1] = offset_value;
                }
            }
            // Returns true once every data row has been stored or skipped.
            return true;
        }
        #endregion
        #endregion
    }
}
