/*
 * Tests the main window and the white-balance maths inside one process, each test on its own copy
 * of the program's data folder. Field and Call reach private members of MainFormAutoWhiteBalance
 * by reflection, so a renamed member makes GetField or GetMethod return null and the test throws.
 * One test checks the probe and preset lists. One builds a gain matrix from a simulated linear
 * display and checks that the next gain hits the target. Two rewrite the PVM offset CSV files
 * before the window reads them.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BvmAutoWhiteBalanceTool;
using SysaRia;
using Xunit;

// The main window, built from the data files in the folder the program reads. Each test gets a
// fresh folder (XDG_CONFIG_HOME points the application-data folder at a temporary directory).
public class AppTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder, released in
    /// Dispose.
    /// </summary>
    private readonly ProgramFolder folder = new ProgramFolder();

    public void Dispose()
    {
        folder.Dispose();
    }

    private static object Field(object form, string name)
    {
        // GetField looks only at fields declared on MainFormAutoWhiteBalance itself, not at
        // private fields of its base classes.
        return typeof(MainFormAutoWhiteBalance).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    private static object Call(object form, string name, params object[] args)
    {
        // Invoke wraps an exception thrown by the called method in a TargetInvocationException.
        return typeof(MainFormAutoWhiteBalance).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
    }

    [Fact]
    public void MainWindowListsTheTenProbesAndEachFamilysPresets()
    {
        using (MainFormAutoWhiteBalance form = new MainFormAutoWhiteBalance())
        {
            Assert.False(form.IsDisposed);

            // The probe combo offers every probe the program knows, under the names it knows them by.
            ComboBox probes = (ComboBox)Field(form, "comboBox_SelectProbe");
            Hashtable probe_list = (Hashtable)Field(form, "probe_list");
            // Each listed name must also be a key of probe_list, because the offset lookup below
            // takes its probe index from there.
            Assert.Equal(10, probes.Items.Count);
            foreach (object probe in probes.Items)
            {
                Assert.True(probe_list.ContainsKey(probe), probe.ToString());
            }

            // Every family (BVM both signal formats, then codes 2-10) lists presets, and each preset
            // other than measured data sets a target.
            ComboBox presets = (ComboBox)Field(form, "comboBox_DefaultTarget");
            GlobalStatus status = form.global_status;
            for (int code = 0; code <= 10; code++)
            {
                // Code 0 and code 1 both select monitor 1: code 0 with the XYZ signal format and
                // code 1 without it. This covers both BVM formats.
                status.connected_monitor = code == 0 ? 1 : code;
                status.select_monitor_setting.is_signal_format_xyz = code == 0;
                Call(form, "setDefaultTargetMenuList");
                Assert.NotEmpty(presets.Items);
                foreach (object preset in presets.Items)
                {
                    if (preset.ToString() == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                    {
                        continue;
                    }
                    // Clearing target_x first means a value above 0 proves that setTargetValue
                    // wrote this preset's target.
                    status.target_value_setting.target_x = 0;
                    Call(form, "setTargetValue", preset.ToString());
                    Assert.True(status.target_value_setting.target_x > 0, "code " + code + ": " + preset);
                }
            }
        }
    }

    // A linear display: XYZ = gain R * red + gain G * green + gain B * blue (primaries at gain 1).
    private static readonly double[][] primaries =
    {
        new[] { 41.24, 21.26, 1.93 }, new[] { 35.76, 71.52, 11.92 }, new[] { 18.05, 7.22, 95.05 },
    };

    /// <summary>
    /// Example: Show(1, 1, 1) sums to X 95.05, Y 100.00, Z 108.90, giving x ≈ 0.3127, y = 0.3290, Y
    /// = 100.
    /// </summary>
    private static CIExyY Show(double r, double g, double b)
    {
        double[] gains = { r, g, b };
        double X = 0, Y = 0, Z = 0;
        for (int c = 0; c < 3; c++)
        {
            X += gains[c] * primaries[c][0];
            Y += gains[c] * primaries[c][1];
            Z += gains[c] * primaries[c][2];
        }
        return new CIExyY { x = (float)(X / (X + Y + Z)), y = (float)(Y / (X + Y + Z)), Y = (float)Y };
    }

    [Fact]
    public void GainMatrixFromOneStepPerChannelReachesTheTarget()
    {
        GlobalStatus status = new GlobalStatus();
        float init = status.bvm_init_matrix_value_gain, step = status.bvm_calc_matrix_value_gain;
        float[,] sensitivity;
        // The matrix comes from one base reading plus one reading per channel with only that
        // channel raised to step. Its result goes into status.bvm_matrix_gain, where the
        // calculator below reads it.
        status.make_matrix.make_matrix_gain(init, step,
            status.make_matrix.conv_xyY_to_XYZ(Show(init, init, init)),
            status.make_matrix.conv_xyY_to_XYZ(Show(step, init, init)),
            status.make_matrix.conv_xyY_to_XYZ(Show(init, step, init)),
            status.make_matrix.conv_xyY_to_XYZ(Show(init, init, step)),
            out status.bvm_matrix_gain, out sensitivity);

        CalculateMonitorSettingValue calc = new CalculateMonitorSettingValue(ref status);
        // Target x and y are ten-thousandths (2830 is 0.283) and Y is 80. The current gains are
        // 1000 each, and the new gains are later divided by 1000 to scale them back to the
        // simulated display's gain 1.
        calc.guessNextGainUserWb(2830, 2970, 80.0F, 1000, 1000, 1000);

        CIExyY shown = Show(status.currentSettingValue.UserWbGainR / 1000.0,
                            status.currentSettingValue.UserWbGainG / 1000.0,
                            status.currentSettingValue.UserWbGainB / 1000.0);
        Assert.InRange(shown.x, 0.282F, 0.284F);
        Assert.InRange(shown.y, 0.296F, 0.298F);
        Assert.InRange(shown.Y, 79.5F, 80.5F);
    }

    // Offset of (PVM device 0, probe, colour) as the main window loaded it.
    private static double PvmOffsetX(MainFormAutoWhiteBalance form, string probe, string colour)
    {
        // The table is indexed [device, probe, colour, component]. This reads device 0, component
        // 0.
        double[,,,] table = (double[,,,])Field(form, "pvm_offset_list");
        // Convert.ToInt32 accepts whichever integer type the hashtable holds in its boxed values.
        int p = Convert.ToInt32(((Hashtable)Field(form, "probe_list"))[probe]);
        int c = Convert.ToInt32(((Hashtable)Field(form, "pvm_lmd_default_color_list"))[colour]);
        return table[0, p, c, 0];
    }

    private void SetRow(string file, string probe, string colour, string values)
    {
        string path = Path.Combine(folder.dataFolder, file);
        string[] lines = File.ReadAllLines(path);
        for (int i = 2; i < lines.Length; i++)
        {
            if (lines[i].StartsWith(probe + "," + colour + ","))
            {
                lines[i] = probe + "," + colour + "," + values;
            }
        }
        File.WriteAllLines(path, lines);
    }

    [Fact]
    public void WithoutACustomOffsetFileTheDefaultFileIsUsed()
    {
        string probe = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_CA310;
        string colour = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65;
        // No PVM_OFFSET_V2.csv is written, so 0.012 can only come from the default file.
        SetRow("DEFAULT_PVM_OFFSET_V2.csv", probe, colour, "0.012,0.000,0.000,0.000");

        using (MainFormAutoWhiteBalance form = new MainFormAutoWhiteBalance())
        {
            Assert.False(form.IsDisposed);
            Assert.Equal(0.012, PvmOffsetX(form, probe, colour), 5);
        }
    }

    [Fact]
    public void ACustomOffsetFilesValuesWinOverTheDefaults()
    {
        string probe = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_CA310;
        string d65 = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65;
        string d93 = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93;
        SetRow("DEFAULT_PVM_OFFSET_V2.csv", probe, d65, "0.005,0.000,0.000,0.000");
        SetRow("DEFAULT_PVM_OFFSET_V2.csv", probe, d93, "0.007,0.000,0.000,0.000");
        // The custom file holds the D65 row only, and rows for a probe and a colour this program
        // does not know, which are skipped; the D93 row comes from the default file.
        string[] header = File.ReadAllLines(Path.Combine(folder.dataFolder, "DEFAULT_PVM_OFFSET_V2.csv"));
        // The custom file copies the default file's two header lines, because rows are only read
        // from the third line on.
        File.WriteAllLines(Path.Combine(folder.dataFolder, "PVM_OFFSET_V2.csv"),
            new[] { header[0], header[1], "CA-100," + d65 + ",0.030,0.000,0.000,0.000", probe + ",D50,0.040,0.000,0.000,0.000", probe + "," + d65 + ",0.020,0.000,0.000,0.000" });

        using (MainFormAutoWhiteBalance form = new MainFormAutoWhiteBalance())
        {
            Assert.False(form.IsDisposed);
            // 0.020 from the custom file replaces the default file's 0.005.
            Assert.Equal(0.020, PvmOffsetX(form, probe, d65), 5);
            Assert.Equal(0.007, PvmOffsetX(form, probe, d93), 5);
        }
    }
}
