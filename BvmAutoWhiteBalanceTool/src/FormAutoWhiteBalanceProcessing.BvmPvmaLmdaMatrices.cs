/*
 * Builds colour correction matrices for three monitor families (BVM, PVMA, LMDA) by nudging the
 * monitor's white-balance bias or gain one channel at a time and reading the colorimeter after
 * each change. Every measurement follows the same cycle: send settings with sendMonitorBiasVaule
 * or sendMonitorGainVaule, sleep for the family's wait time, call readColorTempData, and
 * optionally log the xyY row to matrix_data_writer. The readings are converted to XYZ vectors and
 * passed to global_status.make_matrix, which writes the resulting matrix into a global_status
 * field. Gain methods measure the baseline themselves and hand it back through f_data, while bias
 * methods take a baseline as input. The shared matrix_data_writer is closed by a gain or bias
 * method depending on the is_gain_matirx_make and is_bias_matirx_make flags.
 */
using System.Threading;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
    /// <summary>
    /// Computes global_status.bvm_matrix_bias from five readings: the baseline f_data passed in and
    /// four new ones. Each new reading raises the bias by bvm_calc_matrix_value_bias, first on red,
    /// green and blue alone and then on all three together, while the other channels stay at the
    /// user's current bias. The monitor is not reset afterwards, so it keeps the all-raised bias
    /// when the method returns. All four hardware steps run synchronously on the calling thread, so
    /// each one blocks for bvm_measure_wait_msec plus the meter read.
    /// </summary>
    private void makeBiasCalcMatrixBVM(SysaRia.CIExyY f_data)
    {
        //プローブ位置データ書き込み
        if (global_status.is_debug_file_write)
        {
            // The three header lines open a CSV block in the data log. The "Dafault" row holds the
            // baseline, and the following "Red/Green/Blue/ALL Change" rows line up under the same
            // x,y,Y columns.
            global_status.matrix_data_writer.WriteLine("Bias");
            global_status.matrix_data_writer.WriteLine(",x,y,Y");
            global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
        }

        //RGBの値を変化させた場合の画面データ計測
        SysaRia.CIExyY bvm_clr_r_on_data;
        SysaRia.CIExyY bvm_clr_g_on_data;
        SysaRia.CIExyY bvm_clr_b_on_data;
        SysaRia.CIExyY bvm_clr_rgb_on_data;

        //補正分
        int bvm_bias_add_value = global_status.bvm_calc_matrix_value_bias;

        //赤ON・緑Off・青Off
        sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR + bvm_bias_add_value, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
        // The wait gives the display time to settle on the new bias before the probe is read.
        // Shortening it risks reading a state from before the change.
        Thread.Sleep(global_status.bvm_measure_wait_msec);
        // Red-only step: for example, with a user bias of R=0, G=0, B=0 and a step of 20, the
        // monitor is sent 20, 0, 0 and this reading captures the effect of red alone.
        bvm_clr_r_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", bvm_clr_r_on_data.x, bvm_clr_r_on_data.y, bvm_clr_r_on_data.Y);
        }

        //赤Off・緑ON・青Off
        sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG + bvm_bias_add_value, global_status.currentSettingValue.UserWbBiasB);
        Thread.Sleep(global_status.bvm_measure_wait_msec);
        // Green-only step. Red is sent back at its plain user value here, so each single-channel
        // reading differs from the baseline in exactly one channel.
        bvm_clr_g_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", bvm_clr_g_on_data.x, bvm_clr_g_on_data.y, bvm_clr_g_on_data.Y);
        }

        //赤Off・緑Off・青ON
        sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB + bvm_bias_add_value);
        Thread.Sleep(global_status.bvm_measure_wait_msec);
        // Blue-only step. The same step size is used for all channels, so the three readings are
        // directly comparable.
        bvm_clr_b_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", bvm_clr_b_on_data.x, bvm_clr_b_on_data.y, bvm_clr_b_on_data.Y);
        }

        //赤ON・緑ON・青ON
        sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR + bvm_bias_add_value, global_status.currentSettingValue.UserWbBiasG + bvm_bias_add_value, global_status.currentSettingValue.UserWbBiasB + bvm_bias_add_value);
        Thread.Sleep(global_status.bvm_measure_wait_msec);
        // All three channels are raised together by the same step, for example 20, 20, 20 from a
        // zero bias. This extra reading is passed to make_matrix_bias with the single-channel
        // ones, unlike the gain methods, which take no combined reading.
        bvm_clr_rgb_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("ALL Change,{0},{1},{2}", bvm_clr_rgb_on_data.x, bvm_clr_rgb_on_data.y, bvm_clr_rgb_on_data.Y);
        }

        //計測データをベクトル値に変換
        XYZ_Value kizyun_wp_vector = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
        XYZ_Value bvm_clr_r_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(bvm_clr_r_on_data);
        XYZ_Value bvm_clr_g_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(bvm_clr_g_on_data);
        XYZ_Value bvm_clr_b_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(bvm_clr_b_on_data);
        XYZ_Value bvm_clr_rgb_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(bvm_clr_rgb_on_data);

        //補正マトリクスの作製
        float[,] w_data = new float[3, 3];
        // The step size is passed along with the vectors so the matrix can be scaled to one bias
        // unit. The result goes straight into the global bvm_matrix_bias through the out
        // parameter. Because w_data is also an out parameter, make_matrix_bias must assign it, and
        // its contents come from that call rather than from the array allocated just above.
        global_status.make_matrix.make_matrix_bias(
            global_status.bvm_calc_matrix_value_bias,
            kizyun_wp_vector,
            bvm_clr_r_on_vector,
            bvm_clr_g_on_vector,
            bvm_clr_b_on_vector,
            bvm_clr_rgb_on_vector,
            out global_status.bvm_matrix_bias,
            out w_data);

        //算出した補正マトリクスをファイル書き出し
        if (global_status.is_debug_file_write)
        {
            // The matrix is dumped row by row, with element [i,0], [i,1] and [i,2] joined by
            // commas on line i. The same block is then repeated into matrix_data_writer so the
            // summary file and the raw-data log both hold it.
            global_status.matrix_writer.WriteLine("BIAS");
            global_status.matrix_writer.WriteLine("MARIX");
            global_status.matrix_writer.WriteLine(
                (global_status.bvm_matrix_bias[0, 0]).ToString() + "," +
                (global_status.bvm_matrix_bias[0, 1]).ToString() + "," +
                (global_status.bvm_matrix_bias[0, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (global_status.bvm_matrix_bias[1, 0]).ToString() + "," +
                (global_status.bvm_matrix_bias[1, 1]).ToString() + "," +
                (global_status.bvm_matrix_bias[1, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (global_status.bvm_matrix_bias[2, 0]).ToString() + "," +
                (global_status.bvm_matrix_bias[2, 1]).ToString() + "," +
                (global_status.bvm_matrix_bias[2, 2]).ToString());
            // w_data is written in the same three-row layout right after the matrix.
            global_status.matrix_writer.WriteLine("W_Data");
            global_status.matrix_writer.WriteLine(
                (w_data[0, 0]).ToString() + "," +
                (w_data[0, 1]).ToString() + "," +
                (w_data[0, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (w_data[1, 0]).ToString() + "," +
                (w_data[1, 1]).ToString() + "," +
                (w_data[1, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (w_data[2, 0]).ToString() + "," +
                (w_data[2, 1]).ToString() + "," +
                (w_data[2, 2]).ToString());

            // This is the same BIAS block as above, copied into the raw-data log so the
            // measurements and the resulting matrix sit together.
            global_status.matrix_data_writer.WriteLine("BIAS");
            global_status.matrix_data_writer.WriteLine("MARIX");
            global_status.matrix_data_writer.WriteLine(
                (global_status.bvm_matrix_bias[0, 0]).ToString() + "," +
                (global_status.bvm_matrix_bias[0, 1]).ToString() + "," +
                (global_status.bvm_matrix_bias[0, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (global_status.bvm_matrix_bias[1, 0]).ToString() + "," +
                (global_status.bvm_matrix_bias[1, 1]).ToString() + "," +
                (global_status.bvm_matrix_bias[1, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (global_status.bvm_matrix_bias[2, 0]).ToString() + "," +
                (global_status.bvm_matrix_bias[2, 1]).ToString() + "," +
                (global_status.bvm_matrix_bias[2, 2]).ToString());
            global_status.matrix_data_writer.WriteLine("W_Data");
            global_status.matrix_data_writer.WriteLine(
                (w_data[0, 0]).ToString() + "," +
                (w_data[0, 1]).ToString() + "," +
                (w_data[0, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (w_data[1, 0]).ToString() + "," +
                (w_data[1, 1]).ToString() + "," +
                (w_data[1, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (w_data[2, 0]).ToString() + "," +
                (w_data[2, 1]).ToString() + "," +
                (w_data[2, 2]).ToString());
            //ゲイン測定時のみクローズ
            if (global_status.is_gain_matirx_make)
            {
                // The data log is closed only when is_gain_matirx_make is set, and only inside the
                // debug branch. Writing to matrix_data_writer after this close would throw, so any
                // step that logs later must not run once this branch has executed.
                global_status.matrix_data_writer.Close();
            }
        }
    }

    /// <summary>
    /// Measures the baseline at the user's current gains and returns it through f_data. This is the
    /// same CIExyY type the bias methods take as their baseline. It then scales each channel's gain
    /// by pvma_calc_matrix_value_gain, one at a time, to build global_status.pvma_matrix_gain.
    /// Unlike the bias methods, there is no step that changes all three channels together.
    /// </summary>
    private void makeGainCalcMatrixPVMA(out SysaRia.CIExyY f_data)
    {
        int pvma_gain_r;
        int pvma_gain_g;
        int pvma_gain_b;

        //現在の設定値で基準を計測
        sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
        Thread.Sleep(global_status.pvma_measure_wait_msec);

        // The baseline is assigned before anything else reads f_data, which an out parameter
        // requires.
        f_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            // This opens a "Gain" CSV block in the data log, using the same header layout as the
            // bias blocks.
            global_status.matrix_data_writer.WriteLine("Gain");
            global_status.matrix_data_writer.WriteLine(",x,y,Y");
            global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
        }

        SysaRia.CIExyY pvma_clr_r_on_data;
        SysaRia.CIExyY pvma_clr_g_on_data;
        SysaRia.CIExyY pvma_clr_b_on_data;

        //赤ON・緑Off・青Offの時の変化を計測
        pvma_gain_r = (int)(global_status.currentSettingValue.UserWbGainR * global_status.pvma_calc_matrix_value_gain);
        // Only red uses the scaled value, while green and blue are sent at their user values. This
        // way the reading isolates red's contribution.
        sendMonitorGainVaule(pvma_gain_r, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
        Thread.Sleep(global_status.pvma_measure_wait_msec);
        pvma_clr_r_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", pvma_clr_r_on_data.x, pvma_clr_r_on_data.y, pvma_clr_r_on_data.Y);
        }

        //赤OFF・緑ON・青OFFの時の変化を計測
        pvma_gain_g = (int)(global_status.currentSettingValue.UserWbGainG * global_status.pvma_calc_matrix_value_gain);
        // Red goes back to its user gain in the same command that scales green, so the green
        // reading differs from the baseline only in green.
        sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, pvma_gain_g, global_status.currentSettingValue.UserWbGainB);
        Thread.Sleep(global_status.pvma_measure_wait_msec);
        pvma_clr_g_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", pvma_clr_g_on_data.x, pvma_clr_g_on_data.y, pvma_clr_g_on_data.Y);
        }

        //赤OFF・緑OFF・青ONの時の変化を計測
        pvma_gain_b = (int)(global_status.currentSettingValue.UserWbGainB * global_status.pvma_calc_matrix_value_gain);
        // After this step the monitor keeps the scaled blue gain. Nothing here restores the user
        // gains before returning.
        sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, pvma_gain_b);
        Thread.Sleep(global_status.pvma_measure_wait_msec);
        pvma_clr_b_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", pvma_clr_b_on_data.x, pvma_clr_b_on_data.y, pvma_clr_b_on_data.Y);
        }

        //計測データをベクトル値に変換
        XYZ_Value kizyun_vector = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
        XYZ_Value pvma_clr_r_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_r_on_data);
        XYZ_Value pvma_clr_g_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_g_on_data);
        XYZ_Value pvma_clr_b_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_b_on_data);

        //補正マトリクスの作製
        float[,] w_data = new float[3, 3];
        // Both the initial factor and the measurement factor are passed, so make_matrix_gain can
        // relate the change in each reading to the size of the gain change. The result is written
        // into global pvma_matrix_gain, and w_data is replaced by the callee's out value.
        global_status.make_matrix.make_matrix_gain(
            global_status.pvma_init_matrix_value_gain,
            global_status.pvma_calc_matrix_value_gain,
            kizyun_vector,
            pvma_clr_r_on_vector,
            pvma_clr_g_on_vector,
            pvma_clr_b_on_vector,
            out global_status.pvma_matrix_gain,
            out w_data);

        //算出した補正マトリクスをファイル書き出し
        if (global_status.is_debug_file_write)
        {
            // The GAIN block uses the same row-per-line layout as the BIAS blocks, so a log can
            // contain both in the same format.
            global_status.matrix_writer.WriteLine("GAIN");
            global_status.matrix_writer.WriteLine("MARIX");
            global_status.matrix_writer.WriteLine(
                (global_status.pvma_matrix_gain[0, 0]).ToString() + "," +
                (global_status.pvma_matrix_gain[0, 1]).ToString() + "," +
                (global_status.pvma_matrix_gain[0, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (global_status.pvma_matrix_gain[1, 0]).ToString() + "," +
                (global_status.pvma_matrix_gain[1, 1]).ToString() + "," +
                (global_status.pvma_matrix_gain[1, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (global_status.pvma_matrix_gain[2, 0]).ToString() + "," +
                (global_status.pvma_matrix_gain[2, 1]).ToString() + "," +
                (global_status.pvma_matrix_gain[2, 2]).ToString());
            global_status.matrix_writer.WriteLine("W_Data");
            global_status.matrix_writer.WriteLine(
                (w_data[0, 0]).ToString() + "," +
                (w_data[0, 1]).ToString() + "," +
                (w_data[0, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (w_data[1, 0]).ToString() + "," +
                (w_data[1, 1]).ToString() + "," +
                (w_data[1, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (w_data[2, 0]).ToString() + "," +
                (w_data[2, 1]).ToString() + "," +
                (w_data[2, 2]).ToString());

            global_status.matrix_data_writer.WriteLine("GAIN");
            global_status.matrix_data_writer.WriteLine("MARIX");
            global_status.matrix_data_writer.WriteLine(
                (global_status.pvma_matrix_gain[0, 0]).ToString() + "," +
                (global_status.pvma_matrix_gain[0, 1]).ToString() + "," +
                (global_status.pvma_matrix_gain[0, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (global_status.pvma_matrix_gain[1, 0]).ToString() + "," +
                (global_status.pvma_matrix_gain[1, 1]).ToString() + "," +
                (global_status.pvma_matrix_gain[1, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (global_status.pvma_matrix_gain[2, 0]).ToString() + "," +
                (global_status.pvma_matrix_gain[2, 1]).ToString() + "," +
                (global_status.pvma_matrix_gain[2, 2]).ToString());
            global_status.matrix_data_writer.WriteLine("W_Data");
            global_status.matrix_data_writer.WriteLine(
                (w_data[0, 0]).ToString() + "," +
                (w_data[0, 1]).ToString() + "," +
                (w_data[0, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (w_data[1, 0]).ToString() + "," +
                (w_data[1, 1]).ToString() + "," +
                (w_data[1, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (w_data[2, 0]).ToString() + "," +
                (w_data[2, 1]).ToString() + "," +
                (w_data[2, 2]).ToString());
            //バイアス測定をスキップした場合はここでクローズ
            if (global_status.is_bias_matirx_make)
            {
                // In the gain path the data log is closed when is_bias_matirx_make is already set.
                // This mirrors the bias method, which closes it when is_gain_matirx_make is set.
                global_status.matrix_data_writer.Close();
            }
        }
    }

    /// <summary>
    /// Builds global_status.pvma_matrix_bias in up to two passes. The whole loop is skipped if
    /// is_bias_matirx_make is already true. In each pass every single-channel bias step is read
    /// repeatedly until its luminance Y falls below the baseline Y, with at most three reads per
    /// channel. An all-channel reading and a fresh matrix then follow, and the flag is set once all
    /// three channel readings are below the baseline.
    /// </summary>
    private void makeBiasCalcMatrixPVMA(SysaRia.CIExyY f_data)
    {
        SysaRia.CIExyY pvma_clr_r_on_data;
        SysaRia.CIExyY pvma_clr_g_on_data;
        SysaRia.CIExyY pvma_clr_b_on_data;
        SysaRia.CIExyY pvma_clr_rgb_on_data;

        // Two passes at most, so a monitor whose readings never drop below the baseline still ends
        // after two full measurement rounds. In that case the flag is left unchanged.
        int loop = 2; //PVMA紙では２回実施
        int i = 0;
        // The same step is used for every channel in both passes. It is also the value passed to
        // make_matrix_bias_pvma, so the matrix is scaled to the step that was actually sent.
        int pvma_bias_add_value = global_status.pvma_calc_matrix_value_bias;

        // The flag is both the loop's exit and a global state. Once it is true, later calls skip
        // measuring entirely and the gain methods treat the bias matrix as done.
        while ((!global_status.is_bias_matirx_make) && (loop > 0))
        {
            loop--;
            //プローブ位置データ書き込み
            if (global_status.is_debug_file_write)
            {
                // This header is written on every pass, so a two-pass run leaves two "Bias" blocks
                // in the data log, each with the same baseline row.
                global_status.matrix_data_writer.WriteLine("Bias");          
                global_status.matrix_data_writer.WriteLine(",x,y,Y");          
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            //RGBの値を変化させた場合の画面データ計測
            //赤ON・緑Off・青Off
            sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR + pvma_bias_add_value, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
            // Three tries per channel. For example, with a baseline Y of 100, a first read of 101
            // leaves i at 2 and repeats, a second read of 99.5 stops the loop. If Y never drops
            // below 100, the loop ends with i at 0 and the third reading is kept.
            i = 3;
            //pvma_clr_r_on_data.YがしきいYを下回るまで実施
            do
            {
                // The counter is decremented before the read, so the loop's i > 0 test allows
                // exactly three reads from a start value of 3.
                i--;
                // Each retry waits the full measure time again. A channel that needs all three
                // tries therefore costs three waits, and the display gets more time to settle
                // before each new sample.
                Thread.Sleep(global_status.pvma_measure_wait_msec);
                pvma_clr_r_on_data = readColorTempData();
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", pvma_clr_r_on_data.x, pvma_clr_r_on_data.y, pvma_clr_r_on_data.Y);
                }
            } while ((f_data.Y <= pvma_clr_r_on_data.Y) && (i > 0));

            //赤Off・緑ON・青Off
            sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG + pvma_bias_add_value, global_status.currentSettingValue.UserWbBiasB);
            i = 3;
            //pvma_clr_g_on_data.YがしきいYを下回るまで実施
            do
            {
                // Same retry rule for green: a reading equal to the baseline Y counts as not yet
                // below and triggers another read.
                i--;
                Thread.Sleep(global_status.pvma_measure_wait_msec);
                pvma_clr_g_on_data = readColorTempData();
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", pvma_clr_g_on_data.x, pvma_clr_g_on_data.y, pvma_clr_g_on_data.Y);
                }
            } while ((f_data.Y <= pvma_clr_g_on_data.Y) && (i > 0));

            //赤Off・緑Off・青ON
            sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB + pvma_bias_add_value);
            // Blue uses the same three-try limit. Whatever reading the loop ends on is used for
            // the matrix, whether or not it went below the baseline.
            i = 3;
            //pvma_clr_b_on_data.YがしきいYを下回るまで実施
            do
            {
                i--;
                Thread.Sleep(global_status.pvma_measure_wait_msec);
                pvma_clr_b_on_data = readColorTempData();
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", pvma_clr_b_on_data.x, pvma_clr_b_on_data.y, pvma_clr_b_on_data.Y);
                }
            } while ((f_data.Y <= pvma_clr_b_on_data.Y) && (i > 0));

            //赤ON・緑ON・青ON
            sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR + pvma_bias_add_value, global_status.currentSettingValue.UserWbBiasG + pvma_bias_add_value, global_status.currentSettingValue.UserWbBiasB + pvma_bias_add_value);

            //少し輝度が安定するのを待ってから計測
            Thread.Sleep(global_status.pvma_measure_wait_msec);
            // The all-channel reading is taken once, with no retry, because the exit test below
            // only checks the three single-channel readings.
            pvma_clr_rgb_on_data = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("ALL Change,{0},{1},{2}", pvma_clr_rgb_on_data.x, pvma_clr_rgb_on_data.y, pvma_clr_rgb_on_data.Y);
            }

            //計測データをベクトル値に変換
            XYZ_Value kizyun_wp_vector = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            XYZ_Value pvma_clr_r_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_r_on_data);
            XYZ_Value pvma_clr_g_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_g_on_data);
            XYZ_Value pvma_clr_b_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_b_on_data);
            XYZ_Value pvma_clr_rgb_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(pvma_clr_rgb_on_data);


            //補正マトリクスの作製
            float[,] w_data = new float[3, 3];
            // Each pass overwrites global pvma_matrix_bias, so after two passes the matrix comes
            // from the second pass's readings. This happens even when the first pass did not
            // satisfy the exit test.
            global_status.make_matrix.make_matrix_bias_pvma(
                pvma_bias_add_value,
                kizyun_wp_vector,
                pvma_clr_r_on_vector,
                pvma_clr_g_on_vector,
                pvma_clr_b_on_vector,
                pvma_clr_rgb_on_vector,
                out global_status.pvma_matrix_bias,
                out w_data);

            //算出した補正マトリクスをファイル書き出し
            if (global_status.is_debug_file_write)
            {
                // Each pass appends its own BIAS block to both writers. A two-pass run therefore
                // shows two matrices, and the last one is the one kept.
                global_status.matrix_writer.WriteLine("BIAS");
                global_status.matrix_writer.WriteLine("MARIX");
                global_status.matrix_writer.WriteLine(
                    (global_status.pvma_matrix_bias[0, 0]).ToString() + "," +
                    (global_status.pvma_matrix_bias[0, 1]).ToString() + "," +
                    (global_status.pvma_matrix_bias[0, 2]).ToString());
                global_status.matrix_writer.WriteLine(
                    (global_status.pvma_matrix_bias[1, 0]).ToString() + "," +
                    (global_status.pvma_matrix_bias[1, 1]).ToString() + "," +
                    (global_status.pvma_matrix_bias[1, 2]).ToString());
                global_status.matrix_writer.WriteLine(
                    (global_status.pvma_matrix_bias[2, 0]).ToString() + "," +
                    (global_status.pvma_matrix_bias[2, 1]).ToString() + "," +
                    (global_status.pvma_matrix_bias[2, 2]).ToString());
                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(
                    (w_data[0, 0]).ToString() + "," +
                    (w_data[0, 1]).ToString() + "," +
                    (w_data[0, 2]).ToString());
                global_status.matrix_writer.WriteLine(
                    (w_data[1, 0]).ToString() + "," +
                    (w_data[1, 1]).ToString() + "," +
                    (w_data[1, 2]).ToString());
                global_status.matrix_writer.WriteLine(
                    (w_data[2, 0]).ToString() + "," +
                    (w_data[2, 1]).ToString() + "," +
                    (w_data[2, 2]).ToString());

                global_status.matrix_data_writer.WriteLine("BIAS");
                global_status.matrix_data_writer.WriteLine("MARIX");
                global_status.matrix_data_writer.WriteLine(
                    (global_status.pvma_matrix_bias[0, 0]).ToString() + "," +
                    (global_status.pvma_matrix_bias[0, 1]).ToString() + "," +
                    (global_status.pvma_matrix_bias[0, 2]).ToString());
                global_status.matrix_data_writer.WriteLine(
                    (global_status.pvma_matrix_bias[1, 0]).ToString() + "," +
                    (global_status.pvma_matrix_bias[1, 1]).ToString() + "," +
                    (global_status.pvma_matrix_bias[1, 2]).ToString());
                global_status.matrix_data_writer.WriteLine(
                    (global_status.pvma_matrix_bias[2, 0]).ToString() + "," +
                    (global_status.pvma_matrix_bias[2, 1]).ToString() + "," +
                    (global_status.pvma_matrix_bias[2, 2]).ToString());
                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(
                    (w_data[0, 0]).ToString() + "," +
                    (w_data[0, 1]).ToString() + "," +
                    (w_data[0, 2]).ToString());
                global_status.matrix_data_writer.WriteLine(
                    (w_data[1, 0]).ToString() + "," +
                    (w_data[1, 1]).ToString() + "," +
                    (w_data[1, 2]).ToString());
                global_status.matrix_data_writer.WriteLine(
                    (w_data[2, 0]).ToString() + "," +
                    (w_data[2, 1]).ToString() + "," +
                    (w_data[2, 2]).ToString());
            }
            //全色で輝度が基準を下回ったら次に進む
            if ((f_data.Y > pvma_clr_r_on_data.Y) && (f_data.Y > pvma_clr_b_on_data.Y) && (f_data.Y > pvma_clr_g_on_data.Y))
            {
                // All three single-channel readings must be strictly below the baseline Y. For
                // example, red 99, green 98 and blue 100 against a baseline of 100 fails on blue,
                // so a second pass runs if one remains. Setting the flag also changes the close
                // decision in the gain methods.
                global_status.is_bias_matirx_make = true;
            }
        }
        //最後のみクローズ
        if (global_status.is_gain_matirx_make)
        {
            // The close here needs both the gain flag and debug writing. It sits outside the while
            // loop, so it runs even when the loop was skipped because the bias matrix was already
            // made.
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.Close();
            }
        }
    }

    /// <summary>
    /// Follows the same sequence as the PVMA gain method but uses the lmda_ wait time, factors and
    /// target field, writing global_status.lmda_matrix_gain. The baseline reading is returned
    /// through f_data.
    /// </summary>
    private void makeGainCalcMatrixLMDA(out SysaRia.CIExyY f_data)
    {
        int lmda_gain_r;
        int lmda_gain_g;
        int lmda_gain_b;

        //現在の設定値で基準を計測
        sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
        Thread.Sleep(global_status.lmda_measure_wait_msec);

        // f_data is filled from the meter before any logging or scaling uses it.
        f_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Gain");
            global_status.matrix_data_writer.WriteLine(",x,y,Y");
            global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
        }

        SysaRia.CIExyY lmda_clr_r_on_data;
        SysaRia.CIExyY lmda_clr_g_on_data;
        SysaRia.CIExyY lmda_clr_b_on_data;

        //赤ON・緑Off・青Offの時の変化を計測
        lmda_gain_r = (int)(global_status.currentSettingValue.UserWbGainR * global_status.lmda_calc_matrix_value_gain);
        // Red gain is scaled by lmda_calc_matrix_value_gain and truncated by the int cast. For
        // example, 400 × 0.9 = 360, and any fractional part would be dropped.
        sendMonitorGainVaule(lmda_gain_r, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
        Thread.Sleep(global_status.lmda_measure_wait_msec);
        lmda_clr_r_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", lmda_clr_r_on_data.x, lmda_clr_r_on_data.y, lmda_clr_r_on_data.Y);
        }

        //赤OFF・緑ON・青OFFの時の変化を計測
        lmda_gain_g = (int)(global_status.currentSettingValue.UserWbGainG * global_status.lmda_calc_matrix_value_gain);
        // Red returns to its user gain in this same command, so only green differs from the
        // baseline here.
        sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, lmda_gain_g, global_status.currentSettingValue.UserWbGainB);
        Thread.Sleep(global_status.lmda_measure_wait_msec);
        lmda_clr_g_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", lmda_clr_g_on_data.x, lmda_clr_g_on_data.y, lmda_clr_g_on_data.Y);
        }

        //赤OFF・緑OFF・青ONの時の変化を計測
        lmda_gain_b = (int)(global_status.currentSettingValue.UserWbGainB * global_status.lmda_calc_matrix_value_gain);
        // The monitor is left with this scaled blue gain when the method returns.
        sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, lmda_gain_b);
        Thread.Sleep(global_status.lmda_measure_wait_msec);
        lmda_clr_b_on_data = readColorTempData();
        if (global_status.is_debug_file_write)
        {
            global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", lmda_clr_b_on_data.x, lmda_clr_b_on_data.y, lmda_clr_b_on_data.Y);
        }

        //計測データをベクトル値に変換
        XYZ_Value kizyun_vector = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
        XYZ_Value lmda_clr_r_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(lmda_clr_r_on_data);
        XYZ_Value lmda_clr_g_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(lmda_clr_g_on_data);
        XYZ_Value lmda_clr_b_on_vector = global_status.make_matrix.conv_xyY_to_XYZ(lmda_clr_b_on_data);

        //補正マトリクスの作製
        float[,] w_data = new float[3, 3];
        // This uses the same routine as the PVMA gain method but with the LMDA init and
        // measurement factors. The result lands in global lmda_matrix_gain, and w_data is replaced
        // by the out value.
        global_status.make_matrix.make_matrix_gain(
            global_status.lmda_init_matrix_value_gain,
            global_status.lmda_calc_matrix_value_gain,
            kizyun_vector,
            lmda_clr_r_on_vector,
            lmda_clr_g_on_vector,
            lmda_clr_b_on_vector,
            out global_status.lmda_matrix_gain,
            out w_data);

        //算出した補正マトリクスをファイル書き出し
        if (global_status.is_debug_file_write)
        {
            // The matrix and w_data are dumped in the same comma-separated row format as the other
            // methods.
            global_status.matrix_writer.WriteLine("GAIN");
            global_status.matrix_writer.WriteLine("MARIX");
            global_status.matrix_writer.WriteLine(
                (global_status.lmda_matrix_gain[0, 0]).ToString() + "," +
                (global_status.lmda_matrix_gain[0, 1]).ToString() + "," +
                (global_status.lmda_matrix_gain[0, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (global_status.lmda_matrix_gain[1, 0]).ToString() + "," +
                (global_status.lmda_matrix_gain[1, 1]).ToString() + "," +
                (global_status.lmda_matrix_gain[1, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (global_status.lmda_matrix_gain[2, 0]).ToString() + "," +
                (global_status.lmda_matrix_gain[2, 1]).ToString() + "," +
                (global_status.lmda_matrix_gain[2, 2]).ToString());
            global_status.matrix_writer.WriteLine("W_Data");
            global_status.matrix_writer.WriteLine(
                (w_data[0, 0]).ToString() + "," +
                (w_data[0, 1]).ToString() + "," +
                (w_data[0, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (w_data[1, 0]).ToString() + "," +
                (w_data[1, 1]).ToString() + "," +
                (w_data[1, 2]).ToString());
            global_status.matrix_writer.WriteLine(
                (w_data[2, 0]).ToString() + "," +
                (w_data[2, 1]).ToString() + "," +
                (w_data[2, 2]).ToString());

            // The GAIN block is repeated into the data log so the raw readings and the matrix stay
            // together.
            global_status.matrix_data_writer.WriteLine("GAIN");
            global_status.matrix_data_writer.WriteLine("MARIX");
            global_status.matrix_data_writer.WriteLine(
                (global_status.lmda_matrix_gain[0, 0]).ToString() + "," +
                (global_status.lmda_matrix_gain[0, 1]).ToString() + "," +
                (global_status.lmda_matrix_gain[0, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (global_status.lmda_matrix_gain[1, 0]).ToString() + "," +
                (global_status.lmda_matrix_gain[1, 1]).ToString() + "," +
                (global_status.lmda_matrix_gain[1, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (global_status.lmda_matrix_gain[2, 0]).ToString() + "," +
                (global_status.lmda_matrix_gain[2, 1]).ToString() + "," +
                (global_status.lmda_matrix_gain[2, 2]).ToString());
            global_status.matrix_data_writer.WriteLine("W_Data");
            global_status.matrix_data_writer.WriteLine(
                (w_data[0, 0]).ToString() + "," +
                (w_data[0, 1]).ToString() + "," +
                (w_data[0, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (w_data[1, 0]).ToString() + "," +
                (w_data[1, 1]).ToString() + "," +
                (w_data[1, 2]).ToString());
            global_status.matrix_data_writer.WriteLine(
                (w_data[2, 0]).ToString() + "," +
                (w_data[2, 1]).ToString() + "," +
                (w_data[2, 2]).ToString());
            //バイアス測定をスキップした場合はここでクローズ
            if (global_status.is_bias_matirx_make)
            {
                // As in the PVMA gain method, the data log is closed here only when
                // is_bias_matirx_make is set and debug writing is on.
                global_status.matrix_data_writer.Close();
            }
        }
    }
    }
}
