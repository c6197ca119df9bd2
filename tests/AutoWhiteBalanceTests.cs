using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BvmAutoWhiteBalanceTool;
using MonitorStandIn;
using SysaRia;
using Xunit;

// The automatic white balance run: the main window connected to the monitor stand-in on
// 127.0.0.1, the specbos 1211 probe on its stand-in instrument, the run started by the Start
// button. Message boxes and the confirmation are answered by a watcher thread, which keeps their
// texts.
public class AutoWhiteBalanceTests : IDisposable
{
    private readonly ProgramFolder folder = new ProgramFolder();
    private StandInMonitor monitor;
    private MainFormAutoWhiteBalance form;
    private readonly List<string> messages = new List<string>();
    private string[] shownTarget, shownCurrent;
    private volatile bool watching;
    private DateTime deadline = DateTime.MaxValue;
    // done once by the watcher while the adjustment window is open and the condition holds
    private Func<bool> whenRunning;
    private Action<Form> onRunning;
    private Thread watcher;

    public void Dispose()
    {
        if (form != null) form.Dispose();
        watching = false;
        if (watcher != null) watcher.Join(2000);
        if (monitor != null) monitor.Stop();
        folder.Dispose();
    }

    private static FieldInfo FieldOf(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    private static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    // Mono's Form sets shown_raised once ShowDialog has mapped and activated the window. A form
    // closed, or a monitor stopped, before that can leave ShowDialog waiting for an activation
    // that never comes.
    internal static bool Shown(Form f)
    {
        return (bool)FieldOf(typeof(Form), "shown_raised").GetValue(f);
    }

    private static string TextOf(Form f, string name)
    {
        return ((Control)FieldOf(f.GetType(), name).GetValue(f)).Text;
    }

    /// <summary>
    /// Answers every message box (OK) and confirmation (OK) that opens; keeps the texts, and the
    /// adjustment window's target and current values as they stand when a box opens over it.
    /// </summary>
    private void Watch()
    {
        FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        while (watching)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Visible || !Shown(f)) continue;
                if (f.GetType().Name == "MessageBoxForm" || f is FormSelectOkorCancel)
                {
                    string message = f is FormSelectOkorCancel ? "confirm" : (string)text.GetValue(f);
                    Form run = form == null ? null : (Form)FieldOf(typeof(MainFormAutoWhiteBalance), "start_auto_wb").GetValue(form);
                    if (run != null && !run.IsDisposed)
                    {
                        shownTarget = new[] { TextOf(run, "textBox_target_x"), TextOf(run, "textBox_target_y") };
                        shownCurrent = new[] { TextOf(run, "textBox_current_x"), TextOf(run, "textBox_current_y") };
                    }
                    lock (messages) messages.Add(message);
                    f.BeginInvoke((MethodInvoker)delegate { f.DialogResult = DialogResult.OK; f.Close(); });
                }
            }
            Form open = form == null ? null : (Form)FieldOf(typeof(MainFormAutoWhiteBalance), "start_auto_wb").GetValue(form);
            if (onRunning != null && open != null && open.Visible && Shown(open) && whenRunning())
            {
                Action<Form> act = onRunning;
                onRunning = null;
                open.BeginInvoke((MethodInvoker)delegate { act(open); });
            }
            Form stuck = form == null ? null : (Form)FieldOf(typeof(MainFormAutoWhiteBalance), "start_auto_wb").GetValue(form);
            if (stuck != null && DateTime.Now > deadline)
            {
                lock (messages) messages.Add("timeout");
                stuck.BeginInvoke((MethodInvoker)stuck.Close);
                deadline = DateTime.MaxValue;
            }
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Starts the stand-in monitor of the model, builds the main window with the specbos 1211
    /// probe and connects; waits of the run are shortened as FormDebugData would set them.
    /// </summary>
    private GlobalStatus Connect(string model)
    {
        monitor = new StandInMonitor(model, 1);
        monitor.Start();
        watching = true;
        watcher = new Thread(Watch) { IsBackground = true };
        watcher.Start();
        form = new MainFormAutoWhiteBalance();
        GlobalStatus status = form.global_status;
        status.probe = new JETI_specbos_spectraval("", 1, BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_SPECBOS1211);
        // as the main window's probe watcher does once a probe is chosen
        Assert.True(status.probe.isConnected());
        Assert.True((bool)Call(form, "connectMonitor", "127.0.0.1", "1"));
        Assert.NotEqual(McLineupType.None, status.connected_monitor);
        status.vmc_message_send_wait_time = 0;
        status.pvm_lmd_signal_change_wait_msec = 0;
        // The run starts in the window's constructor; a wait before its first reading lets the
        // window get its handle before the run reports to it.
        status.pvm_lmd_measure_wait_msec = 100;
        status.bvm_measure_wait_msec = status.pvma_measure_wait_msec = status.lmda_measure_wait_msec = 100;
        status.bvmx_measure_wait_msec = status.pvmx_measure_wait_msec = status.bvmhx_measure_wait_msec = 100;
        status.pvmxxx00_measure_wait_msec = status.bvmhxxx10_measure_wait_msec = 100;
        lock (messages) messages.Clear();
        return status;
    }

