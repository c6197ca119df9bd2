using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BvmAutoWhiteBalanceTool;
using MonitorStandIn;
using Xunit;
using R = BvmAutoWhiteBalanceTool.Properties.Resources;

// The main window's jobs, driven through its own handlers against the stand-in monitor (and the
// instrument stand-in that measures its light). Dialogs are answered by a timer on the UI thread:
// message boxes are closed and their texts kept, other dialogs get their OK (the network adapter
// dialog on 127.0.0.1).
public class MainWindowTests : IDisposable
{
    /// <summary>
    /// Built before the form exists, so the form's constructor already reads the copies of the
    /// shipped data files in this test's own temporary folder.
    /// </summary>
    private readonly ProgramFolder folder = new ProgramFolder();
    /// <summary>
    /// Texts of message boxes in the order AnswerDialogs closed them; tests check them with
    /// Contains, and one test clears the list between two checks.
    /// </summary>
    private readonly List<string> messages = new List<string>();
    /// <summary>
    /// A Windows Forms timer ticks only while messages are pumped, either by Until's DoEvents or by
    /// a modal dialog's own loop, so it can still answer a dialog that a handler is blocked on.
    /// </summary>
    private readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 100 };
    /// <summary>
    /// Null when the test started no monitor, or after StopMonitorUntilNotConnected, so Dispose
    /// does not stop it twice.
    /// </summary>
    private StandInMonitor monitor;
    private MainFormAutoWhiteBalance form;

    public MainWindowTests()
    {
        dialogs.Tick += AnswerDialogs;
        dialogs.Start();
    }

    public void Dispose()
    {
        // The form is closed first, while the data folder still exists, so the offsets that Exit
        // saves have somewhere to go.
        if (form != null)
        {
            Close();
        }
        // Stopped only after the form has exited, so any dialog raised during the exit is still
        // answered.
        dialogs.Dispose();
        if (monitor != null)
        {
            monitor.Stop();
        }
        folder.Dispose();
    }

    private void AnswerDialogs(object sender, EventArgs e)
    {
        // Matches are gathered first, because closing a form while enumerating
        // Application.OpenForms would change the collection during enumeration.
        List<Form> open = new List<Form>();
        foreach (Form f in Application.OpenForms)
        {
            if (!(f is MainFormAutoWhiteBalance) && AutoWhiteBalanceTests.Shown(f)) open.Add(f);
        }
        foreach (Form f in open)
        {
            // A form with a private msgbox_text field counts as a message box: its text is kept
            // and it is closed without pressing any button.
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (text != null)
            {
                messages.Add((string)text.GetValue(f));
                f.Close();
                continue;
            }
            foreach (Control c in All(f))
            {
                if (c is ListBox list)
                {
                    list.SelectedIndex = list.FindString("127.0.0.1");
                }
            }
            foreach (Control c in All(f))
            {
                // Every button whose text is exactly "OK" is clicked, however deeply it is nested.
                if (c is Button b && b.Text == "OK")
                {
                    b.PerformClick();
                }
            }
        }
    }

    /// <summary>
    /// Depth-first walk that yields each control before its children, so buttons and lists inside
    /// panels or group boxes are found too.
    /// </summary>
    private static IEnumerable<Control> All(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control d in All(c)) yield return d;
        }
    }

    private void Open()
    {
        form = new MainFormAutoWhiteBalance();
        Assert.False(form.IsDisposed);
        // Show is modeless, so the test continues at once with the form on screen.
        form.Show();
    }

    // Close as File > Exit does (the offsets are saved), then let the form go.
    private void Close()
    {
        if (form.global_status.doneNetwrokAdapterSetting)
        {
            Call("resetNetworkSetting");
        }
        // Handlers take (sender, e); the exit handler gets a null sender. Setting form to null
        // afterwards keeps Dispose from closing it a second time.
        Call("exitToolStripMenuItem_Click", null, EventArgs.Empty);
        form.Dispose();
        form = null;
    }

    /// <summary>
    /// Returns true as soon as done holds, without pumping if it already holds. Otherwise it pumps
    /// messages and sleeps about 20 ms per round, giving up once timeout_ms has passed; the default
    /// of 10000 ms allows at most about 500 rounds.
    /// </summary>
    internal static bool Until(Func<bool> done, int timeout_ms = 10000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.ElapsedMilliseconds > timeout_ms) return false;
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    private T Field<T>(string name)
    {
        // An unknown name gives a null FieldInfo and a NullReferenceException, and T must match
        // the field's type. Call works the same way, and Invoke wraps any exception from the
        // handler in a TargetInvocationException.
        return (T)typeof(MainFormAutoWhiteBalance).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    private object Call(string name, params object[] args)
    {
        return typeof(MainFormAutoWhiteBalance).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
    }

    private void Click(string handler)
    {
        Call(handler, null, EventArgs.Empty);
    }

    private void StartMonitor(string model, byte unit_id)
    {
        monitor = new StandInMonitor(model, unit_id);
        monitor.Start();
    }

    // Network Setup on 127.0.0.1, wait until the monitor is heard, pick it from the list, connect.
    private void ConnectByList(byte unit_id)
    {
        Click("button_NetworkSetup_Click");
        // The list count is read under the form's own sync_object_sdap_list lock, and polled until
        // the monitor's announcement has been heard.
        Assert.True(Until(() => { lock (Field<object>("sync_object_sdap_list")) return form.global_status.sdapList.Count > 0; }));
        Click("button_ShowList_Click");
        Assert.Equal(unit_id.ToString(), Field<TextBox>("textBox_MonitorId").Text);
        Click("button_ConnectMonitor_Click");
    }

    // Stopping the monitor is noticed by the keep-alive poll, which parks itself after that.
    private void StopMonitorUntilNotConnected()
    {
        // Nulling the field keeps Dispose from stopping the monitor again. The test waits for both
        // the label and the disconnect message.
        monitor.Stop();
        monitor = null;
        Assert.True(Until(() => Field<Label>("label_ConnectedMonitorName").Text == "Not Connected"));
        Assert.True(Until(() => messages.Contains(R.ERROR_MESSAGE_NETWORK_DISCONNECT)));
    }

    [Fact]
    public void MonitorHeardOnTheLanIsConnectedByItsIdUntilItStops()
    {
        StartMonitor("BVM-X300", 5);
        Open();

        ConnectByList(5);

        Assert.Contains(R.MAIN_FORM_CONNECT_MONITOR_LAN + "5", messages);
        Assert.Equal("127.0.0.1", Field<TextBox>("textBox_MonitorIpAddress").Text);
        Assert.Equal("BVM-X300", Field<Label>("label_ConnectedMonitorName").Text);
        Assert.Equal(6, form.global_status.connected_monitor);
        Assert.Equal(new object[] { "CRT", "LCD", "CAL-XYZ" }, new ArrayList(Field<ComboBox>("comboBox_ReferenceMonitorDevice").Items).ToArray());
        Assert.Equal("0.313", Field<TextBox>("textBox_Targetx").Text);

        StopMonitorUntilNotConnected();
        Assert.Equal(0, form.global_status.connected_monitor);
    }

    [Fact]
    public void PeerToPeerConnectsToTheConfiguredAddress()
    {
        StartMonitor("PVM-X550", 1);
        Open();
        Click("button_NetworkSetup_Click");
        // Once peer-to-peer is chosen, Connect goes straight to the configured address and skips
        // the SDAP list.
        Field<RadioButton>("radioButton_PeerToPeer").Checked = true;

        Click("button_ConnectMonitor_Click");

        Assert.Contains(R.MAIN_FORM_CONNECT_MONITOR_P2P, messages);
        Assert.Equal("127.0.0.1", Field<TextBox>("textBox_MonitorIpAddress").Text);
        Assert.Equal(7, form.global_status.connected_monitor);
        StopMonitorUntilNotConnected();
    }

    private static double Reading(TextBox box)
    {
        double value;
        // Parsed in the current culture, in which the form writes its numbers. Empty or partial
        // text gives NaN, and any comparison with NaN is false, so Until keeps polling instead of
        // throwing.
        return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : double.NaN;
    }

    [Fact]
    public void ChosenProbeMeasuresTheMonitorAndFollowsItsGain()
    {
        StartMonitor("BVM-X300", 1);
        Open();
        ComboBox probes = Field<ComboBox>("comboBox_SelectProbe");
        probes.SelectedItem = R.MAIN_FORM_PROBE_SPECBOS1211;
        // Setting SelectedItem in code does not raise this user event, so the handler is invoked
        // directly; the test then waits for the probe to report calibrated.
        Click("comboBox_SelectProbe_SelectionChangeCommitted");
        Assert.True(Until(() => Field<Label>("label_ProbeStatus").Text == R.MAIN_FORM_PROBE_STATUS_CALIBRATED));

        // The same button both starts and stops measuring; the probe list stays disabled while
        // measuring runs.
        Click("button_StartMeasuring_Click");
        TextBox x = Field<TextBox>("textBox_MeasuredDatax");
        TextBox Y = Field<TextBox>("textBox_MeasuredDataLumiY");
        double sx, sy, sY;
        monitor.GetLight(out sx, out sy, out sY);
        Assert.True(Until(() => Math.Abs(Reading(x) - sx) < 0.0005), x.Text + " vs " + sx);
        Assert.False(probes.Enabled);

        monitor.Gain[0] = 400;
        monitor.GetLight(out sx, out sy, out sY);
        Assert.True(Until(() => Math.Abs(Reading(x) - sx) < 0.0005 && Math.Abs(Reading(Y) - sY) < 0.5), x.Text + " vs " + sx);

        Click("button_StartMeasuring_Click");
        Assert.True(probes.Enabled);
    }

    [Fact]
    public void TargetOutsideTheFamilysRangeIsRefusedAndOneInsideIsTaken()
    {
        StartMonitor("BVM-E250", 1);
        Open();
        ConnectByList(1);
        Assert.Equal(1, form.global_status.connected_monitor);
        TextBox x = Field<TextBox>("textBox_Targetx");

        x.Text = "0.400";
        // True means the target was refused; 0.400 is outside the BVM-E250 family's range and
        // brings up the x error message.
        Assert.True((bool)Call("is_check_target_value_NG"));
        Assert.Contains(R.ERROR_MESSAGE_INVALID_VALUE_TARGET_x, messages);

        messages.Clear();
        x.Text = "0.300";
        Assert.False((bool)Call("is_check_target_value_NG"));
        Assert.Empty(messages);
        // An accepted target is stored in thousandths: 0.300 is kept as 300.
        Assert.Equal(300, form.global_status.target_value_setting.target_x);

        StopMonitorUntilNotConnected();
    }

    [Fact]
    public void OffsetTypedForAProbeIsSavedOnExitAndReadAtTheNextStart()
    {
        StartMonitor("BVM-X300", 1);
        Open();
        ConnectByList(1);
        Field<CheckBox>("checkBox_AutoOffset").Checked = true;
        Field<ComboBox>("comboBox_SelectProbe").SelectedItem = R.MAIN_FORM_PROBE_CA310;
        Field<ComboBox>("comboBox_DefaultTarget").SelectedItem = R.MAIN_FORM_BUTTON_TEXT_D65;
        // DropDownClosed does not fire when SelectedItem is set in code, so the D65 choice is
        // applied by calling its handler.
        Click("comboBox_DefaultTarget_DropDownClosed");

        // Written with the current culture's decimal separator so the form can parse it.
        Field<TextBox>("textBox_Offsetx").Text = (0.004).ToString(CultureInfo.CurrentCulture);
        // From an empty box, an offset with too many decimals goes back to the empty text.
        TextBox offset_y = Field<TextBox>("textBox_Offsety");
        offset_y.Text = "";
        offset_y.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0051";
        Assert.Equal("", offset_y.Text);
        Assert.Contains(R.ERROR_MESSAGE_DECIMAL_POINT, messages);

        StopMonitorUntilNotConnected();
        Close();
        // Close runs the Exit handler, which writes the offsets file into the data folder.
        Assert.True(File.Exists(Path.Combine(folder.dataFolder, "BVMX_OFFSET_V2.csv")));

        Open();
        // Indices come from the form's own lookup tables, so the test does not depend on their
        // order.
        int device = Convert.ToInt32(Field<Hashtable>("bvmx_device_type_list")["CAL-XYZ"]);
        int probe = Convert.ToInt32(Field<Hashtable>("probe_list")[R.MAIN_FORM_PROBE_CA310]);
        int colour = Convert.ToInt32(Field<Hashtable>("bvmx_default_color_list")[R.MAIN_FORM_BUTTON_TEXT_D65]);
        Assert.Equal(0.004, Field<double[,,,]>("bvmx_offset_list")[device, probe, colour, 0], 5);
    }

    [Fact]
    public void RestoringAllDefaultOffsetsReplacesTheCustomOnes()
    {
        string probe = R.MAIN_FORM_PROBE_CA310;
        string d65 = R.MAIN_FORM_BUTTON_TEXT_D65;
        string defaults = Path.Combine(folder.dataFolder, "DEFAULT_PVM_OFFSET_V2.csv");
        string[] lines = File.ReadAllLines(defaults);
        string row = probe + "," + d65 + ",";
        // Only the CA310/D65 row of the defaults is rewritten, to an x offset of 0.005.
        File.WriteAllLines(defaults, Array.ConvertAll(lines, l => l.StartsWith(row) ? row + "0.005,0.000,0.000,0.000" : l));
        // The custom file keeps the defaults' first two lines plus a single row with x = 0.020,
        // which the form reads at start in place of the default.
        File.WriteAllLines(Path.Combine(folder.dataFolder, "PVM_OFFSET_V2.csv"), new[] { lines[0], lines[1], row + "0.020,0.000,0.000,0.000" });
        Open();
        int p = Convert.ToInt32(Field<Hashtable>("probe_list")[probe]);
        int c = Convert.ToInt32(Field<Hashtable>("pvm_lmd_default_color_list")[d65]);
        Assert.Equal(0.020, Field<double[,,,]>("pvm_offset_list")[0, p, c, 0], 5);

        Click("allToolStripMenuItem_Click");

        Assert.Equal(0.005, Field<double[,,,]>("pvm_offset_list")[0, p, c, 0], 5);
    }

    // Runs the job with a stand-in xdg-open first on PATH, and gives the path it was started with.
    private string PathGivenToXdgOpen(Action job)
    {
        string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xdg-open-" + Guid.NewGuid().ToString("N"))).FullName;
        string given = Path.Combine(bin, "given");
        string path = Environment.GetEnvironmentVariable("PATH");
        try
        {
            // The script writes its first argument to a .part file and then renames it, so "given"
            // appears only once it is complete.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf %s \"$1\" > \"" + given + ".part\" && mv \"" + given + ".part\" \"" + given + "\"\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            // Put first on PATH so that this xdg-open is found before the system one.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            job();
            // Polled because the program starts xdg-open without waiting for it.
            Assert.True(Until(() => File.Exists(given)));
            return File.ReadAllText(given);
        }
        finally
        {
            // PATH is restored and the folder removed even when the job or an assertion fails.
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(bin, true);
        }
    }

    [Fact]
    public void AManualIsOpenedByXdgOpenAndTheProgramGoesOn()
    {
        // The manual the build puts beside the program's folder; the menu finds it from the
        // program's own path, which under the test host is not the program's.
        string manual = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "doc", "Monitor_AutoWhiteAdjustment_e.pdf"));
        Open();

        Assert.Equal(manual, PathGivenToXdgOpen(() => Call("open_pdf_file", manual)));
        // The form stays open after handing the file to the viewer.
        Assert.False(form.IsDisposed);
    }

    [Fact]
    public void OpenLogFolderStartsXdgOpenWithTheAdjustmentsLogFolder()
    {
        Open();

        string opened = PathGivenToXdgOpen(() => Click("openlogfolder_Click"));

        Assert.Equal(Path.Combine(folder.dataFolder, "debug_file_v2"), opened);
        Assert.True(Directory.Exists(opened));
    }
}
