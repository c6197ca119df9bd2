/*
 * Shows the progress of an automatic white balance run in a fixed-size dialog. A caller passes an
 * integer state to methodInvokeBvmhxxx10StatusMessage, which picks a resource text into the shared
 * field write_prosece_state and then marshals to the UI thread, where changeAutoWbStateMessage
 * reads that field to update the status label, the cancel button and the target boxes.
 * closeThisForm aborts the worker thread and releases any probe or network monitor that
 * global_status flags as held before closing. WndProc swallows minimize commands.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        /// <summary>
        /// Values run from 0 at READY_BIAS upward and are compared with the int status by casting,
        /// so their order must stay in step with the caller's numbers.
        /// </summary>
        private enum LMD_PVM_AUTO_White_BALANCE_STATE
        {
            READY_BIAS = 0,
            READY_GAIN,
            ADJ_BIAS,
            ADJ_GAIN,
            READY_CONTRAST,
            ADJ_CONTRAST,
            DONE,
            CANCEL,
            COUNT_OVER,
            ERROR,
        }

        /// <summary>
        /// 現在のステータスをメッセージウィンドウに出力する。
        /// </summary>
        private void methodInvokeBvmhxxx10StatusMessage(int status)
        {
            // READY_BIAS, COUNT_OVER, ERROR and any int outside the enum all fall to the default
            // error text.
            switch (status)
            {
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.READY_GAIN:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_BIAS:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_GAIN:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.READY_CONTRAST:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_CONTRAST:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.DONE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case (int)LMD_PVM_AUTO_White_BALANCE_STATE.CANCEL:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            try
            {
                // The field is written before Invoke so the UI callback reads this state's text;
                // Invoke blocks the calling thread until the UI has updated, and if the form's
                // handle is gone the exception is only written to the console.
                this.Invoke(new MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// BVMHX310のステータスに応じてダイアログの表示を変更する。
        /// </summary>
        private void changeAutoWbStateMessage()
        {
            label_Status.Text = write_prosece_state;
            // The state is told apart by its text, not its number: for example, ADJ_CONTRAST
            // selects ADJUST_FINISH, which disables cancel here; in the USER_WB branch the button
            // keeps whatever state it had.
            if (String.Compare(write_prosece_state, Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH , StringComparison.CurrentCulture) == 0)
            {
                //調整完了時はキャンセルボタンを無効化する
                button_Cancel.Enabled = false;
            }
            else if (String.Compare(write_prosece_state, Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB , StringComparison.CurrentCulture) == 0)
            {
                // With arithmeticPoint "." and target_x 3127, the box shows "0.3127".
                textBox_target_x.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_x;
                textBox_target_y.Text = "0" + arithmeticPoint + global_status.target_value_setting.target_y;
                textBox_target_hightlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
                textBox_target_lowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
            }
            else
            {
                //それ以外はキャンセルボタンを有効化
                button_Cancel.Enabled = true;
            }
        }


        /// <summary>
        /// Copies the current_value strings into their boxes; it touches controls directly, so it
        /// has to run on the UI thread.
        /// </summary>
        private void writeCurrentValue()
        {
            textBox_current_x.Text = current_value_x;
            textBox_current_y.Text = current_value_y;
            textBox_current_highlight.Text = current_value_high;
            textBox_current_lowlight.Text = current_value_low;
        }

        /// <summary>
        /// フォームを閉じる。
        /// </summary>
        public void closeThisForm()
        {
            // Cancel is disabled first so it cannot be clicked again while the thread is being
            // aborted.
            button_Cancel.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            abortAutoWbThread();

            // The thread is aborted before the locks are released; Monitor.Exit throws when the
            // calling thread does not own the lock, and that exception is only logged, with the
            // flag cleared anyway.
            if (global_status.is_sync_object_probe_locked)
            {
                try
                {
                    Monitor.Exit(global_status.sync_object_probe);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                }
                global_status.is_sync_object_probe_locked = false;
            }

            if (global_status.is_sync_object_network_locked)
            {
                try
                {
                    Monitor.Exit(global_status.sync_object_network);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                }
                global_status.is_sync_object_network_locked = false;
            }
            Cursor.Current = Cursors.Default;
            Close();
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x112;
            const int SC_MINIMIZE = 0xF020;

            // Dropping SC_MINIMIZE keeps the dialog from being minimized by any route, not just
            // through the hidden minimize box.
            if (m.Msg == WM_SYSCOMMAND && m.WParam.ToInt32() == SC_MINIMIZE)
            {
                return;
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every value box is read-only and skipped by Tab, so the dialog only displays values;
        /// layout and texts come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutoWhiteBalanceProcessing));
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_Status = new System.Windows.Forms.Label();
            this.label_targetValue = new System.Windows.Forms.Label();
            this.label_currentValue = new System.Windows.Forms.Label();
            this.label_target_x = new System.Windows.Forms.Label();
            this.textBox_target_x = new System.Windows.Forms.TextBox();
            this.label_target_y = new System.Windows.Forms.Label();
            this.textBox_target_y = new System.Windows.Forms.TextBox();
            this.label_target_highlight = new System.Windows.Forms.Label();
            this.textBox_target_hightlight = new System.Windows.Forms.TextBox();
            this.label_target_lowlight = new System.Windows.Forms.Label();
            this.textBox_target_lowlight = new System.Windows.Forms.TextBox();
            this.textBox_current_lowlight = new System.Windows.Forms.TextBox();
            this.label_current_lowlight = new System.Windows.Forms.Label();
            this.textBox_current_highlight = new System.Windows.Forms.TextBox();
            this.label_current_highlight = new System.Windows.Forms.Label();
            this.textBox_current_y = new System.Windows.Forms.TextBox();
            this.label_current_y = new System.Windows.Forms.Label();
            this.textBox_current_x = new System.Windows.Forms.TextBox();
            this.label_current_x = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label_Status
            // 
            resources.ApplyResources(this.label_Status, "label_Status");
            this.label_Status.Name = "label_Status";
            // 
            // label_targetValue
            // 
            resources.ApplyResources(this.label_targetValue, "label_targetValue");
            this.label_targetValue.Name = "label_targetValue";
            // 
            // label_currentValue
            // 
            resources.ApplyResources(this.label_currentValue, "label_currentValue");
            this.label_currentValue.Name = "label_currentValue";
            // 
            // label_target_x
            // 
            resources.ApplyResources(this.label_target_x, "label_target_x");
            this.label_target_x.Name = "label_target_x";
            // 
            // textBox_target_x
            // 
            resources.ApplyResources(this.textBox_target_x, "textBox_target_x");
            this.textBox_target_x.Name = "textBox_target_x";
            this.textBox_target_x.ReadOnly = true;
            this.textBox_target_x.TabStop = false;
            // 
            // label_target_y
            // 
            resources.ApplyResources(this.label_target_y, "label_target_y");
            this.label_target_y.Name = "label_target_y";
            // 
            // textBox_target_y
            // 
            resources.ApplyResources(this.textBox_target_y, "textBox_target_y");
            this.textBox_target_y.Name = "textBox_target_y";
            this.textBox_target_y.ReadOnly = true;
            this.textBox_target_y.TabStop = false;
            // 
            // label_target_highlight
            // 
            resources.ApplyResources(this.label_target_highlight, "label_target_highlight");
            this.label_target_highlight.Name = "label_target_highlight";
            // 
            // textBox_target_hightlight
            // 
            resources.ApplyResources(this.textBox_target_hightlight, "textBox_target_hightlight");
            this.textBox_target_hightlight.Name = "textBox_target_hightlight";
            this.textBox_target_hightlight.ReadOnly = true;
            this.textBox_target_hightlight.TabStop = false;
            // 
            // label_target_lowlight
            // 
            resources.ApplyResources(this.label_target_lowlight, "label_target_lowlight");
            this.label_target_lowlight.Name = "label_target_lowlight";
            // 
            // textBox_target_lowlight
            // 
            resources.ApplyResources(this.textBox_target_lowlight, "textBox_target_lowlight");
            this.textBox_target_lowlight.Name = "textBox_target_lowlight";
            this.textBox_target_lowlight.ReadOnly = true;
            this.textBox_target_lowlight.TabStop = false;
            // 
            // textBox_current_lowlight
            // 
            resources.ApplyResources(this.textBox_current_lowlight, "textBox_current_lowlight");
            this.textBox_current_lowlight.Name = "textBox_current_lowlight";
            this.textBox_current_lowlight.ReadOnly = true;
            this.textBox_current_lowlight.TabStop = false;
            // 
            // label_current_lowlight
            // 
            resources.ApplyResources(this.label_current_lowlight, "label_current_lowlight");
            this.label_current_lowlight.Name = "label_current_lowlight";
            // 
            // textBox_current_highlight
            // 
            resources.ApplyResources(this.textBox_current_highlight, "textBox_current_highlight");
            this.textBox_current_highlight.Name = "textBox_current_highlight";
            this.textBox_current_highlight.ReadOnly = true;
            this.textBox_current_highlight.TabStop = false;
            // 
            // label_current_highlight
            // 
            resources.ApplyResources(this.label_current_highlight, "label_current_highlight");
            this.label_current_highlight.Name = "label_current_highlight";
            // 
            // textBox_current_y
            // 
            resources.ApplyResources(this.textBox_current_y, "textBox_current_y");
            this.textBox_current_y.Name = "textBox_current_y";
            this.textBox_current_y.ReadOnly = true;
            this.textBox_current_y.TabStop = false;
            // 
            // label_current_y
            // 
            resources.ApplyResources(this.label_current_y, "label_current_y");
            this.label_current_y.Name = "label_current_y";
            // 
            // textBox_current_x
            // 
            resources.ApplyResources(this.textBox_current_x, "textBox_current_x");
            this.textBox_current_x.Name = "textBox_current_x";
            this.textBox_current_x.ReadOnly = true;
            this.textBox_current_x.TabStop = false;
            // 
            // label_current_x
            // 
            resources.ApplyResources(this.label_current_x, "label_current_x");
            this.label_current_x.Name = "label_current_x";
            // 
            // FormAutoWhiteBalanceProcessing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.textBox_current_lowlight);
            this.Controls.Add(this.label_current_lowlight);
            this.Controls.Add(this.textBox_current_highlight);
            this.Controls.Add(this.label_current_highlight);
            this.Controls.Add(this.textBox_current_y);
            this.Controls.Add(this.label_current_y);
            this.Controls.Add(this.textBox_current_x);
            this.Controls.Add(this.label_current_x);
            this.Controls.Add(this.textBox_target_lowlight);
            this.Controls.Add(this.label_target_lowlight);
            this.Controls.Add(this.textBox_target_hightlight);
            this.Controls.Add(this.label_target_highlight);
            this.Controls.Add(this.textBox_target_y);
            this.Controls.Add(this.label_target_y);
            this.Controls.Add(this.textBox_target_x);
            this.Controls.Add(this.label_target_x);
            this.Controls.Add(this.label_currentValue);
            this.Controls.Add(this.label_targetValue);
            this.Controls.Add(this.label_Status);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAutoWhiteBalanceProcessing";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