    private void Start()
    {
        deadline = DateTime.Now.AddSeconds(90);
        Call(form, "button_AutoAdjustStart_Click", form, EventArgs.Empty);
    }

    private string[] Messages()
    {
        lock (messages) return messages.ToArray();
    }

    private void AssertWhiteWithin(GlobalStatus status, int accuracy_x, int accuracy_y)
    {
        double x, y, Y;
        monitor.GetLight(out x, out y, out Y);
        Assert.InRange(x * 10000, status.target_value_setting.target_x10 - accuracy_x, status.target_value_setting.target_x10 + accuracy_x);
        Assert.InRange(y * 10000, status.target_value_setting.target_y10 - accuracy_y, status.target_value_setting.target_y10 + accuracy_y);
    }

    [Fact]
    public void BvmxRunEndsFinishedWithTheWhiteInSpec()
    {
        GlobalStatus status = Connect("BVM-X300");
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH }, Messages());
        AssertWhiteWithin(status, status.bvmx_accuracy_adjustment.gain_x, status.bvmx_accuracy_adjustment.gain_y);
        // The monitor keeps the new user white balance, and the session was ended, not cancelled.
        Assert.Equal(4, monitor.AdjustExecution);
        Assert.Equal(new[] { status.currentSettingValue.UserWbGainR, status.currentSettingValue.UserWbGainG, status.currentSettingValue.UserWbGainB },
                     monitor.UserWbGain[MonitorNetwork.VmsCommand.FAMILY_BVMX]);
        Assert.NotEqual(new[] { 1024, 1024, 1024 }, monitor.UserWbGain[MonitorNetwork.VmsCommand.FAMILY_BVMX]);
        // The window showed the target and the last reading.
        string point = status.target_value_setting.arithmeticPoint;
        Assert.Equal(new[] { "0" + point + "313", "0" + point + "329" }, shownTarget);
        Assert.All(shownCurrent, v => Assert.StartsWith("0" + point + "3", v));
    }

    [Fact]
    public void AnLmdaWhiteThatDriftsDuringTheBiasPassIsBroughtBackByTheNextGainPass()
    {
        GlobalStatus status = Connect("LMD-A240");
        status.lmda_error_roop_num = 30;
        // Once the bias pass shows its lowlight signal, the panel's blue loses 5 %.
        whenRunning = () => monitor.InternalSignal == 2;
        onRunning = run => monitor.PanelGain[2] = 0.95;
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH }, Messages());
        Assert.Equal(0.95, monitor.PanelGain[2]);
        AssertWhiteWithin(status, status.lmda_accuracy_adjustment.gain_x, status.lmda_accuracy_adjustment.gain_y);
    }

    [Fact]
    public void LmdRunEndsFinishedWithTheWhiteInSpec()
    {
        GlobalStatus status = Connect("LMD-2451");
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH }, Messages());
        AssertWhiteWithin(status, status.lmd_accuracy_adjustment.gain_x, status.lmd_accuracy_adjustment.gain_y);
        Assert.NotEqual(new[] { 512, 512, 512 }, monitor.Gain);
        Assert.False(monitor.FlatFieldPattern);
        Assert.All(shownCurrent, v => Assert.StartsWith("0" + status.target_value_setting.arithmeticPoint + "3", v));
    }

    [Theory]
    [InlineData("LMD-2451")]
    [InlineData("PVM-2541")]
    public void LmdAndPvmRunsWithYAdjustmentEndAtTheHighlightTarget(string model)
    {
        GlobalStatus status = Connect(model);
        // shown, so that the Start button reads the highlight box the Y adjustment box enables
        form.Show();
        ((CheckBox)FieldOf(typeof(MainFormAutoWhiteBalance), "checkBox_YAdjustment").GetValue(form)).Checked = true;
        ((TextBox)FieldOf(typeof(MainFormAutoWhiteBalance), "textBox_TargetLumiHighlight").GetValue(form)).Text = "80";
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH }, Messages());
        GlobalStatus.AccuracyAdjustment accuracy = model.StartsWith("PVM") ? status.pvm_accuracy_adjustment : status.lmd_accuracy_adjustment;
        AssertWhiteWithin(status, accuracy.gain_x, accuracy.gain_y);
        double x, y, Y;
        monitor.GetLight(out x, out y, out Y);
        Assert.InRange(Y, 80 - 0.8 * accuracy.highlight, 80 + 0.8 * accuracy.highlight);
    }

    // A linear display with biases: XYZ = white + sum over channels of bias * (XYZ per bias unit).
    private static readonly double[][] perBias = { new[] { 0.0040, 0.0021, 0.0002 }, new[] { 0.0035, 0.0070, 0.0012 }, new[] { 0.0018, 0.0007, 0.0090 } };

    private static CIExyY ShowBias(double[] white, int r, int g, int b)
    {
        int[] bias = { r, g, b };
        double[] xyz = (double[])white.Clone();
        for (int c = 0; c < 3; c++) for (int i = 0; i < 3; i++) xyz[i] += bias[c] * perBias[c][i];
        double sum = xyz[0] + xyz[1] + xyz[2];
        return new CIExyY { x = (float)(xyz[0] / sum), y = (float)(xyz[1] / sum), Y = (float)xyz[1] };
    }

    [Fact]
    public void BiasFromTheMeasuredErrorReachesTheLowlightTarget()
    {
        GlobalStatus status = new GlobalStatus();
        double[] white = { 0.95, 1.0, 1.05 };
        int step = status.bvmx_calc_matrix_value_bias;
        CIExyY base_value = ShowBias(white, 0, 0, 0);
        float[,] sensitivity;
        status.make_matrix.make_matrix_bias_bvmx(step,
            status.make_matrix.conv_xyY_to_XYZ(base_value),
            status.make_matrix.conv_xyY_to_XYZ(ShowBias(white, step, 0, 0)),
            status.make_matrix.conv_xyY_to_XYZ(ShowBias(white, 0, step, 0)),
            status.make_matrix.conv_xyY_to_XYZ(ShowBias(white, 0, 0, step)),
            status.make_matrix.conv_xyY_to_XYZ(ShowBias(white, step, step, step)),
            out status.bvmx_matrix_bias, out sensitivity);

        new CalculateMonitorSettingValue(ref status).guessNextBiasUserWbBvmx(3127, 3290, 1.2F, base_value);

        CIExyY shown = ShowBias(white, status.currentSettingValue.UserWbBiasR, status.currentSettingValue.UserWbBiasG, status.currentSettingValue.UserWbBiasB);
        Assert.InRange(shown.x, 0.3117F, 0.3137F);
        Assert.InRange(shown.y, 0.3280F, 0.3300F);
        Assert.InRange(shown.Y, 1.19F, 1.21F);
    }

    [Fact]
    public void AGainPastTheFamilysLimitIsReportedAndNotKept()
    {
        // The stand-in's white needs the blue gain raised by about 6 %; a limit just above
        // unity makes that step past it.
        GlobalStatus status = Connect("BVM-X300");
        status.bvmx_resolutions.user_wb_gain_value_max = 1050;
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER }, Messages());
        Assert.True(status.currentSettingValue.UserWbGainB > status.bvmx_resolutions.user_wb_gain_value_max);
        Assert.Equal(3, monitor.AdjustExecution);
        Assert.Equal(new[] { 1024, 1024, 1024 }, monitor.UserWbGain[MonitorNetwork.VmsCommand.FAMILY_BVMX]);
    }

    [Fact]
    public void CancelStopsTheRunAndTheMonitorGoesBackToItsWhite()
    {
        GlobalStatus status = Connect("BVM-X300");
        // slow enough to be cancelled once the gain matrix has been measured
        status.bvmx_measure_wait_msec = 300;
        whenRunning = () => monitor.UserWbGain[MonitorNetwork.VmsCommand.FAMILY_BVMX][2] != 1024;
        onRunning = run => Call(run, "button_Cancel_Click", run, EventArgs.Empty);
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST }, Messages());
        Assert.Equal(3, monitor.AdjustExecution);
        Assert.Equal(new[] { 1024, 1024, 1024 }, monitor.UserWbGain[MonitorNetwork.VmsCommand.FAMILY_BVMX]);
        Assert.Equal(4, monitor.InternalSignal);
    }

    [Fact]
    public void AReadingOutOfRangeEndsTheRunWithTheProbeMessage()
    {
        // Green and blue nearly dark: the probe reads red light, x above the 0.55 the run accepts.
        GlobalStatus status = Connect("BVM-X300");
        monitor.PanelGain[1] = monitor.PanelGain[2] = 0.02;
        Start();

        Assert.Equal(new[] { "confirm", BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_PROBE_INVALID_VALUE }, Messages());
        Assert.Equal(3, monitor.AdjustExecution);
        Assert.Equal(new[] { 1024, 1024, 1024 }, monitor.UserWbGain[MonitorNetwork.VmsCommand.FAMILY_BVMX]);
    }

    [Fact]
    public void AMonitorThatStopsAnsweringEndsTheRunAndTheConnection()
    {
        // Stopped while the run waits for its first reading: the next command finds no monitor.
        GlobalStatus status = Connect("BVM-X300");
        status.bvmx_measure_wait_msec = 1500;
        whenRunning = () => true;
        onRunning = run => new Thread(monitor.Stop).Start();
        Start();
        // The main window's keep-alive poll tells of the lost monitor once the window is back.
        string lost = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_NETWORK_DISCONNECT;
        for (int i = 0; i < 250 && !Messages().Contains(lost); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }

        Assert.Equal(new[] { "confirm", lost }, Messages());
        Assert.Equal(McLineupType.None, status.connected_monitor);
    }
}
