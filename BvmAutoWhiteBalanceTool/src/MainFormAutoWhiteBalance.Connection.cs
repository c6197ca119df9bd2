/*
 * Loads per-device gain and offset tables from CSV files into four-dimensional arrays, and runs
 * the sequence that connects to a monitor over TCP and sets up the form for it. For the bvmhx and
 * pvmxxx00 tables, the init loaders first copy in rows from the default file that the current file
 * lacks, matching on probe and color. A shared pipeline then reads the header row into a
 * name-to-index Hashtable plus an ordered ArrayList, sizes the array in make_offset_value_* and
 * fills it in set_offset_value_*. connectMonitor opens the socket, then check_monitor_product_name
 * reads the model name under the network lock and maps it to a product line.
 * set_product_target_interface_setting hands that line to a setter that records connected_monitor,
 * queries the monitor, fills the reference-device combo box and sets gain/bias ranges. The
 * keep-alive thread's event is Reset before the socket is opened or closed and Set again at the
 * end of connectMonitor.
 */
namespace BvmAutoWhiteBalanceTool
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Net.Sockets;
    using System.Resources;
    using System.IO.Ports;
    using System.Threading;
    using System.Windows.Forms;
    using System.Management;

    public partial class MainFormAutoWhiteBalance : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns false without touching any device-type field when either file is missing.
        /// Otherwise it merges, parses the header and fills bvmhx_offset_list. Rows 0 and 1 of each
        /// file are metadata, with row 0 holding the device names. Data rows start at index 2 with
        /// the probe name in field 0, the color in field 1, then a gain/offset pair per device.
        /// Example: the default file has rows for probe P with colors R and G, but the current file
        /// has only P/R. The P/G row from the default file is then appended and loaded with the
        /// default values.
        /// </summary>
        private bool load_offset_value_init_bvmhx(string folder_path)
        {
            //bvmhxのバイアス値が毎年変わるので、対策
            string default_bvmhx_offset_file_path = folder_path + DEFAULT_BVMHX_OFFSET_FILE_NAME;
            // Both paths are plain concatenations, so folder_path must already end with a
            // directory separator for the names to land inside the folder.
            string bvmhx_offset_file_path = folder_path + BVMHX_OFFSET_FILE_NAME;

            ArrayList default_bvmhx_offset_array_list = new ArrayList();
            ArrayList bvmhx_offset_array_list = new ArrayList();
            // Collects default rows whose probe/color pair is absent from the current file. They
            // are appended only after the search loop, so the inner scan never sees rows copied
            // from the default file.
            ArrayList after_check_bvmhx_offset_array_list = new ArrayList();

            // Both files are required. If only one exists, nothing is read and the caller gets
            // false.
            if (File.Exists(default_bvmhx_offset_file_path) && File.Exists(bvmhx_offset_file_path)) // bvmhxdefault , bvmhx ともにoffsetファイルが存在する場合のみメイクをする処理
            {
                // Reads the whole default file into memory. With a semicolon separator each line
                // is rewritten the same way as in the second file, so the two lists can be
                // compared field by field.
                StreamReader default_sr = new StreamReader(default_bvmhx_offset_file_path);
                string default_line = null;
                while ((default_line = default_sr.ReadLine()) != null)
                {
                    // CSVの形式が異なった場合の対策
                    if (csv_split_point == ";")
                    {
                        // The order of the two Replace calls matters. Commas become semicolons
                        // first, then periods become commas; swapping them would turn the new
                        // decimal commas into separators. Example: "P1,R,1.5,0.2" becomes
                        // "P1;R;1.5;0.2" and then "P1;R;1,5;0,2". Single.TryParse later reads
                        // these values with the current culture.
                        default_line = default_line.Replace(',', ';');
                        default_line = default_line.Replace('.', ',');
                    }

                    default_bvmhx_offset_array_list.Add(default_line);
                }
                default_sr.Close();

                // The current file is read with the same per-line rewrite. Its rows are kept first
                // in the list, so its own values take part in the load before any copied default
                // rows.
                StreamReader sr = new StreamReader(bvmhx_offset_file_path);
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // CSVの形式が異なった場合の対策
                    if (csv_split_point == ";")
                    {
                        line = line.Replace(',', ';');
                        line = line.Replace('.', ',');
                    }

                    bvmhx_offset_array_list.Add(line);
                }
                sr.Close();

                bool isAddLine;
                // Each default row from index 2 is split on the first character of
                // csv_split_point. It is compared against every current-file row from index 2.
                // Each of these rows must hold at least two fields for the [0] and [1]
                // comparisons.
                for (int after_check_bvmhx_offset_array_list_count = 2; after_check_bvmhx_offset_array_list_count < default_bvmhx_offset_array_list.Count; after_check_bvmhx_offset_array_list_count++) // defaultのファイルのarrayをcount 2から探索
                {
                    isAddLine = true;
                    string[] after_check_bvmhx_offset_array_list_split = default_bvmhx_offset_array_list[after_check_bvmhx_offset_array_list_count].ToString().Split(csv_split_point[0]); // split
                    // The scan has no break. Once a match clears isAddLine it stays false for the
                    // rest of the inner loop, so duplicate matches change nothing.
                    for (int offset_array_list_count = 2; offset_array_list_count < bvmhx_offset_array_list.Count; offset_array_list_count++) // bvmhxのoffsetのarrayをcount 2から探索
                    {
                        string[] offset_array_list_split = bvmhx_offset_array_list[offset_array_list_count].ToString().Split(csv_split_point[0]); // split
                        if (after_check_bvmhx_offset_array_list_split[0] == offset_array_list_split[0]) // プローブ名が一致したら
                            if (after_check_bvmhx_offset_array_list_split[1] == offset_array_list_split[1]) // 色が一致したら
                                isAddLine = false;
                    }
                    if (isAddLine)
                    {
                        // The appended line is the default file's full text, including its
                        // gain/offset values. A missing probe/color pair therefore falls back to
                        // the default numbers.
                        after_check_bvmhx_offset_array_list.Add(default_bvmhx_offset_array_list[after_check_bvmhx_offset_array_list_count]); // 足りない分を加える
                    }
                }
                if (after_check_bvmhx_offset_array_list.Count > 0)
                {
                    // Appended rows only carry pairs the current file lacks. Writing them after
                    // the current rows in set_offset_value_bvmhx therefore overwrites no value
                    // that came from the current file.
                    bvmhx_offset_array_list.AddRange(after_check_bvmhx_offset_array_list);
                }
                //足りない部分を入れる処理終了

                //csvから文字列を取得
                // device type list 初期化
                bvmhx_device_type_list = new Hashtable();
                // Both device-type containers are rebuilt from scratch, so names from a previous
                // load do not carry over.
                bvmhx_device_type_array = new ArrayList();
                // The header is row 0 of the merged list, which is the current file's first line.
                // The current file must therefore have at least one line.
                string[] device_type_line = bvmhx_offset_array_list[0].ToString().Split(csv_split_point[0]);
                int count = 0;
                string rename_bvmhx_device_type_name = "";
                foreach (string device_type_name in device_type_line)
                {
                    // count advances only for non-empty cells, so an index is a position among
                    // named devices, not a column number. Example: header ";;A;;B" gives A→0 and
                    // B→1. Hashtable.Add throws ArgumentException if two header cells convert to
                    // the same name.
                    if (device_type_name != "") // 空白をスキップ
                    {
                        rename_bvmhx_device_type_name = convert_device_type_name(device_type_name);
                        bvmhx_device_type_array.Add(rename_bvmhx_device_type_name); // value_name の arraylist を作成
                        bvmhx_device_type_list.Add(rename_bvmhx_device_type_name, count); // keyは名前　数値は0-n番
                        count++;
                    }
                }
                // offset値を転写
                if (!make_offset_value_bvmhx(bvmhx_offset_array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Loads a single file with no merge step. is_default_data_load picks the default file or
        /// the current one. A missing file returns false and leaves the earlier tables in place.
        /// </summary>
        private bool load_offset_value_bvmhx(string folder_path, bool is_default_data_load)
        {
            string offset_file_path;
            if (is_default_data_load)
            {
                offset_file_path = folder_path + DEFAULT_BVMHX_OFFSET_FILE_NAME;
            }
            else
            {
                offset_file_path = folder_path + BVMHX_OFFSET_FILE_NAME;
            }

            // Every line is kept, metadata rows included, because set_offset_value_bvmhx skips the
            // first two by index.
            ArrayList array_list = new ArrayList();
            //ファイルから文字列を配列に取得
            if (File.Exists(offset_file_path))
            {
                StreamReader sr = new StreamReader(offset_file_path);
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // CSVの形式が異なった場合の対策
                    if (csv_split_point == ";")
                    {
                        // Same comma-to-semicolon then period-to-comma order as in the init
                        // loader, for the same reason.
                        line = line.Replace(',', ';');
                        line = line.Replace('.', ',');
                    }

                    array_list.Add(line);
                }
                sr.Close();

                //csvから文字列を取得
                // device type list 初期化
                bvmhx_device_type_list = new Hashtable();
                bvmhx_device_type_array = new ArrayList();
                // Row 0 supplies the device names. An empty file has no row 0, so indexing it
                // throws.
                string[] device_type_line = array_list[0].ToString().Split(csv_split_point[0]);
                int count = 0;
                string rename_bvmhx_device_type_name = "";
                foreach (string device_type_name in device_type_line)
                {
                    if (device_type_name != "") // 空白をスキップ
                    {
                        // Blank header cells are skipped, so the index stored here counts named
                        // devices only, as in the init loader.
                        rename_bvmhx_device_type_name = convert_device_type_name(device_type_name);
                        bvmhx_device_type_array.Add(rename_bvmhx_device_type_name); // value_name の arraylist を作成
                        bvmhx_device_type_list.Add(rename_bvmhx_device_type_name, count); // keyは名前　数値は0-n番
                        count++;
                    }
                }
                // offset値を転写
                if (!make_offset_value_bvmhx(array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        // bvmhx用
        private bool make_offset_value_bvmhx(ArrayList array_list)
        {
            // Dimensions are device count × probe_list.Count × DefaultColorListBvmhx.Length × 2.
            // The last index is 0 for gain and 1 for offset. The array is newly allocated each
            // call, so any cell without a matching row stays 0.0.
            bvmhx_offset_list = new double[bvmhx_device_type_list.Count, probe_list.Count, DefaultColorListBvmhx.Length, 2];
            // Passes the same device count that sized the array, so the device loop in
            // set_offset_value_bvmhx stays within the first dimension.
            if (!set_offset_value_bvmhx(array_list, bvmhx_device_type_list.Count)) return false;
            return true;
        }

        // bvmhxようの追加のメソッド
        private bool set_offset_value_bvmhx(ArrayList array_list, int bvmhx_device_type_num)
        {
            // 行数をを参照し繰り返し 最初の２行はメタ情報
            for (int line = 2; line < array_list.Count; line++)
            {
                // csvの中身を「,」で分け配列に、指定の行数ごとにスプリットして分解
                string[] offset_array = array_list[line].ToString().Split(csv_split_point[0]);

                // 列数をcheck
                if (offset_array.Length < (bvmhx_device_type_num * 2 + 2))
                {
                    // A row needs 2 + 2×N fields for N devices. Example: N = 3 requires 8 fields.
                    // Shorter rows, including the blank line often found at file end, are skipped
                    // without error.
                    continue;
                }

                // プローブ名と色の取得
                string offset_array_probe = offset_array[0];
                // Field 0 is looked up in probe_list and field 1 in bvmhx_default_color_list. Each
                // lookup gives the row's index in the second or third dimension.
                string offset_array_color = offset_array[1];
                int probe_number = 0;
                int color_number = 0;

                // 数値化
                if (offset_array_probe != "" && offset_array_probe != null)
                {
                    // A probe name missing from the Hashtable yields null. Convert.ToString(null)
                    // returns an empty string, so TryParse fails and the row is skipped rather
                    // than aborting the load.
                    if (!Int32.TryParse(Convert.ToString(probe_list[offset_array_probe]), out probe_number))
                    {
                        continue;
                    }
                }
                else
                {
                    // An empty probe cell also skips the row. Split never produces null, so only
                    // the empty-string test can trigger here.
                    continue;
                }

                if (offset_array_color != "" && offset_array_color != null)
                {
                    // Colors follow the same rule as probes: an unknown or empty color name skips
                    // the row silently.
                    if (!Int32.TryParse(Convert.ToString(bvmhx_default_color_list[offset_array_color]), out color_number))
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                // bvxmhxのデバイス数を参照して、subpixはvalueの数値を取得
                for (int device_count = 0; device_count < bvmhx_device_type_num; device_count++)
                {
                    // float型に変換
                    float gain_value;
                    // Device d reads its gain from field 2+2d and its offset from field 3+2d.
                    // Example: d = 1 uses fields 4 and 5. Unlike a lookup miss, an unparseable
                    // number returns false at once, leaving the array only partly filled.
                    if (!Single.TryParse(offset_array[device_count * 2 + 2], out gain_value))
                    {
                        return false;
                    }
                    float offset_value;
                    if (!Single.TryParse(offset_array[device_count * 2 + 3], out offset_value))
                    {
                        return false;
                    }

                    // 任意の場所に転写
                    bvmhx_offset_list[device_count, probe_number, color_number, 0] = gain_value;
                    // A later row with the same probe and color overwrites an earlier one, so the
                    // last matching row in the list wins.
                    bvmhx_offset_list[device_count, probe_number, color_number, 1] = offset_value;
                }
            }
            // True means every row that passed the column and lookup checks had parseable numbers.
            // It does not mean every probe/color cell was filled.
            return true;
        }


        // pvmxxx00
        private bool load_offset_value_init_pvmxxx00(string folder_path)
        {
            // Same merge-then-load procedure as the bvmhx init loader, but on the pvmxxx00 file
            // pair and fields. Both paths again depend on folder_path ending with a separator.
            string default_pvmxxx00_offset_file_path = folder_path + DEFAULT_PVMXXX00_OFFSET_FILE_NAME;
            string pvmxxx00_offset_file_path = folder_path + PVMXXX00_OFFSET_FILE_NAME;

            ArrayList default_pvmxxx00_offset_array_list = new ArrayList();
            ArrayList pvmxxx00_offset_array_list = new ArrayList();
            ArrayList after_check_pvmxxx00_offset_array_list = new ArrayList();

            // Both files must exist. Otherwise it returns false and the pvmxxx00 device fields
            // keep their previous contents.
            if (File.Exists(default_pvmxxx00_offset_file_path) && File.Exists(pvmxxx00_offset_file_path)) // default , pvmxxx00 ともにoffsetファイルが存在する場合のみメイクをする処理
            {
                StreamReader default_sr = new StreamReader(default_pvmxxx00_offset_file_path);
                string default_line = null;
                while ((default_line = default_sr.ReadLine()) != null)
                {
                    // CSVの形式が異なった場合の対策
                    if (csv_split_point == ";")
                    {
                        // Same separator rewrite as the bvmhx loaders: commas to semicolons first,
                        // then periods to commas.
                        default_line = default_line.Replace(',', ';');
                        default_line = default_line.Replace('.', ',');
                    }

                    default_pvmxxx00_offset_array_list.Add(default_line);
                }
                default_sr.Close();

                StreamReader sr = new StreamReader(pvmxxx00_offset_file_path);
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // CSVの形式が異なった場合の対策
                    if (csv_split_point == ";")
                    {
                        line = line.Replace(',', ';');
                        line = line.Replace('.', ',');
                    }

                    pvmxxx00_offset_array_list.Add(line);
                }
                sr.Close();

                bool isAddLine;
                // Default rows from index 2 are matched by the first two fields against current
                // rows from index 2. Each such row needs at least two fields.
                for (int after_check_pvmxxx00_offset_array_list_count = 2; after_check_pvmxxx00_offset_array_list_count < default_pvmxxx00_offset_array_list.Count; after_check_pvmxxx00_offset_array_list_count++) // defaultのファイルのarrayをcount 2から探索
                {
                    isAddLine = true;
                    string[] after_check_pvmxxx00_offset_array_list_split = default_pvmxxx00_offset_array_list[after_check_pvmxxx00_offset_array_list_count].ToString().Split(csv_split_point[0]); // split
                    for (int offset_array_list_count = 2; offset_array_list_count < pvmxxx00_offset_array_list.Count; offset_array_list_count++) // pvmxxx00のoffsetのarrayをcount 2から探索
                    {
                        string[] offset_array_list_split = pvmxxx00_offset_array_list[offset_array_list_count].ToString().Split(csv_split_point[0]); // split
                        if (after_check_pvmxxx00_offset_array_list_split[0] == offset_array_list_split[0]) // プローブ名が一致したら
                            if (after_check_pvmxxx00_offset_array_list_split[1] == offset_array_list_split[1]) // 色が一致したら
                                isAddLine = false;
                    }
                    if (isAddLine)
                    {
                        // The copied row keeps the default file's values, so a probe/color pair
                        // missing from the current file falls back to the default numbers.
                        after_check_pvmxxx00_offset_array_list.Add(default_pvmxxx00_offset_array_list[after_check_pvmxxx00_offset_array_list_count]); // 足りない分を加える
                    }
                }
                if (after_check_pvmxxx00_offset_array_list.Count > 0)
                {
                    // Copied rows go after the current file's rows and only cover pairs it lacks,
                    // so none of the current file's values is overwritten.
                    pvmxxx00_offset_array_list.AddRange(after_check_pvmxxx00_offset_array_list);
                }
                //足りない部分を入れる処理終了

                //csvから文字列を取得
                // device type list 初期化
                pvmxxx00_device_type_list = new Hashtable();
                pvmxxx00_device_type_array = new ArrayList();
                // The header comes from the current file's first line. Empty cells are skipped, so
                // the stored indices count named devices only.
                string[] device_type_line = pvmxxx00_offset_array_list[0].ToString().Split(csv_split_point[0]);
                int count = 0;
                string rename_pvmxxx00_device_type_name = "";
                foreach (string device_type_name in device_type_line)
                {
                    if (device_type_name != "") // 空白をスキップ
                    {
                        rename_pvmxxx00_device_type_name = convert_device_type_name(device_type_name);
                        pvmxxx00_device_type_array.Add(rename_pvmxxx00_device_type_name); // value_name の arraylist を作成
                        // A duplicate converted name makes Hashtable.Add throw.
                        pvmxxx00_device_type_list.Add(rename_pvmxxx00_device_type_name, count); // keyは名前　数値は0-n番
                        count++;
                    }
                }
                // offset値を転写
                if (!make_offset_value_pvmxxx00(pvmxxx00_offset_array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        // pvmxxx00のoffset値をload
        private bool load_offset_value_pvmxxx00(string folder_path, bool is_default_data_load)
        {
            // Picks the default or current pvmxxx00 file, with no merge step. A missing file
            // returns false and keeps the earlier tables.
            string offset_file_path;
            if (is_default_data_load)
            {
                offset_file_path = folder_path + DEFAULT_PVMXXX00_OFFSET_FILE_NAME;
            }
            else
            {
                offset_file_path = folder_path + PVMXXX00_OFFSET_FILE_NAME;
            }

            ArrayList array_list = new ArrayList();
            //ファイルから文字列を配列に取得
            if (File.Exists(offset_file_path))
            {
                StreamReader sr = new StreamReader(offset_file_path);
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // CSVの形式が異なった場合の対策
                    if (csv_split_point == ";")
                    {
                        // Same two-step rewrite as the other loaders, in the same order.
                        line = line.Replace(',', ';');
                        line = line.Replace('.', ',');
                    }

                    array_list.Add(line);
                }
                sr.Close();

                //csvから文字列を取得
                // device type list 初期化
                pvmxxx00_device_type_list = new Hashtable();
                pvmxxx00_device_type_array = new ArrayList();
                // Row 0 must exist. Its non-empty cells define the pvmxxx00 device list and the
                // number of gain/offset pairs each data row must hold.
                string[] device_type_line = array_list[0].ToString().Split(csv_split_point[0]);
                int count = 0;
                string rename_pvmxxx00_device_type_name = "";
                foreach (string device_type_name in device_type_line)
                {
                    if (device_type_name != "") // 空白をスキップ
                    {
                        rename_pvmxxx00_device_type_name = convert_device_type_name(device_type_name);
                        pvmxxx00_device_type_array.Add(rename_pvmxxx00_device_type_name); // value_name の arraylist を作成
                        pvmxxx00_device_type_list.Add(rename_pvmxxx00_device_type_name, count); // keyは名前　数値は0-n番
                        count++;
                    }
                }
                // offset値を転写
                if (!make_offset_value_pvmxxx00(array_list))
                {
                    return false;
                }
                return true;
            }
            return false;
        }


        // pvmxxx00用の追加
        private bool make_offset_value_pvmxxx00(ArrayList array_list)
        {
            // Same layout as bvmhx_offset_list, but the third dimension comes from
            // DefaultColorListPvmxxx00.Length. It is reallocated on every load, so unfilled cells
            // are 0.0.
            pvmxxx00_offset_list = new double[pvmxxx00_device_type_list.Count, probe_list.Count, DefaultColorListPvmxxx00.Length, 2];
            if (!set_offset_value_pvmxxx00(array_list, pvmxxx00_device_type_list.Count)) return false;
            return true;
        }

        // pvmxxx00用の追加のメソッド
        private bool set_offset_value_pvmxxx00(ArrayList array_list, int pvmxxx00_device_type_num)
        {
            // 行数をを参照し繰り返し 最初の２行はメタ情報
            for (int line = 2; line < array_list.Count; line++)
            {
                // csvの中身を「,」で分け配列に、指定の行数ごとにスプリットして分解
                string[] offset_array = array_list[line].ToString().Split(csv_split_point[0]);

                // 列数をcheck
                if (offset_array.Length < (pvmxxx00_device_type_num * 2 + 2))
                {
                    // Rows with fewer than 2 + 2×N fields are skipped, including blank trailing
                    // lines.
                    continue;
                }

                // プローブ名と色の取得
                string offset_array_probe = offset_array[0];
                string offset_array_color = offset_array[1];
                int probe_number = 0;
                int color_number = 0;

                // 数値化
                if (offset_array_probe != "" && offset_array_probe != null)
                {
                    // An unknown probe name yields null from the Hashtable and an empty string
                    // from Convert.ToString. TryParse then fails and the row is skipped.
                    if (!Int32.TryParse(Convert.ToString(probe_list[offset_array_probe]), out probe_number))
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                if (offset_array_color != "" && offset_array_color != null)
                {
                    // Color names are looked up in pvmxxx00_default_color_list, not in the bvmhx
                    // color table.
                    if (!Int32.TryParse(Convert.ToString(pvmxxx00_default_color_list[offset_array_color]), out color_number))
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                // pvmxxx00のデバイス数を参照して、subpixはvalueの数値を取得
                for (int device_count = 0; device_count < pvmxxx00_device_type_num; device_count++)
                {
                    // float型に変換
                    float gain_value;
                    // Gain is read from field 2+2d and offset from 3+2d. The first unparseable
                    // value aborts with false and leaves earlier writes in place.
                    if (!Single.TryParse(offset_array[device_count * 2 + 2], out gain_value))
                    {
                        return false;
                    }
                    float offset_value;
                    if (!Single.TryParse(offset_array[device_count * 2 + 3], out offset_value))
                    {
                        return false;
                    }

                    // 任意の場所に転写
                    pvmxxx00_offset_list[device_count, probe_number, color_number, 0] = gain_value;
                    pvmxxx00_offset_list[device_count, probe_number, color_number, 1] = offset_value;
                }
            }
            // Reached only when every accepted row parsed fully.
            return true;
        }


        /// <summary>
        /// Shows a modal error box owned by the form. It must run on the UI thread, unlike the
        /// Invoke-based variant below.
        /// </summary>
        private void message_box_error_message(string error_message)
        {
            MessageBox.Show(this, error_message, Properties.Resources.ERROR_MESSAGE_FORM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// For worker threads, the message is first stored in invoke_error_message and then shown
        /// by a method marshalled with Control.Invoke. Invoke blocks the caller until the box is
        /// closed.
        /// </summary>
        private void write_message_box_invoke_error_message(string error_message)
        {
            invoke_error_message = error_message;
            this.Invoke(new MethodInvoker(message_box_invoke_error_message));
        }
        /// <summary>
        /// Reads the shared field set just before the Invoke call, since a MethodInvoker cannot
        /// carry arguments.
        /// </summary>
        private void message_box_invoke_error_message()
        {
            MessageBox.Show(this, invoke_error_message, Properties.Resources.ERROR_MESSAGE_FORM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Order matters: open the socket, identify the model, and apply the per-line settings
        /// before the keep-alive thread is released. A false return happens only when the socket
        /// fails to open or the model check fails. An unsupported model still returns true, but no
        /// success message is shown.
        /// </summary>
        private bool connectMonitor(string ip_addr, string monitor_id)
        {
            if (false == connect_target_monitor(ip_addr, monitor_id)) return false;
            if (false == check_monitor_product_name()) return false; // monitor名のcheckおよび、offset値を設定する処理

            // The thread is started only when not running, so a reconnect reuses the
            // already-running thread. IsBackground keeps it from holding the process open after
            // the form closes.
            if (!thread_keep_connect_monitor.IsAlive)
            {
                thread_keep_connect_monitor.IsBackground = true;
                thread_keep_connect_monitor.Start();
            }
            button_AutoAdjustStart_enable_setting();
            // Releases the keep-alive thread, which connect_target_monitor paused with Reset
            // before the socket was opened.
            reset_event_keep_connect_monitor.Set();
            // A setter that rejected the monitor's software version has already called
            // close_tcp_connect, which sets connected_monitor to None. That path skips the success
            // message here.
            if (global_status.connected_monitor != McLineupType.None) // 対応モニタの確認
            {
                string message;
                // P2P mode shows a fixed text. LAN mode appends the monitor ID the user entered.
                if (global_status.is_monitor_p2p_select)
                {
                    message = Properties.Resources.MAIN_FORM_CONNECT_MONITOR_P2P;
                }
                else
                {
                    message = Properties.Resources.MAIN_FORM_CONNECT_MONITOR_LAN + monitor_id;
                }
                label_ConnectedMonitorName.Text = global_status.select_monitor_setting.model_name;
                MessageBox.Show(message);
            }
            return true;
        }

        /// <summary>
        /// Waits at most five seconds for the shared network lock and returns false on timeout
        /// without closing the socket. Everything that talks to the monitor here, including the
        /// per-line setters, runs while this lock is held.
        /// </summary>
        private bool check_monitor_product_name()
        {
            if (false == Monitor.TryEnter(global_status.sync_object_network, (System.TimeSpan)(new TimeSpan(0, 0, 0, 5))))
            {
                return false;
            }
            try
            {
                int result_code;
                // The model name is written straight into select_monitor_setting. An error code or
                // an empty name closes the connection and returns false.
                result_code = control_vmc_command.getModelName(ref global_status.sdcpTcp, sdcp_packet, out global_status.select_monitor_setting.model_name);
                if (ErrorMsg.MNW_NO_ERROR != result_code || "" == global_status.select_monitor_setting.model_name)
                {
                    // エラー処理
                    close_tcp_connect();
                    return false;
                }
                // The name is adjusted in place before classification, so all comparisons below
                // use the renamed value.
                renamePvmLmdModelName(ref global_status.select_monitor_setting.model_name);

                if (ErrorMsg.MNW_NO_ERROR == result_code)
                {
                    string monitorNameTmp = global_status.select_monitor_setting.model_name;
                    string productLine;//製品群

                    // A few models are matched by their full name first. Their shared
                    // five-character prefix would otherwise send them to the broader family
                    // setters.
                    if ((monitorNameTmp == Properties.Resources.MONITOR_MODEL_PVM_X1800)
                        || (monitorNameTmp == Properties.Resources.MONITOR_MODEL_PVM_X2400)
                        || (monitorNameTmp == Properties.Resources.MONITOR_MODEL_PVM_X3200))
                    {
                        productLine = monitorNameTmp;
                    }
                    else if ((monitorNameTmp == Properties.Resources.MONITOR_MODEL_BVM_HX1710)
                        || (monitorNameTmp == Properties.Resources.MONITOR_MODEL_BVM_HX2410)
                        || (monitorNameTmp == Properties.Resources.MONITOR_MODEL_BVM_HX3110))
                    {
                        productLine = monitorNameTmp;
                    }
                    else
                    {
                        // Other names are cut to five characters and compared with the family
                        // prefixes. Remove(5) throws ArgumentOutOfRangeException for a name
                        // shorter than five characters.
                        monitorNameTmp = monitorNameTmp.Remove(5);
                        if (monitorNameTmp == Properties.Resources.MONITOR_MODEL_PVMA ||
                            monitorNameTmp == Properties.Resources.MONITOR_MODEL_LMDA ||
                            monitorNameTmp == Properties.Resources.MONITOR_MODEL_BVM_X ||
                            monitorNameTmp == Properties.Resources.MONITOR_MODEL_PVM_X ||
                            monitorNameTmp == Properties.Resources.MONITOR_MODEL_BVM_HX)
                        {
                            productLine = monitorNameTmp;
                        }
                        else
                        {
                            // A name whose first five characters match none of the listed families
                            // is cut to three. Those three characters are then compared with the
                            // BVM, PVM and LMD resources. Any other value reaches the disconnect
                            // setter.
                            productLine = monitorNameTmp.Remove(3);
                        }
                    }

                    //UI Settings
                    set_product_target_interface_setting(productLine);
                    // Runs after the product-line setter, still inside the lock. It therefore runs
                    // even when that setter has just closed the connection over a version check.
                    set_auto_offset_value();
                }
                else
                {
                    close_tcp_connect();
                    return false;
                }
            }
            finally
            {
                // Reached only after TryEnter succeeded, because the timeout branch returns before
                // the try block.
                Monitor.Exit(global_status.sync_object_network);
            }
            return true;
        }

        /// <summary>
        /// The keep-alive thread is paused before host and packet settings change. On an open
        /// failure the event stays reset and the caller gets false.
        /// </summary>
        private bool connect_target_monitor(string ip_addr, string monitor_id)
        {
            //監視スレッド停止
            reset_event_keep_connect_monitor.Reset();

            //TCP設定
            setConnectMonitorInforman(ip_addr, monitor_id);
            if (false == global_status.sdcpTcp.openTarget())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The event is cleared first, then the method waits 100 ms before closing the socket.
        /// Finally connected_monitor is set to None, which connectMonitor checks before showing its
        /// success message.
        /// </summary>
        private void close_tcp_connect()
        {
            reset_event_keep_connect_monitor.Reset();
            Thread.Sleep(100);
            global_status.sdcpTcp.closeTarget();
            global_status.connected_monitor = McLineupType.None;
        }

        /// <summary>
        /// Family names are checked before the full model names. A model listed in the first group
        /// of check_monitor_product_name arrives here unchanged and is matched only by the last two
        /// branches. Any unmatched value calls the disconnect setter.
        /// </summary>
        private void set_product_target_interface_setting(string productLine)
        {
            //BVM
            if (productLine == Properties.Resources.MONITOR_MODEL_BVM)
            {
                set_BVM_target_setting();
            }
            //PVM
            else if (productLine == Properties.Resources.MONITOR_MODEL_PVM)
            {
                set_PVM_target_setting();
            }
            //LMD
            else if (productLine == Properties.Resources.MONITOR_MODEL_LMD)
            {
                set_LMD_target_setting();
            }
            //PVMA
            else if (productLine == Properties.Resources.MONITOR_MODEL_PVMA)
            {
                set_PVMA_target_setting();
            }
            //LMDA
            else if (productLine == Properties.Resources.MONITOR_MODEL_LMDA)
            {
                set_LMDA_target_setting();
            }
            //BVM-X
            else if (productLine == Properties.Resources.MONITOR_MODEL_BVM_X)
            {
                set_BVMX_target_setting();
            }
            //PVM-X
            else if (productLine == Properties.Resources.MONITOR_MODEL_PVM_X)
            {
                set_PVMX_target_setting();
            }
            //BVM-HX
            else if (productLine == Properties.Resources.MONITOR_MODEL_BVM_HX)
            {
                set_BVMHX_target_setting();
            }
            else if (productLine == Properties.Resources.MONITOR_MODEL_PVM_X1800 || productLine == Properties.Resources.MONITOR_MODEL_PVM_X2400 || productLine == Properties.Resources.MONITOR_MODEL_PVM_X3200)
            {
                set_PVMXXX00_target_setting();
            }
            else if (productLine == Properties.Resources.MONITOR_MODEL_BVM_HX1710 || productLine == Properties.Resources.MONITOR_MODEL_BVM_HX2410 || productLine == Properties.Resources.MONITOR_MODEL_BVM_HX3110)
            {
                set_BVMHXXX10_target_setting();
            }
            else
            {
                set_disconnect_monitor_target_setting();
            }
        }

        // 非対応に接続時の設定
        private void set_disconnect_monitor_target_setting()
        {
            // An unsupported monitor leaves the combo box empty with no selection, and
            // connected_monitor at None suppresses the success message.
            global_status.connected_monitor = McLineupType.None;
            setMonitorLuminanceModeOtherBVM();
            comboBox_ReferenceMonitorDevice.Items.Clear();

        }
        // LMD対応時の設定
        private void set_LMD_target_setting()
        {
            // Selects index 1, so lmd_device_type_array must hold at least two names. Otherwise
            // setting SelectedIndex throws ArgumentOutOfRangeException.
            global_status.connected_monitor = McLineupType.LMD_V2;
            setMonitorLuminanceModeLMD();
            setMonitorLuminanceModeOtherBVM();
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < lmd_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(lmd_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
        }

        // PVM対応時の設定
        private void set_PVM_target_setting()
        {
            // Same pattern as the LMD setter, using pvm_device_type_array. It also requires at
            // least two entries for SelectedIndex 1.
            global_status.connected_monitor = McLineupType.PVM_V2;
            setMonitorLuminanceModePVM();
            setMonitorLuminanceModeOtherBVM();
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < pvm_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(pvm_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
        }

        // BVM対応時の設定
        private void set_BVM_target_setting()
        {

            global_status.connected_monitor = McLineupType.BVM;

            // Sends the control-start command before any query. Result codes of the two queries
            // are stored in result_log and not checked, so a failed query does not stop the setup.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModeBVM(); // 自動色温度設定

            int result_log = getMonitorProductInformation();
            // Must run after getMonitorProductInformation. On success it sets the information mode
            // and then the luminance and color targets that depend on it.
            result_log = getMonitorLuminanceMode();
            setBVMReferenceMonitorList(); // 参照モニターの設定
        }

        // BVM 参照モニターの設定
        private void setBVMReferenceMonitorList()
        {
            // Picks the xyz list or the normal list by is_signal_format_xyz. Index 2 is selected,
            // so the chosen list needs at least three entries.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            // signal xyz対応
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                for (int device_count = 0; device_count < bvm_xyz_device_type_array.Count; device_count++)
                {
                    comboBox_ReferenceMonitorDevice.Items.Add(bvm_xyz_device_type_array[device_count].ToString());
                }
            }
            else
            {
                for (int device_count = 0; device_count < bvm_device_type_array.Count; device_count++)
                {
                    comboBox_ReferenceMonitorDevice.Items.Add(bvm_device_type_array[device_count].ToString());
                }
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
        }




        // PVMA対応時の設定
        private void set_PVMA_target_setting()
        {
            global_status.connected_monitor = McLineupType.PVM_A;
            // Order: control start, luminance mode, product information, then PVMA luminance mode.
            // After these the combo box is filled, and only then is the software version read for
            // the range choice.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModePVMA();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorLuminanceModePVMA();
            setPVMAReferenceMonitorList(); // 参照モニターの設定

            // software_version comes from getMonitorProductInformation. If that call failed, the
            // earlier value is used, and a null value would make StartsWith throw. The checks are
            // prefix matches, so longer version strings starting with a listed prefix also match.
            if (global_status.select_monitor_setting.software_version.StartsWith("1.10") || global_status.select_monitor_setting.software_version.StartsWith("1.11") || global_status.select_monitor_setting.software_version.StartsWith("1.12"))
            {
                // ver v1.1.0のpvmaの解像度 
                global_status.pvma_resolutions.resolution_scale = 1024;
                global_status.pvma_resolutions.user_wb_gain_value_min = 50;
                global_status.pvma_resolutions.user_wb_gain_value_max = 3500;
                global_status.pvma_resolutions.user_wb_bias_value_min = -512;
                global_status.pvma_resolutions.user_wb_bias_value_max = 512;
                global_status.pvma_calc_matrix_value_bias = -55;

            }
            else
            {
                // pvmaの解像度
                global_status.pvma_resolutions.resolution_scale = 128;
                global_status.pvma_resolutions.user_wb_gain_value_min = 6;
                global_status.pvma_resolutions.user_wb_gain_value_max = 437;
                global_status.pvma_resolutions.user_wb_bias_value_min = -2048;
                global_status.pvma_resolutions.user_wb_bias_value_max = 2048;
                global_status.pvma_calc_matrix_value_bias = global_status.pvma_resolutions.calc_matrix_value_bias_from_setting_csv;
            }
        }

        // PVMA設定のcomboboxlist
        private void setPVMAReferenceMonitorList()
        {
            // Reuses the PVM device list. At least two entries are needed for SelectedIndex 1.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < pvm_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(pvm_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
        }


        // LMDA設定
        private void set_LMDA_target_setting()
        {
            global_status.connected_monitor = McLineupType.LMDa;
            // Same query order as the PVMA setter, but with the LMDA luminance mode. There is no
            // version check and no range setup.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModeLMDA();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorLuminanceModeLMDA();
            setLMDAReferenceMonitorList(); // 参照モニターの設定
        }

        // LMDAのcomboboxlist
        private void setLMDAReferenceMonitorList()
        {
            // Reuses the LMD device list. At least two entries are needed for SelectedIndex 1.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < lmd_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(lmd_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
        }


        // BVMX設定
        private void set_BVMX_target_setting()
        {
            global_status.connected_monitor = McLineupType.BVMx;
            // Runs the BVMX queries, fills the combo box, then sets fixed gain/bias limits with no
            // version check.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModeBVMX();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorInformationModeBVMX();
            setBVMXReferenceMonitorList(); // 参照モニターの設定

            // bvmxの解像度
            global_status.bvmx_resolutions.resolution_scale = 1000;
            global_status.bvmx_resolutions.user_wb_gain_value_min = 50;
            global_status.bvmx_resolutions.user_wb_gain_value_max = 3500;
            global_status.bvmx_resolutions.user_wb_bias_value_min = -1500;
            global_status.bvmx_resolutions.user_wb_bias_value_max = 1500;

        }

        // BVMX設定のcomboboxlist
        private void setBVMXReferenceMonitorList()
        {
            // Selects index 2, so bvmx_device_type_array needs at least three entries.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < bvmx_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(bvmx_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
        }



        // PVMX設定
        private void set_PVMX_target_setting()
        {
            global_status.connected_monitor = McLineupType.PVMx;
            // The version check runs after the queries and after the combo box is filled.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModePVMX();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorInformationModePVMX();
            setPVMXReferenceMonitorList(); // 参照モニターの設定

            
            // For the listed version prefixes the connection is closed and the form reset, and an
            // error box is shown, but no false is returned. connectMonitor still returns true, and
            // connected_monitor is None, so its success message is skipped.
            if (global_status.select_monitor_setting.software_version.StartsWith("1.00") || global_status.select_monitor_setting.software_version.StartsWith("1.01") || global_status.select_monitor_setting.software_version.StartsWith("1.10"))
            {
                // 接続の終了
                close_tcp_connect();
                // 接続失敗のためdisconnect処理
                disconnectFormSetting();
                // エラーメッセージの表示
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_MONITOR_NOT_READY);
            }
            else
            {
                // pvmxの解像度
                global_status.pvmx_resolutions.resolution_scale = 1000;
                global_status.pvmx_resolutions.user_wb_gain_value_min = 50;
                global_status.pvmx_resolutions.user_wb_gain_value_max = 3500;
                global_status.pvmx_resolutions.user_wb_bias_value_min = -1500;
                global_status.pvmx_resolutions.user_wb_bias_value_max = 1500;
            }
        }

        /// <summary>
        /// Fills the combo box from pvmx_device_type_array and selects index 1, which needs at
        /// least two entries.
        /// </summary>
        private void setPVMXReferenceMonitorList()
        {
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < pvmx_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(pvmx_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
        }



        // BVMHX設定
        private void set_BVMHX_target_setting()
        {
            global_status.connected_monitor = McLineupType.BVM_HX;
            // Same query sequence as the other setters, with BVMHX information mode.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModeBVMHX();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorInformationModeBVMHX();
            setBVMHXReferenceMonitorList(); // 参照モニターの設定

            // Rejects two version prefixes the same way as the PVMX setter: close, reset the form,
            // show an error, and leave the bvmhx ranges unchanged.
            if (global_status.select_monitor_setting.software_version.StartsWith("1.00") || global_status.select_monitor_setting.software_version.StartsWith("1.01"))
            {
                // 接続の終了
                close_tcp_connect();
                // 接続失敗のためdisconnect処理
                disconnectFormSetting();
                // エラーメッセージの表示
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_MONITOR_NOT_READY);
            }
            else
            {
                global_status.bvmhx_resolutions.resolution_scale = 1000;
                global_status.bvmhx_resolutions.user_wb_gain_value_min = 50;
                global_status.bvmhx_resolutions.user_wb_gain_value_max = 3500;
                global_status.bvmhx_resolutions.user_wb_bias_value_min = -1500;
                global_status.bvmhx_resolutions.user_wb_bias_value_max = 1500;
            }
        }

        // BVMHX設定のcomboboxlist
        private void setBVMHXReferenceMonitorList()
        {
            // The list comes from the bvmhx offset CSV header loaded earlier. Index 2 needs at
            // least three device names in that header.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < bvmhx_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(bvmhx_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
        }





        // PVMXXX00設定
        private void set_PVMXXX00_target_setting()
        {
            global_status.connected_monitor = McLineupType.PVM_HX_xxx00;
            // Queries the monitor and fills the combo box before checking the version.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModePVMXXX00();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorInformationModePVMXXX00();

            setPVMXXX00ReferenceMonitorList(); // 参照モニターの設定

            // Three version prefixes are rejected with the same close, reset and error sequence.
            // connectMonitor then skips its success message because connected_monitor is None.
            if (global_status.select_monitor_setting.software_version.StartsWith("1.00") || global_status.select_monitor_setting.software_version.StartsWith("1.04") || global_status.select_monitor_setting.software_version.StartsWith("2.00"))
            {
                // 接続の終了
                close_tcp_connect();
                // 接続失敗のためdisconnect処理
                disconnectFormSetting();
                // エラーメッセージの表示
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_MONITOR_NOT_READY);
            }
            else
            {
                // pvmxxx00の解像度
                global_status.pvmxxx00_resolutions.resolution_scale = 1000;
                global_status.pvmxxx00_resolutions.user_wb_gain_value_min = 50;
                global_status.pvmxxx00_resolutions.user_wb_gain_value_max = 3500;
                global_status.pvmxxx00_resolutions.user_wb_bias_value_min = -1500;
                global_status.pvmxxx00_resolutions.user_wb_bias_value_max = 1500;
            }
        }

        // pvmxxx00設定のcomboboxlist
        private void setPVMXXX00ReferenceMonitorList()
        {
            // Uses the pvmxxx00 CSV header list. Selecting index 2 needs at least three names.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < pvmxxx00_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(pvmxxx00_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
        }

        // BVMHXXX10設定
        private void set_BVMHXXX10_target_setting()
        {
            global_status.connected_monitor = McLineupType.BVM_HX_xxx10;
            // Same query order as the BVMHX setter, but always applies the fixed limits with no
            // version check.
            control_vms_command.execCommonControlStart(ref global_status.sdcpTcp, sdcp_packet);
            setMonitorLuminanceModeBVMHXXX10();
            int result_log = getMonitorProductInformation();
            result_log = getMonitorInformationModeBVMHXXX10();
            setBVMHXXX10ReferenceMonitorList(); // 参照モニターの設定

            global_status.bvmhxxx10_resolutions.resolution_scale = 1000;
            global_status.bvmhxxx10_resolutions.user_wb_gain_value_min = 50;
            global_status.bvmhxxx10_resolutions.user_wb_gain_value_max = 3500;
            global_status.bvmhxxx10_resolutions.user_wb_bias_value_min = -1500;
            global_status.bvmhxxx10_resolutions.user_wb_bias_value_max = 1500;
        }

        // bvmhxxx10設定のcomboboxlist
        private void setBVMHXXX10ReferenceMonitorList()
        {
            // Shares bvmhx_device_type_array with the BVMHX setter, so both depend on the bvmhx
            // offset file being loaded.
            comboBox_ReferenceMonitorDevice.Items.Clear();
            for (int device_count = 0; device_count < bvmhx_device_type_array.Count; device_count++)
            {
                comboBox_ReferenceMonitorDevice.Items.Add(bvmhx_device_type_array[device_count].ToString());
            }
            comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
        }

        /// <summary>
        /// Stores the address and ID, then sets the packet's connection mode and the TCP host. It
        /// must run before openTarget, as connect_target_monitor does.
        /// </summary>
        private void setConnectMonitorInforman(string ip_addr, string monitor_id)
        {
            global_status.select_monitor_setting.ipAddress = ip_addr;
            global_status.select_monitor_setting.unitId = monitor_id;

            // Only the exact string "0" means P2P. "00" fails this test and reaches byte.Parse,
            // which gives a single connection with ID 0.
            if (string.Compare("0", monitor_id) == 0) // monitor_id == 0 の場合はP2P
            {
                sdcp_packet.setP2pConnection();
            }
            else
            {
                // byte.Parse throws FormatException for non-numeric text and OverflowException
                // above 255. Example: "12" selects a single connection to unit 12.
                byte monitor_id_value = byte.Parse(monitor_id);
                sdcp_packet.setSingleConnection(monitor_id_value);
            }
            global_status.sdcpTcp.setHost(ip_addr);
        }


        // このメソッドはモニタ情報の取得
        private int getMonitorProductInformation()
        {
            // The three out values are copied into select_monitor_setting only on success. On
            // failure the previous model name, serial number and version stay, and only the code
            // reports the failure.
            int result_code;
            string model_name;
            string software_version;
            string serial_number;
            result_code = control_vms_command.execCommonGetProductInformation(ref global_status.sdcpTcp, sdcp_packet, out model_name, out software_version, out serial_number);
            if (ErrorMsg.MNW_NO_ERROR == result_code)
            {
                global_status.select_monitor_setting.model_name = model_name;
                global_status.select_monitor_setting.serial_number = serial_number;
                global_status.select_monitor_setting.software_version = software_version;
            }
            return result_code;
        }

        private int getMonitorLuminanceMode()
        {
            int result_code;
            byte ml;
            // Reads one byte from the monitor, and later steps depend on it.
            result_code = control_vms_command.execGetAutoColorTemperatureTargetLuminanceMode(ref global_status.sdcpTcp, sdcp_packet, out ml);

            if (ErrorMsg.MNW_NO_ERROR == result_code)
            {
                // The byte goes to set_bvm_information_mode first. The luminance target, color
                // target and channel settings follow in that order, only when the query succeeded.
                set_bvm_information_mode(ml);

                set_bvm_connect_luminance_target(); // 自動色温度設定変数を入れる
                set_bvm_connect_color_target();
                changeMonitorChannelSetting();
            }
            return result_code;
        }
        /// <summary>
        /// Picks one of two fixed target_x/target_y pairs by is_signal_format_xyz. It must run
        /// after the information mode is set for the current monitor.
        /// </summary>
        private void set_bvm_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }
   }
}
