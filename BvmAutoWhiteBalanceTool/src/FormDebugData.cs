/*
 * Shows one monitor family's tuning values from a GlobalStatus object in text boxes and writes
 * edited values back into it. The constructor fills the boxes from the bvm_, pvm_ or lmd_ fields
 * chosen by monitor_type and records that choice in setting_monitor. The Set handler reads
 * setting_monitor again to decide which boxes to check and which fields to write. It collects
 * those boxes into int, float and double lists, validates them all with CanParseAll, and only then
 * parses them into global_status. The debug-write flag and the four wait times are common to all
 * families and are loaded and saved whatever the family is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool {
    /// <summary>
    /// Dialog for editing one monitor family's tuning values in global_status. The family is chosen
    /// once in the constructor, and only the Set button writes values back.
    /// </summary>
    public class FormDebugData : Form {

        /// <summary>
        /// Values a caller passes as monitor_type. Any other value leaves only the common items
        /// editable.
        /// </summary>
        public const int BVM = 1;
        /// <summary>
        /// PVM and LMD follow the same path in both the constructor and Set. They differ only in
        /// the field prefix used. Both disable the lowlight box and leave the count-limit group
        /// visible.
        /// </summary>
        public const int PVM = 2;
        public const int LMD = 3;

        /// <summary>
        /// Keeps its default of 0 when monitor_type matches none of 1, 2 or 3. In that case Set
        /// takes no family branch and validates and saves only the common values.
        /// </summary>
        private int setting_monitor;
        /// <summary>
        /// The one status object both read by the constructor and written by Set. The form holds no
        /// other copy of the values, so what the boxes show after Set is what was written.
        /// </summary>
        private GlobalStatus global_status;

        /// <summary>
        /// Designer-created controls. The text boxes carry the values. The labels and group boxes
        /// only arrange the layout, except groupBox_lomit_count, which the constructor hides for
        /// BVM.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_matrix;
        private System.Windows.Forms.TextBox textBox_matrix_bias;
        private System.Windows.Forms.TextBox textBoxmatrix_gain_change;
        private System.Windows.Forms.TextBox textBox_matrix_gain_base;
        private System.Windows.Forms.Label label_matrix_bias;
        private System.Windows.Forms.Label label_matrix_gain_change;
        private System.Windows.Forms.Label label_matrix_gain_base;
        private System.Windows.Forms.GroupBox groupBox_accuracy_adjustment;
        /// <summary>
        /// Holds a number only for BVM. For PVM and LMD it shows a disabled placeholder, and Set
        /// neither validates nor parses it.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_aa_lowlight;
        private System.Windows.Forms.TextBox textBox_aa_bias_y;
        private System.Windows.Forms.TextBox textBox_aa_bias_x;
        private System.Windows.Forms.Label label_aa_lowlight;
        private System.Windows.Forms.Label label_aa_bias_y;
        private System.Windows.Forms.Label label_aa_bias_x;
        private System.Windows.Forms.TextBox textBox_aa_highlight;
        private System.Windows.Forms.TextBox textBox_aa_gain_y;
        private System.Windows.Forms.TextBox textBox_aa_gain_x;
        private System.Windows.Forms.Label label_aa_highlight;
        private System.Windows.Forms.Label label_aa_gain_y;
        private System.Windows.Forms.Label label_aa_gain_x;
        private System.Windows.Forms.GroupBox groupBox_gamma;
        private System.Windows.Forms.TextBox textBox_gamma;
        private System.Windows.Forms.GroupBox groupBox_roop;
        private System.Windows.Forms.TextBox textBox_error_roop;
        private System.Windows.Forms.TextBox textBox_bias_roop;
        private System.Windows.Forms.TextBox textBox_gain_roop;
        private System.Windows.Forms.Label label_error_roop;
        private System.Windows.Forms.Label label_bias_roop;
        private System.Windows.Forms.Label label_gain_roop;
        private System.Windows.Forms.Button button_set;
        private System.Windows.Forms.Button button_close;
        private System.Windows.Forms.Label label_Highlight_percent;
        private System.Windows.Forms.Label label_Lowlight_percent;
        private System.Windows.Forms.Label label_00_Bias_y;
        private System.Windows.Forms.Label label_00_Bias_x;
        private System.Windows.Forms.Label label_00_Gain_y;
        private System.Windows.Forms.Label label_00_Gain_x;
        private System.Windows.Forms.CheckBox checkBox_debug_write;
        private System.Windows.Forms.Label label_LMD_PVM_WAIT_msec;
        private System.Windows.Forms.TextBox textBox_LMD_PVM_WAIT;
        private System.Windows.Forms.Label label_LMD_PVM_WAIT;
        private System.Windows.Forms.Label label_BVM_WAIT_msec;
        private System.Windows.Forms.TextBox textBox_BVM_WAIT;
        private System.Windows.Forms.Label label_BVM_WAIT;
        private System.Windows.Forms.GroupBox groupBox_wait_time_setting;
        private System.Windows.Forms.Label label_sig_change_wait;
        private System.Windows.Forms.TextBox textBox_sig_change_wait;
        private System.Windows.Forms.Label label_sig_change_wait_msec;
        private System.Windows.Forms.GroupBox groupBox_finish_setting;
        private System.Windows.Forms.TextBox textBox_threshold_gain;
        private System.Windows.Forms.Label label_threshold_gain;
        private System.Windows.Forms.TextBox textBox_contrast_factor_high;
        private System.Windows.Forms.Label label_contrast_factor_high;
        private System.Windows.Forms.TextBox textBox_threshold_bias;
        private System.Windows.Forms.Label label_threshold_bias;
        private System.Windows.Forms.TextBox textBox_contrast_factor_low;
        private System.Windows.Forms.Label label_contrast_factor_low;
        /// <summary>
        /// Contains the tight, loose and error-counter boxes. Only PVM and LMD load and save these,
        /// so for BVM they stay empty and the group is hidden.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_lomit_count;
        private System.Windows.Forms.TextBox textBox_threshold_loose;
        private System.Windows.Forms.TextBox textBox_threshold_tight;
        private System.Windows.Forms.Label label_threshold_loose;
        private System.Windows.Forms.Label label_threshold_tight;
        private System.Windows.Forms.TextBox textBox_LMD_PVM_gain_bias_Error_counter;
        private System.Windows.Forms.Label label_LMD_PVM_gain_bias_Error_counter;
        private System.Windows.Forms.Label label_vmc_wait_time_msec;
        private System.Windows.Forms.TextBox textBox_vmc_wait_time;
        private System.Windows.Forms.Label label_vmc_wait_time;
        /// <summary>
        /// InitializeComponent below never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// status is kept in global_status and is both the source of the displayed values and the
        /// target of Set. monitor_type picks which family's fields are shown.
        /// </summary>
        public FormDebugData(ref GlobalStatus status, int monitor_type) {
            // Must run first, because every line below sets Text or Enabled on controls it
            // creates. Before this call those fields are null, and the first assignment would
            // throw a NullReferenceException.
            InitializeComponent();
            this.global_status = status;

            //共通項目
            checkBox_debug_write.Checked = global_status.is_debug_file_write;
            // These wait values are shared by all families. They are loaded and saved whatever
            // monitor_type is, and their labels give them in msec.
            textBox_LMD_PVM_WAIT.Text = global_status.pvm_lmd_measure_wait_msec.ToString();
            // Plain int formatting round-trips through int.Parse in Set unchanged. For example,
            // 500 becomes "500" and is read back as 500.
            textBox_BVM_WAIT.Text = global_status.bvm_measure_wait_msec.ToString();
            textBox_sig_change_wait.Text = global_status.pvm_lmd_signal_change_wait_msec.ToString();
            textBox_vmc_wait_time.Text = global_status.vmc_message_send_wait_time.ToString();

            //共通項目ではないデータ
            if(monitor_type == BVM) {
                // Remembered so Set can write back to the same family without being told again.
                setting_monitor = BVM;
                //accuracy of adjustment
                textBox_aa_bias_x.Text = global_status.bvm_accuracy_adjustment.bias_x.ToString();
                // These bias and gain boxes sit beside "/10000" labels. Set validates them as int,
                // so a typed fraction such as "2.5" is rejected.
                textBox_aa_bias_y.Text = global_status.bvm_accuracy_adjustment.bias_y.ToString();
                textBox_aa_gain_x.Text = global_status.bvm_accuracy_adjustment.gain_x.ToString();
                textBox_aa_gain_y.Text = global_status.bvm_accuracy_adjustment.gain_y.ToString();
                // Highlight is shown beside a "%" label and is read back as a float. A value like
                // 0.5 is shown as "0.5" in the current culture's format.
                textBox_aa_highlight.Text = global_status.bvm_accuracy_adjustment.highlight.ToString();
                textBox_aa_lowlight.Text = global_status.bvm_accuracy_adjustment.lowlight.ToString();
                //roop
                textBox_bias_roop.Text = global_status.bvm_adjust_roop_num_bias.ToString();
                // Iteration counts for the gain, bias and error steps, all handled as ints in Set.
                textBox_gain_roop.Text = global_status.bvm_adjust_roop_num_gain.ToString();
                textBox_error_roop.Text = global_status.bvm_error_roop_num.ToString();
                textBox_gamma.Text = global_status.bvm_gamma.ToString();
                //Matrix
                textBox_matrix_bias.Text = global_status.bvm_calc_matrix_value_bias.ToString();
                // For BVM both matrix gain boxes hold floats, so they may show a fractional part
                // that Set accepts back.
                textBox_matrix_gain_base.Text = global_status.bvm_init_matrix_value_gain.ToString();
                textBoxmatrix_gain_change.Text = global_status.bvm_calc_matrix_value_gain.ToString();
                //Finish Setting
                textBox_contrast_factor_high.Text = global_status.bvm_contrast_factor_high.ToString();
                textBox_contrast_factor_low.Text = global_status.bvm_contrast_factor_low.ToString();
                // Finish thresholds and contrast factors are doubles for all three families.
                textBox_threshold_gain.Text = global_status.bvm_finish_threshold_gain.ToString();
                // BVM loads no tight, loose or error-counter values. Their boxes remain empty,
                // which is why the group is hidden below and why Set leaves those boxes out of
                // BVM's validation.
                textBox_threshold_bias.Text = global_status.bvm_finish_threshold_bias.ToString();
                //回数制限
                groupBox_lomit_count.Visible = false;

            } else if(monitor_type == PVM) {
                // Recorded so that Set writes back into the pvm_ fields and builds the PVM box
                // lists.
                setting_monitor = PVM;
                //accuracy of adjustment
                textBox_aa_bias_x.Text = global_status.pvm_accuracy_adjustment.bias_x.ToString();
                textBox_aa_bias_y.Text = global_status.pvm_accuracy_adjustment.bias_y.ToString();
                textBox_aa_gain_x.Text = global_status.pvm_accuracy_adjustment.gain_x.ToString();
                textBox_aa_gain_y.Text = global_status.pvm_accuracy_adjustment.gain_y.ToString();
                textBox_aa_highlight.Text = global_status.pvm_accuracy_adjustment.highlight.ToString();
                // PVM has no lowlight value. The box is filled with "---" and disabled, and Set
                // skips it for this family, so the placeholder is never parsed.
                textBox_aa_lowlight.Text = "---";
                textBox_aa_lowlight.Enabled = false;
                //roop
                textBox_bias_roop.Text = global_status.pvm_adjust_roop_num_bias.ToString();
                // Same boxes as for BVM, filled from the pvm_ counterparts.
                textBox_gain_roop.Text = global_status.pvm_adjust_roop_num_gain.ToString();
                textBox_error_roop.Text = global_status.pvm_error_roop_num.ToString();
                textBox_gamma.Text = global_status.pvm_gamma.ToString();
                //Matrix
                textBox_matrix_bias.Text = global_status.pvm_calc_matrix_value_bias.ToString();
                // For PVM and LMD these two boxes are validated with int.TryParse in Set, so the
                // text must be a whole number when Set is pressed.
                textBox_matrix_gain_base.Text = global_status.pvm_init_matrix_val_gain.ToString();
                textBoxmatrix_gain_change.Text = global_status.pvm_calc_matrix_val_gain.ToString();
                //Finish Setting
                textBox_contrast_factor_high.Text = global_status.pvm_contrast_factor_high.ToString();
                textBox_contrast_factor_low.Text = global_status.pvm_contrast_factor_low.ToString();
                textBox_threshold_gain.Text = global_status.pvm_finish_threshold_gain.ToString();
                textBox_threshold_bias.Text = global_status.pvm_finish_threshold_bias.ToString();
                //回数制限
                textBox_threshold_tight.Text = global_status.pvm_threshold_tight.ToString();
                // Unlike BVM, these count-limit values are loaded for PVM, and their group stays
                // visible.
                textBox_threshold_loose.Text = global_status.pvm_threshold_loose.ToString();
                // One box serves both PVM and LMD. The loaded field depends on the family.
                textBox_LMD_PVM_gain_bias_Error_counter.Text = global_status.pvm_gain_bias_error_counter.ToString();

            } else  if(monitor_type == LMD) {
                // Same as PVM. LMD has no lowlight value, so the box is disabled and never parsed.
                setting_monitor = LMD;
                //accuracy of adjustment
                textBox_aa_bias_x.Text = global_status.lmd_accuracy_adjustment.bias_x.ToString();
                // The lmd_ fields are loaded into the same boxes used by the other families. Only
                // the field prefix differs from PVM.
                textBox_aa_bias_y.Text = global_status.lmd_accuracy_adjustment.bias_y.ToString();
                textBox_aa_gain_x.Text = global_status.lmd_accuracy_adjustment.gain_x.ToString();
                textBox_aa_gain_y.Text = global_status.lmd_accuracy_adjustment.gain_y.ToString();
                textBox_aa_highlight.Text = global_status.lmd_accuracy_adjustment.highlight.ToString();
                textBox_aa_lowlight.Text = "---";
                textBox_aa_lowlight.Enabled = false;
                //roop
                textBox_bias_roop.Text = global_status.lmd_adjust_roop_num_bias.ToString();
                textBox_gain_roop.Text = global_status.lmd_adjust_roop_num_gain.ToString();
                textBox_error_roop.Text = global_status.lmd_error_roop_num.ToString();
                textBox_gamma.Text = global_status.lmd_gamma.ToString();
                //Matrix
                textBox_matrix_bias.Text = global_status.lmd_calc_matrix_value_bias.ToString();
                // Same int-only rule in Set as for PVM.
                textBox_matrix_gain_base.Text = global_status.lmd_init_matrix_val_gain.ToString();
                textBoxmatrix_gain_change.Text = global_status.lmd_calc_matrix_val_gain.ToString();
                //Finish Setting
                textBox_contrast_factor_high.Text = global_status.lmd_contrast_factor_high.ToString();
                textBox_contrast_factor_low.Text = global_status.lmd_contrast_factor_low.ToString();
                textBox_threshold_gain.Text = global_status.lmd_finish_threshold_gain.ToString();
                textBox_threshold_bias.Text = global_status.lmd_finish_threshold_bias.ToString();
                //回数制限
                textBox_threshold_tight.Text = global_status.lmd_threshold_tight.ToString();
                // Loaded into the same count-limit boxes as PVM and written back to the lmd_
                // fields.
                textBox_threshold_loose.Text = global_status.lmd_threshold_loose.ToString();
                textBox_LMD_PVM_gain_bias_Error_counter.Text = global_status.lmd_gain_bias_error_counter.ToString();

            }
        }

        /// <summary>
        /// Closes without saving. Edits not applied with Set are dropped.
        /// </summary>
        private void button_close_Click(object sender, EventArgs e) {
            // Values already applied with Set stay in global_status, and closing does not undo
            // them.
            Close();
        }

        /// <summary>
        /// Every box that Set reads is checked first. If one box holds empty or non-numeric text
        /// or a value out of range, a message is shown and nothing in global_status is changed.
        /// Otherwise each box is parsed into global_status one after another.
        /// </summary>
        private void button_set_Click(object sender, EventArgs e) {
            // The four wait boxes are validated as int for every family, including an unrecognised
            // one.
            List<TextBox> ints = new List<TextBox> { textBox_BVM_WAIT, textBox_LMD_PVM_WAIT, textBox_sig_change_wait, textBox_vmc_wait_time };
            // For an unrecognised family, floats and doubles stay empty and only the wait boxes
            // are checked.
            List<TextBox> floats = new List<TextBox>();
            List<TextBox> doubles = new List<TextBox>();
            // These boxes are filled and parsed the same way for all three families.
            if(setting_monitor == BVM || setting_monitor == PVM || setting_monitor == LMD) {
                // Accuracy bias and gain, the three loop counts and matrix bias are int for every
                // family.
                ints.AddRange(new TextBox[] { textBox_aa_bias_x, textBox_aa_bias_y, textBox_aa_gain_x, textBox_aa_gain_y, textBox_bias_roop, textBox_gain_roop, textBox_error_roop, textBox_matrix_bias });
                floats.AddRange(new TextBox[] { textBox_aa_highlight, textBox_gamma });
                // Threshold and contrast boxes go through double parsing in every branch below.
                doubles.AddRange(new TextBox[] { textBox_threshold_gain, textBox_threshold_bias, textBox_contrast_factor_high, textBox_contrast_factor_low });
            }
            if(setting_monitor == BVM) {
                // Lowlight is included only for BVM, because for PVM and LMD it holds "---", which
                // float.TryParse rejects. This would make Set always fail there.
                floats.AddRange(new TextBox[] { textBox_aa_lowlight, textBox_matrix_gain_base, textBoxmatrix_gain_change });
            } else if(setting_monitor == PVM || setting_monitor == LMD) {
                // For PVM and LMD, the matrix gains are validated as ints and the count-limit
                // boxes are added. BVM leaves the count-limit boxes out because they are empty,
                // and empty text fails int.TryParse.
                ints.AddRange(new TextBox[] { textBox_matrix_gain_base, textBoxmatrix_gain_change, textBox_threshold_tight, textBox_threshold_loose, textBox_LMD_PVM_gain_bias_Error_counter });
            }
            // These lists must name exactly the boxes that the branches below parse, each with the
            // same numeric type. A box parsed below but missing here would throw a FormatException
            // out of the click handler instead of showing the message.
            if(!CanParseAll(ints, floats, doubles)) {
                // The message does not say which box failed. The form stays open with the edited
                // text, so the user can correct it and press Set again.
                MessageBox.Show("Invalid value.");
                return;
            }

            // Written only after validation passes, so a rejected Set leaves the flag unchanged
            // too.
            global_status.is_debug_file_write = checkBox_debug_write.Checked;
            // int.Parse, float.Parse and double.Parse use the current culture, as ToString does
            // when the boxes are filled. A decimal point typed in another culture's format may
            // parse differently or fail.
            global_status.bvm_measure_wait_msec = int.Parse(textBox_BVM_WAIT.Text);
            global_status.pvm_lmd_measure_wait_msec = int.Parse(textBox_LMD_PVM_WAIT.Text);
            global_status.pvm_lmd_signal_change_wait_msec = int.Parse(textBox_sig_change_wait.Text);
            // Each Parse here cannot throw, because CanParseAll already ran TryParse with the same
            // type on the same text. Parse(string) and TryParse(string, out) use the same default
            // number styles and culture.
            global_status.vmc_message_send_wait_time = int.Parse(textBox_vmc_wait_time.Text);

            // Branches on the family fixed in the constructor, so values are written back to the
            // same bvm_, pvm_ or lmd_ fields they were loaded from. If setting_monitor is none of
            // the three, only the common values above are saved.
            if(setting_monitor == BVM) {
                // Each assignment targets the bvm_ counterpart of the box it was loaded from in
                // the constructor.
                global_status.bvm_accuracy_adjustment.bias_x = int.Parse(textBox_aa_bias_x.Text);
                global_status.bvm_accuracy_adjustment.bias_y = int.Parse(textBox_aa_bias_y.Text);
                global_status.bvm_accuracy_adjustment.gain_x = int.Parse(textBox_aa_gain_x.Text);
                global_status.bvm_accuracy_adjustment.gain_y = int.Parse(textBox_aa_gain_y.Text);
                // Float, validated in the floats list, like gamma and the two matrix gains below.
                global_status.bvm_accuracy_adjustment.highlight = float.Parse(textBox_aa_highlight.Text);
                // BVM is the only family whose lowlight is read back.
                global_status.bvm_accuracy_adjustment.lowlight = float.Parse(textBox_aa_lowlight.Text);
                //roop
                global_status.bvm_adjust_roop_num_bias = int.Parse(textBox_bias_roop.Text);
                global_status.bvm_adjust_roop_num_gain = int.Parse(textBox_gain_roop.Text);
                global_status.bvm_error_roop_num = int.Parse(textBox_error_roop.Text);
                // Gamma is a float for every family.
                global_status.bvm_gamma = float.Parse(textBox_gamma.Text);
                //Matrix
                global_status.bvm_calc_matrix_value_bias = int.Parse(textBox_matrix_bias.Text);
                // The BVM matrix gains are parsed as float, matching the floats list built for BVM
                // above.
                global_status.bvm_init_matrix_value_gain = float.Parse(textBox_matrix_gain_base.Text);
                global_status.bvm_calc_matrix_value_gain = float.Parse(textBoxmatrix_gain_change.Text);
                //Finish Setting
                global_status.bvm_finish_threshold_gain = double.Parse(textBox_threshold_gain.Text);
                // The four finish values come from the doubles list and are parsed as double for
                // every family.
                global_status.bvm_finish_threshold_bias = double.Parse(textBox_threshold_bias.Text);
                global_status.bvm_contrast_factor_high = double.Parse(textBox_contrast_factor_high.Text);
                global_status.bvm_contrast_factor_low = double.Parse(textBox_contrast_factor_low.Text);

            } else if(setting_monitor == PVM) {
                // Lowlight is never read for PVM or LMD. The box holds the "---" placeholder set
                // by the constructor, and parsing it as a number would throw.
                global_status.pvm_accuracy_adjustment.bias_x = int.Parse(textBox_aa_bias_x.Text);
                // The PVM writes start here. Lowlight is skipped, so
                // pvm_accuracy_adjustment.lowlight keeps whatever value it had.
                global_status.pvm_accuracy_adjustment.bias_y = int.Parse(textBox_aa_bias_y.Text);
                global_status.pvm_accuracy_adjustment.gain_x = int.Parse(textBox_aa_gain_x.Text);
                global_status.pvm_accuracy_adjustment.gain_y = int.Parse(textBox_aa_gain_y.Text);
                global_status.pvm_accuracy_adjustment.highlight = float.Parse(textBox_aa_highlight.Text);
                //roop
                global_status.pvm_adjust_roop_num_bias = int.Parse(textBox_bias_roop.Text);
                global_status.pvm_adjust_roop_num_gain = int.Parse(textBox_gain_roop.Text);
                global_status.pvm_error_roop_num = int.Parse(textBox_error_roop.Text);
                // Gamma comes from the floats list here as for BVM.
                global_status.pvm_gamma = float.Parse(textBox_gamma.Text);
                //Matrix
                global_status.pvm_calc_matrix_value_bias = int.Parse(textBox_matrix_bias.Text);
                // For PVM and LMD both matrix gain boxes are parsed with int.Parse, so they take
                // whole numbers only and "1.5" is rejected. The BVM branch uses float.Parse for the
                // same two boxes.
                global_status.pvm_init_matrix_val_gain = int.Parse(textBox_matrix_gain_base.Text);
                global_status.pvm_calc_matrix_val_gain = int.Parse(textBoxmatrix_gain_change.Text);
                //Finish Setting
                global_status.pvm_finish_threshold_gain = double.Parse(textBox_threshold_gain.Text);
                // The threshold and contrast parsing is identical to BVM, only into pvm_ fields.
                global_status.pvm_finish_threshold_bias = double.Parse(textBox_threshold_bias.Text);
                global_status.pvm_contrast_factor_high = double.Parse(textBox_contrast_factor_high.Text);
                global_status.pvm_contrast_factor_low = double.Parse(textBox_contrast_factor_low.Text);
                //回数制限
                global_status.pvm_threshold_tight = int.Parse(textBox_threshold_tight.Text);
                // The count-limit values are written only in the PVM and LMD branches, matching
                // the boxes added to ints for them.
                global_status.pvm_threshold_loose = int.Parse(textBox_threshold_loose.Text);
                global_status.pvm_gain_bias_error_counter = int.Parse(textBox_LMD_PVM_gain_bias_Error_counter.Text);

            } else if(setting_monitor == LMD) {
                // Same order and types as the PVM branch, including int-only matrix gains and no
                // lowlight.
                global_status.lmd_accuracy_adjustment.bias_x = int.Parse(textBox_aa_bias_x.Text);
                // The LMD writes mirror PVM field for field, and lmd_accuracy_adjustment.lowlight
                // is likewise left unchanged.
                global_status.lmd_accuracy_adjustment.bias_y = int.Parse(textBox_aa_bias_y.Text);
                global_status.lmd_accuracy_adjustment.gain_x = int.Parse(textBox_aa_gain_x.Text);
                global_status.lmd_accuracy_adjustment.gain_y = int.Parse(textBox_aa_gain_y.Text);
                global_status.lmd_accuracy_adjustment.highlight = float.Parse(textBox_aa_highlight.Text);
                //roop
                global_status.lmd_adjust_roop_num_bias = int.Parse(textBox_bias_roop.Text);
                global_status.lmd_adjust_roop_num_gain = int.Parse(textBox_gain_roop.Text);
                global_status.lmd_error_roop_num = int.Parse(textBox_error_roop.Text);
                global_status.lmd_gamma = float.Parse(textBox_gamma.Text);
                //Matrix
                global_status.lmd_calc_matrix_value_bias = int.Parse(textBox_matrix_bias.Text);
                // Parsed as int, matching the int validation added for PVM and LMD.
                global_status.lmd_init_matrix_val_gain = int.Parse(textBox_matrix_gain_base.Text);
                global_status.lmd_calc_matrix_val_gain = int.Parse(textBoxmatrix_gain_change.Text);
                //Finish Setting
                global_status.lmd_finish_threshold_gain = double.Parse(textBox_threshold_gain.Text);
                // Double, as in the other two branches.
                global_status.lmd_finish_threshold_bias = double.Parse(textBox_threshold_bias.Text);
                global_status.lmd_contrast_factor_high = double.Parse(textBox_contrast_factor_high.Text);
                global_status.lmd_contrast_factor_low = double.Parse(textBox_contrast_factor_low.Text);
                //回数制限
                global_status.lmd_threshold_tight = int.Parse(textBox_threshold_tight.Text);
                // This is the last write. Since every box was validated beforehand, either all of
                // these assignments happen or none do.
                global_status.lmd_threshold_loose = int.Parse(textBox_threshold_loose.Text);
                global_status.lmd_gain_bias_error_counter = int.Parse(textBox_LMD_PVM_gain_bias_Error_counter.Text);
            }

      
        }

        /// <summary>
        /// Checks the int list, then the float list, then the double list, and returns false at the
        /// first box that fails. With all three lists empty it returns true. The parsed values are
        /// discarded, because only success matters here.
        /// </summary>
        private static bool CanParseAll(List<TextBox> ints, List<TextBox> floats, List<TextBox> doubles) {
            int i;
            float f;
            double d;
            // Empty text fails, and so does a value beyond the int range, such as "3000000000",
            // which exceeds 2147483647. Surrounding spaces and a leading sign are allowed, so " -5
            // " passes, while "1.0" fails.
            foreach(TextBox t in ints) if(!int.TryParse(t.Text, out i)) return false;
            // The default float style accepts the current culture's decimal separator, thousands
            // separators and an exponent, so "1e3" passes as 1000.
            foreach(TextBox t in floats) if(!float.TryParse(t.Text, out f)) return false;
            // Uses the same default styles as float, but checked against the double range.
            foreach(TextBox t in doubles) if(!double.TryParse(t.Text, out d)) return false;
            return true;
        }

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            // components is only disposed when it was created and Dispose was called explicitly
            // (disposing is true).
            if(disposing && (components != null)) {
                // disposing is false when called from a finalizer. In that case managed objects
                // such as components must not be touched.
                components.Dispose();
            }
            // Always called, so the Form base class releases the window handle and child controls,
            // whether or not components existed.
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。コードを変更しないでください。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.groupBox_matrix = new System.Windows.Forms.GroupBox();
            this.textBox_matrix_bias = new System.Windows.Forms.TextBox();
            this.textBoxmatrix_gain_change = new System.Windows.Forms.TextBox();
            this.textBox_matrix_gain_base = new System.Windows.Forms.TextBox();
            this.label_matrix_bias = new System.Windows.Forms.Label();
            this.label_matrix_gain_change = new System.Windows.Forms.Label();
            this.label_matrix_gain_base = new System.Windows.Forms.Label();
            this.groupBox_accuracy_adjustment = new System.Windows.Forms.GroupBox();
            this.label_00_Bias_y = new System.Windows.Forms.Label();
            this.label_00_Bias_x = new System.Windows.Forms.Label();
            this.label_00_Gain_y = new System.Windows.Forms.Label();
            this.label_00_Gain_x = new System.Windows.Forms.Label();
            this.label_Lowlight_percent = new System.Windows.Forms.Label();
            this.label_Highlight_percent = new System.Windows.Forms.Label();
            this.textBox_aa_lowlight = new System.Windows.Forms.TextBox();
            this.textBox_aa_bias_y = new System.Windows.Forms.TextBox();
            this.textBox_aa_bias_x = new System.Windows.Forms.TextBox();
            this.label_aa_lowlight = new System.Windows.Forms.Label();
            this.label_aa_bias_y = new System.Windows.Forms.Label();
            this.label_aa_bias_x = new System.Windows.Forms.Label();
            this.textBox_aa_highlight = new System.Windows.Forms.TextBox();
            this.textBox_aa_gain_y = new System.Windows.Forms.TextBox();
            this.textBox_aa_gain_x = new System.Windows.Forms.TextBox();
            this.label_aa_highlight = new System.Windows.Forms.Label();
            this.label_aa_gain_y = new System.Windows.Forms.Label();
            this.label_aa_gain_x = new System.Windows.Forms.Label();
            this.groupBox_gamma = new System.Windows.Forms.GroupBox();
            this.textBox_gamma = new System.Windows.Forms.TextBox();
            this.groupBox_roop = new System.Windows.Forms.GroupBox();
            this.textBox_error_roop = new System.Windows.Forms.TextBox();
            this.textBox_bias_roop = new System.Windows.Forms.TextBox();
            this.textBox_gain_roop = new System.Windows.Forms.TextBox();
            this.label_error_roop = new System.Windows.Forms.Label();
            this.label_bias_roop = new System.Windows.Forms.Label();
            this.label_gain_roop = new System.Windows.Forms.Label();
            this.button_set = new System.Windows.Forms.Button();
            this.button_close = new System.Windows.Forms.Button();
            this.checkBox_debug_write = new System.Windows.Forms.CheckBox();
            this.label_LMD_PVM_WAIT_msec = new System.Windows.Forms.Label();
            this.textBox_LMD_PVM_WAIT = new System.Windows.Forms.TextBox();
            this.label_LMD_PVM_WAIT = new System.Windows.Forms.Label();
            this.label_BVM_WAIT_msec = new System.Windows.Forms.Label();
            this.textBox_BVM_WAIT = new System.Windows.Forms.TextBox();
            this.label_BVM_WAIT = new System.Windows.Forms.Label();
            this.groupBox_wait_time_setting = new System.Windows.Forms.GroupBox();
            this.label_sig_change_wait = new System.Windows.Forms.Label();
            this.textBox_sig_change_wait = new System.Windows.Forms.TextBox();
            this.label_sig_change_wait_msec = new System.Windows.Forms.Label();
            this.groupBox_finish_setting = new System.Windows.Forms.GroupBox();
            this.textBox_contrast_factor_low = new System.Windows.Forms.TextBox();
            this.label_contrast_factor_low = new System.Windows.Forms.Label();
            this.textBox_threshold_bias = new System.Windows.Forms.TextBox();
            this.label_threshold_bias = new System.Windows.Forms.Label();
            this.textBox_contrast_factor_high = new System.Windows.Forms.TextBox();
            this.label_contrast_factor_high = new System.Windows.Forms.Label();
            this.textBox_threshold_gain = new System.Windows.Forms.TextBox();
            this.label_threshold_gain = new System.Windows.Forms.Label();
            this.groupBox_lomit_count = new System.Windows.Forms.GroupBox();
            this.textBox_LMD_PVM_gain_bias_Error_counter = new System.Windows.Forms.TextBox();
            this.label_LMD_PVM_gain_bias_Error_counter = new System.Windows.Forms.Label();
            this.textBox_threshold_loose = new System.Windows.Forms.TextBox();
            this.textBox_threshold_tight = new System.Windows.Forms.TextBox();
            this.label_threshold_loose = new System.Windows.Forms.Label();
            this.label_threshold_tight = new System.Windows.Forms.Label();
            this.label_vmc_wait_time = new System.Windows.Forms.Label();
            this.textBox_vmc_wait_time = new System.Windows.Forms.TextBox();
            this.label_vmc_wait_time_msec = new System.Windows.Forms.Label();
            this.groupBox_matrix.SuspendLayout();
            this.groupBox_accuracy_adjustment.SuspendLayout();
            this.groupBox_gamma.SuspendLayout();
            this.groupBox_roop.SuspendLayout();
            this.groupBox_wait_time_setting.SuspendLayout();
            this.groupBox_finish_setting.SuspendLayout();
            this.groupBox_lomit_count.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_matrix
            // 
            this.groupBox_matrix.Controls.Add(this.textBox_matrix_bias);
            this.groupBox_matrix.Controls.Add(this.textBoxmatrix_gain_change);
            this.groupBox_matrix.Controls.Add(this.textBox_matrix_gain_base);
            this.groupBox_matrix.Controls.Add(this.label_matrix_bias);
            this.groupBox_matrix.Controls.Add(this.label_matrix_gain_change);
            this.groupBox_matrix.Controls.Add(this.label_matrix_gain_base);
            this.groupBox_matrix.Location = new System.Drawing.Point(13, 13);
            this.groupBox_matrix.Name = "groupBox_matrix";
            this.groupBox_matrix.Size = new System.Drawing.Size(225, 110);
            this.groupBox_matrix.TabIndex = 0;
            this.groupBox_matrix.TabStop = false;
            this.groupBox_matrix.Text = "Matrix";
            // 
            // textBox_matrix_bias
            // 
            this.textBox_matrix_bias.Location = new System.Drawing.Point(107, 80);
            this.textBox_matrix_bias.Name = "textBox_matrix_bias";
            this.textBox_matrix_bias.Size = new System.Drawing.Size(100, 19);
            this.textBox_matrix_bias.TabIndex = 5;
            // 
            // textBoxmatrix_gain_change
            // 
            this.textBoxmatrix_gain_change.Location = new System.Drawing.Point(107, 48);
            this.textBoxmatrix_gain_change.Name = "textBoxmatrix_gain_change";
            this.textBoxmatrix_gain_change.Size = new System.Drawing.Size(100, 19);
            this.textBoxmatrix_gain_change.TabIndex = 4;
            // 
            // textBox_matrix_gain_base
            // 
            this.textBox_matrix_gain_base.Location = new System.Drawing.Point(107, 16);
            this.textBox_matrix_gain_base.Name = "textBox_matrix_gain_base";
            this.textBox_matrix_gain_base.Size = new System.Drawing.Size(100, 19);
            this.textBox_matrix_gain_base.TabIndex = 3;
            // 
            // label_matrix_bias
            // 
            this.label_matrix_bias.AutoSize = true;
            this.label_matrix_bias.Location = new System.Drawing.Point(7, 83);
            this.label_matrix_bias.Name = "label_matrix_bias";
            this.label_matrix_bias.Size = new System.Drawing.Size(28, 12);
            this.label_matrix_bias.TabIndex = 2;
            this.label_matrix_bias.Text = "Bias";
            // 
            // label_matrix_gain_change
            // 
            this.label_matrix_gain_change.AutoSize = true;
            this.label_matrix_gain_change.Location = new System.Drawing.Point(7, 51);
            this.label_matrix_gain_change.Name = "label_matrix_gain_change";
            this.label_matrix_gain_change.Size = new System.Drawing.Size(68, 12);
            this.label_matrix_gain_change.TabIndex = 1;
            this.label_matrix_gain_change.Text = "Gain change";
            // 
            // label_matrix_gain_base
            // 
            this.label_matrix_gain_base.AutoSize = true;
            this.label_matrix_gain_base.Location = new System.Drawing.Point(7, 19);
            this.label_matrix_gain_base.Name = "label_matrix_gain_base";
            this.label_matrix_gain_base.Size = new System.Drawing.Size(56, 12);
            this.label_matrix_gain_base.TabIndex = 0;
            this.label_matrix_gain_base.Text = "Gain base";
            // 
            // groupBox_accuracy_adjustment
            // 
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_00_Bias_y);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_00_Bias_x);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_00_Gain_y);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_00_Gain_x);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_Lowlight_percent);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_Highlight_percent);
            this.groupBox_accuracy_adjustment.Controls.Add(this.textBox_aa_lowlight);
            this.groupBox_accuracy_adjustment.Controls.Add(this.textBox_aa_bias_y);
            this.groupBox_accuracy_adjustment.Controls.Add(this.textBox_aa_bias_x);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_aa_lowlight);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_aa_bias_y);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_aa_bias_x);
            this.groupBox_accuracy_adjustment.Controls.Add(this.textBox_aa_highlight);
            this.groupBox_accuracy_adjustment.Controls.Add(this.textBox_aa_gain_y);
            this.groupBox_accuracy_adjustment.Controls.Add(this.textBox_aa_gain_x);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_aa_highlight);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_aa_gain_y);
            this.groupBox_accuracy_adjustment.Controls.Add(this.label_aa_gain_x);
            this.groupBox_accuracy_adjustment.Location = new System.Drawing.Point(245, 13);
            this.groupBox_accuracy_adjustment.Name = "groupBox_accuracy_adjustment";
            this.groupBox_accuracy_adjustment.Size = new System.Drawing.Size(330, 110);
            this.groupBox_accuracy_adjustment.TabIndex = 1;
            this.groupBox_accuracy_adjustment.TabStop = false;
            this.groupBox_accuracy_adjustment.Text = "accuracy of adjustment";
            // 
            // label_00_Bias_y
            // 
            this.label_00_Bias_y.AutoSize = true;
            this.label_00_Bias_y.Location = new System.Drawing.Point(273, 51);
            this.label_00_Bias_y.Name = "label_00_Bias_y";
            this.label_00_Bias_y.Size = new System.Drawing.Size(41, 12);
            this.label_00_Bias_y.TabIndex = 23;
            this.label_00_Bias_y.Text = "/10000";
            // 
            // label_00_Bias_x
            // 
            this.label_00_Bias_x.AutoSize = true;
            this.label_00_Bias_x.Location = new System.Drawing.Point(273, 19);
            this.label_00_Bias_x.Name = "label_00_Bias_x";
            this.label_00_Bias_x.Size = new System.Drawing.Size(41, 12);
            this.label_00_Bias_x.TabIndex = 22;
            this.label_00_Bias_x.Text = "/10000";
            // 
            // label_00_Gain_y
            // 
            this.label_00_Gain_y.AutoSize = true;
            this.label_00_Gain_y.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_00_Gain_y.Location = new System.Drawing.Point(121, 51);
            this.label_00_Gain_y.Name = "label_00_Gain_y";
            this.label_00_Gain_y.Size = new System.Drawing.Size(41, 12);
            this.label_00_Gain_y.TabIndex = 21;
            this.label_00_Gain_y.Text = "/10000";
            // 
            // label_00_Gain_x
            // 
            this.label_00_Gain_x.AutoSize = true;
            this.label_00_Gain_x.Location = new System.Drawing.Point(121, 19);
            this.label_00_Gain_x.Name = "label_00_Gain_x";
            this.label_00_Gain_x.Size = new System.Drawing.Size(41, 12);
            this.label_00_Gain_x.TabIndex = 20;
            this.label_00_Gain_x.Text = "/10000";
            // 
            // label_Lowlight_percent
            // 
            this.label_Lowlight_percent.AutoSize = true;
            this.label_Lowlight_percent.Location = new System.Drawing.Point(273, 83);
            this.label_Lowlight_percent.Name = "label_Lowlight_percent";
            this.label_Lowlight_percent.Size = new System.Drawing.Size(11, 12);
            this.label_Lowlight_percent.TabIndex = 19;
            this.label_Lowlight_percent.Text = "%";
            // 
            // label_Highlight_percent
            // 
            this.label_Highlight_percent.AutoSize = true;
            this.label_Highlight_percent.Location = new System.Drawing.Point(121, 83);
            this.label_Highlight_percent.Name = "label_Highlight_percent";
            this.label_Highlight_percent.Size = new System.Drawing.Size(11, 12);
            this.label_Highlight_percent.TabIndex = 18;
            this.label_Highlight_percent.Text = "%";
            // 
            // textBox_aa_lowlight
            // 
            this.textBox_aa_lowlight.Location = new System.Drawing.Point(217, 80);
            this.textBox_aa_lowlight.Name = "textBox_aa_lowlight";
            this.textBox_aa_lowlight.Size = new System.Drawing.Size(50, 19);
            this.textBox_aa_lowlight.TabIndex = 17;
            // 
            // textBox_aa_bias_y
            // 
            this.textBox_aa_bias_y.Location = new System.Drawing.Point(217, 48);
            this.textBox_aa_bias_y.Name = "textBox_aa_bias_y";
            this.textBox_aa_bias_y.Size = new System.Drawing.Size(50, 19);
            this.textBox_aa_bias_y.TabIndex = 16;
            // 
            // textBox_aa_bias_x
            // 
            this.textBox_aa_bias_x.Location = new System.Drawing.Point(217, 16);
            this.textBox_aa_bias_x.Name = "textBox_aa_bias_x";
            this.textBox_aa_bias_x.Size = new System.Drawing.Size(50, 19);
            this.textBox_aa_bias_x.TabIndex = 15;
            // 
            // label_aa_lowlight
            // 
            this.label_aa_lowlight.AutoSize = true;
            this.label_aa_lowlight.Location = new System.Drawing.Point(168, 83);
            this.label_aa_lowlight.Name = "label_aa_lowlight";
            this.label_aa_lowlight.Size = new System.Drawing.Size(47, 12);
            this.label_aa_lowlight.TabIndex = 14;
            this.label_aa_lowlight.Text = "Lowlight";
            // 
            // label_aa_bias_y
            // 
            this.label_aa_bias_y.AutoSize = true;
            this.label_aa_bias_y.Location = new System.Drawing.Point(168, 51);
            this.label_aa_bias_y.Name = "label_aa_bias_y";
            this.label_aa_bias_y.Size = new System.Drawing.Size(38, 12);
            this.label_aa_bias_y.TabIndex = 13;
            this.label_aa_bias_y.Text = "Bias y";
            // 
            // label_aa_bias_x
            // 
            this.label_aa_bias_x.AutoSize = true;
            this.label_aa_bias_x.Location = new System.Drawing.Point(168, 19);
            this.label_aa_bias_x.Name = "label_aa_bias_x";
            this.label_aa_bias_x.Size = new System.Drawing.Size(38, 12);
            this.label_aa_bias_x.TabIndex = 12;
            this.label_aa_bias_x.Text = "Bias x";
            // 
            // textBox_aa_highlight
            // 
            this.textBox_aa_highlight.Location = new System.Drawing.Point(68, 80);
            this.textBox_aa_highlight.Name = "textBox_aa_highlight";
            this.textBox_aa_highlight.Size = new System.Drawing.Size(50, 19);
            this.textBox_aa_highlight.TabIndex = 11;
            // 
            // textBox_aa_gain_y
            // 
            this.textBox_aa_gain_y.Location = new System.Drawing.Point(68, 48);
            this.textBox_aa_gain_y.Name = "textBox_aa_gain_y";
            this.textBox_aa_gain_y.Size = new System.Drawing.Size(50, 19);
            this.textBox_aa_gain_y.TabIndex = 10;
            // 
            // textBox_aa_gain_x
            // 
            this.textBox_aa_gain_x.Location = new System.Drawing.Point(68, 16);
            this.textBox_aa_gain_x.Name = "textBox_aa_gain_x";
            this.textBox_aa_gain_x.Size = new System.Drawing.Size(50, 19);
            this.textBox_aa_gain_x.TabIndex = 9;
            // 
            // label_aa_highlight
            // 
            this.label_aa_highlight.AutoSize = true;
            this.label_aa_highlight.Location = new System.Drawing.Point(8, 83);
            this.label_aa_highlight.Name = "label_aa_highlight";
            this.label_aa_highlight.Size = new System.Drawing.Size(50, 12);
            this.label_aa_highlight.TabIndex = 8;
            this.label_aa_highlight.Text = "Highlight";
            // 
            // label_aa_gain_y
            // 
            this.label_aa_gain_y.AutoSize = true;
            this.label_aa_gain_y.Location = new System.Drawing.Point(8, 51);
            this.label_aa_gain_y.Name = "label_aa_gain_y";
            this.label_aa_gain_y.Size = new System.Drawing.Size(38, 12);
            this.label_aa_gain_y.TabIndex = 7;
            this.label_aa_gain_y.Text = "Gain y";
            // 
            // label_aa_gain_x
            // 
            this.label_aa_gain_x.AutoSize = true;
            this.label_aa_gain_x.Location = new System.Drawing.Point(8, 19);
            this.label_aa_gain_x.Name = "label_aa_gain_x";
            this.label_aa_gain_x.Size = new System.Drawing.Size(38, 12);
            this.label_aa_gain_x.TabIndex = 6;
            this.label_aa_gain_x.Text = "Gain x";
            // 
            // groupBox_gamma
            // 
            this.groupBox_gamma.Controls.Add(this.textBox_gamma);
            this.groupBox_gamma.Location = new System.Drawing.Point(581, 13);
            this.groupBox_gamma.Name = "groupBox_gamma";
            this.groupBox_gamma.Size = new System.Drawing.Size(155, 63);
            this.groupBox_gamma.TabIndex = 2;
            this.groupBox_gamma.TabStop = false;
            this.groupBox_gamma.Text = "Gamma";
            // 
            // textBox_gamma
            // 
            this.textBox_gamma.Location = new System.Drawing.Point(23, 19);
            this.textBox_gamma.Name = "textBox_gamma";
            this.textBox_gamma.Size = new System.Drawing.Size(100, 19);
            this.textBox_gamma.TabIndex = 0;
            // 
            // groupBox_roop
            // 
            this.groupBox_roop.Controls.Add(this.textBox_error_roop);
            this.groupBox_roop.Controls.Add(this.textBox_bias_roop);
            this.groupBox_roop.Controls.Add(this.textBox_gain_roop);
            this.groupBox_roop.Controls.Add(this.label_error_roop);
            this.groupBox_roop.Controls.Add(this.label_bias_roop);
            this.groupBox_roop.Controls.Add(this.label_gain_roop);
            this.groupBox_roop.Location = new System.Drawing.Point(245, 130);
            this.groupBox_roop.Name = "groupBox_roop";
            this.groupBox_roop.Size = new System.Drawing.Size(141, 110);
            this.groupBox_roop.TabIndex = 6;
            this.groupBox_roop.TabStop = false;
            this.groupBox_roop.Text = "Roop";
            // 
            // textBox_error_roop
            // 
            this.textBox_error_roop.Location = new System.Drawing.Point(68, 80);
            this.textBox_error_roop.Name = "textBox_error_roop";
            this.textBox_error_roop.Size = new System.Drawing.Size(50, 19);
            this.textBox_error_roop.TabIndex = 5;
            // 
            // textBox_bias_roop
            // 
            this.textBox_bias_roop.Location = new System.Drawing.Point(68, 48);
            this.textBox_bias_roop.Name = "textBox_bias_roop";
            this.textBox_bias_roop.Size = new System.Drawing.Size(50, 19);
            this.textBox_bias_roop.TabIndex = 4;
            // 
            // textBox_gain_roop
            // 
            this.textBox_gain_roop.Location = new System.Drawing.Point(68, 16);
            this.textBox_gain_roop.Name = "textBox_gain_roop";
            this.textBox_gain_roop.Size = new System.Drawing.Size(50, 19);
            this.textBox_gain_roop.TabIndex = 3;
            // 
            // label_error_roop
            // 
            this.label_error_roop.AutoSize = true;
            this.label_error_roop.Location = new System.Drawing.Point(7, 83);
            this.label_error_roop.Name = "label_error_roop";
            this.label_error_roop.Size = new System.Drawing.Size(30, 12);
            this.label_error_roop.TabIndex = 2;
            this.label_error_roop.Text = "Error";
            // 
            // label_bias_roop
            // 
            this.label_bias_roop.AutoSize = true;
            this.label_bias_roop.Location = new System.Drawing.Point(7, 51);
            this.label_bias_roop.Name = "label_bias_roop";
            this.label_bias_roop.Size = new System.Drawing.Size(28, 12);
            this.label_bias_roop.TabIndex = 1;
            this.label_bias_roop.Text = "Bias";
            // 
            // label_gain_roop
            // 
            this.label_gain_roop.AutoSize = true;
            this.label_gain_roop.Location = new System.Drawing.Point(7, 19);
            this.label_gain_roop.Name = "label_gain_roop";
            this.label_gain_roop.Size = new System.Drawing.Size(28, 12);
            this.label_gain_roop.TabIndex = 0;
            this.label_gain_roop.Text = "Gain";
            // 
            // button_set
            // 
            this.button_set.Location = new System.Drawing.Point(581, 213);
            this.button_set.Name = "button_set";
            this.button_set.Size = new System.Drawing.Size(75, 23);
            this.button_set.TabIndex = 7;
            this.button_set.Text = "Set";
            this.button_set.UseVisualStyleBackColor = true;
            this.button_set.Click += new System.EventHandler(this.button_set_Click);
            // 
            // button_close
            // 
            this.button_close.Location = new System.Drawing.Point(662, 213);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(75, 23);
            this.button_close.TabIndex = 8;
            this.button_close.Text = "close";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // checkBox_debug_write
            // 
            this.checkBox_debug_write.AutoSize = true;
            this.checkBox_debug_write.Location = new System.Drawing.Point(581, 191);
            this.checkBox_debug_write.Name = "checkBox_debug_write";
            this.checkBox_debug_write.Size = new System.Drawing.Size(109, 16);
            this.checkBox_debug_write.TabIndex = 9;
            this.checkBox_debug_write.Text = "Debug File Write";
            this.checkBox_debug_write.UseVisualStyleBackColor = true;
            // 
            // label_LMD_PVM_WAIT_msec
            // 
            this.label_LMD_PVM_WAIT_msec.AutoSize = true;
            this.label_LMD_PVM_WAIT_msec.Location = new System.Drawing.Point(186, 42);
            this.label_LMD_PVM_WAIT_msec.Name = "label_LMD_PVM_WAIT_msec";
            this.label_LMD_PVM_WAIT_msec.Size = new System.Drawing.Size(32, 12);
            this.label_LMD_PVM_WAIT_msec.TabIndex = 26;
            this.label_LMD_PVM_WAIT_msec.Text = "msec";
            // 
            // textBox_LMD_PVM_WAIT
            // 
            this.textBox_LMD_PVM_WAIT.Location = new System.Drawing.Point(130, 39);
            this.textBox_LMD_PVM_WAIT.Name = "textBox_LMD_PVM_WAIT";
            this.textBox_LMD_PVM_WAIT.Size = new System.Drawing.Size(50, 19);
            this.textBox_LMD_PVM_WAIT.TabIndex = 25;
            // 
            // label_LMD_PVM_WAIT
            // 
            this.label_LMD_PVM_WAIT.AutoSize = true;
            this.label_LMD_PVM_WAIT.Location = new System.Drawing.Point(9, 42);
            this.label_LMD_PVM_WAIT.Name = "label_LMD_PVM_WAIT";
            this.label_LMD_PVM_WAIT.Size = new System.Drawing.Size(83, 12);
            this.label_LMD_PVM_WAIT.TabIndex = 24;
            this.label_LMD_PVM_WAIT.Text = "PVM/LMD wait";
            // 
            // label_BVM_WAIT_msec
            // 
            this.label_BVM_WAIT_msec.AutoSize = true;
            this.label_BVM_WAIT_msec.Location = new System.Drawing.Point(186, 19);
            this.label_BVM_WAIT_msec.Name = "label_BVM_WAIT_msec";
            this.label_BVM_WAIT_msec.Size = new System.Drawing.Size(32, 12);
            this.label_BVM_WAIT_msec.TabIndex = 29;
            this.label_BVM_WAIT_msec.Text = "msec";
            // 
            // textBox_BVM_WAIT
            // 
            this.textBox_BVM_WAIT.Location = new System.Drawing.Point(130, 16);
            this.textBox_BVM_WAIT.Name = "textBox_BVM_WAIT";
            this.textBox_BVM_WAIT.Size = new System.Drawing.Size(50, 19);
            this.textBox_BVM_WAIT.TabIndex = 28;
            // 
            // label_BVM_WAIT
            // 
            this.label_BVM_WAIT.AutoSize = true;
            this.label_BVM_WAIT.Location = new System.Drawing.Point(9, 19);
            this.label_BVM_WAIT.Name = "label_BVM_WAIT";
            this.label_BVM_WAIT.Size = new System.Drawing.Size(55, 12);
            this.label_BVM_WAIT.TabIndex = 27;
            this.label_BVM_WAIT.Text = "BVM wait";
            // 
            // groupBox_wait_time_setting
            // 
            this.groupBox_wait_time_setting.Controls.Add(this.label_vmc_wait_time_msec);
            this.groupBox_wait_time_setting.Controls.Add(this.textBox_vmc_wait_time);
            this.groupBox_wait_time_setting.Controls.Add(this.label_vmc_wait_time);
            this.groupBox_wait_time_setting.Controls.Add(this.label_sig_change_wait);
            this.groupBox_wait_time_setting.Controls.Add(this.textBox_sig_change_wait);
            this.groupBox_wait_time_setting.Controls.Add(this.label_sig_change_wait_msec);
            this.groupBox_wait_time_setting.Controls.Add(this.textBox_BVM_WAIT);
            this.groupBox_wait_time_setting.Controls.Add(this.label_BVM_WAIT_msec);
            this.groupBox_wait_time_setting.Controls.Add(this.label_LMD_PVM_WAIT);
            this.groupBox_wait_time_setting.Controls.Add(this.textBox_LMD_PVM_WAIT);
            this.groupBox_wait_time_setting.Controls.Add(this.label_BVM_WAIT);
            this.groupBox_wait_time_setting.Controls.Add(this.label_LMD_PVM_WAIT_msec);
            this.groupBox_wait_time_setting.Location = new System.Drawing.Point(13, 129);
            this.groupBox_wait_time_setting.Name = "groupBox_wait_time_setting";
            this.groupBox_wait_time_setting.Size = new System.Drawing.Size(224, 111);
            this.groupBox_wait_time_setting.TabIndex = 30;
            this.groupBox_wait_time_setting.TabStop = false;
            this.groupBox_wait_time_setting.Text = "Wait Time Setting";
            // 
            // label_sig_change_wait
            // 
            this.label_sig_change_wait.AutoSize = true;
            this.label_sig_change_wait.Location = new System.Drawing.Point(9, 65);
            this.label_sig_change_wait.Name = "label_sig_change_wait";
            this.label_sig_change_wait.Size = new System.Drawing.Size(120, 12);
            this.label_sig_change_wait.TabIndex = 30;
            this.label_sig_change_wait.Text = "PVM/LMD Sig Change";
            // 
            // textBox_sig_change_wait
            // 
            this.textBox_sig_change_wait.Location = new System.Drawing.Point(130, 62);
            this.textBox_sig_change_wait.Name = "textBox_sig_change_wait";
            this.textBox_sig_change_wait.Size = new System.Drawing.Size(50, 19);
            this.textBox_sig_change_wait.TabIndex = 31;
            // 
            // label_sig_change_wait_msec
            // 
            this.label_sig_change_wait_msec.AutoSize = true;
            this.label_sig_change_wait_msec.Location = new System.Drawing.Point(186, 65);
            this.label_sig_change_wait_msec.Name = "label_sig_change_wait_msec";
            this.label_sig_change_wait_msec.Size = new System.Drawing.Size(32, 12);
            this.label_sig_change_wait_msec.TabIndex = 32;
            this.label_sig_change_wait_msec.Text = "msec";
            // 
            // groupBox_finish_setting
            // 
            this.groupBox_finish_setting.Controls.Add(this.textBox_contrast_factor_low);
            this.groupBox_finish_setting.Controls.Add(this.label_contrast_factor_low);
            this.groupBox_finish_setting.Controls.Add(this.textBox_threshold_bias);
            this.groupBox_finish_setting.Controls.Add(this.label_threshold_bias);
            this.groupBox_finish_setting.Controls.Add(this.textBox_contrast_factor_high);
            this.groupBox_finish_setting.Controls.Add(this.label_contrast_factor_high);
            this.groupBox_finish_setting.Controls.Add(this.textBox_threshold_gain);
            this.groupBox_finish_setting.Controls.Add(this.label_threshold_gain);
            this.groupBox_finish_setting.Location = new System.Drawing.Point(393, 130);
            this.groupBox_finish_setting.Name = "groupBox_finish_setting";
            this.groupBox_finish_setting.Size = new System.Drawing.Size(182, 110);
            this.groupBox_finish_setting.TabIndex = 31;
            this.groupBox_finish_setting.TabStop = false;
            this.groupBox_finish_setting.Text = "Finish Setting";
            // 
            // textBox_contrast_factor_low
            // 
            this.textBox_contrast_factor_low.Location = new System.Drawing.Point(123, 85);
            this.textBox_contrast_factor_low.Name = "textBox_contrast_factor_low";
            this.textBox_contrast_factor_low.Size = new System.Drawing.Size(50, 19);
            this.textBox_contrast_factor_low.TabIndex = 7;
            // 
            // label_contrast_factor_low
            // 
            this.label_contrast_factor_low.AutoSize = true;
            this.label_contrast_factor_low.Location = new System.Drawing.Point(7, 88);
            this.label_contrast_factor_low.Name = "label_contrast_factor_low";
            this.label_contrast_factor_low.Size = new System.Drawing.Size(107, 12);
            this.label_contrast_factor_low.TabIndex = 6;
            this.label_contrast_factor_low.Text = "Contrast factor Low";
            // 
            // textBox_threshold_bias
            // 
            this.textBox_threshold_bias.Location = new System.Drawing.Point(123, 39);
            this.textBox_threshold_bias.Name = "textBox_threshold_bias";
            this.textBox_threshold_bias.Size = new System.Drawing.Size(50, 19);
            this.textBox_threshold_bias.TabIndex = 5;
            // 
            // label_threshold_bias
            // 
            this.label_threshold_bias.AutoSize = true;
            this.label_threshold_bias.Location = new System.Drawing.Point(7, 42);
            this.label_threshold_bias.Name = "label_threshold_bias";
            this.label_threshold_bias.Size = new System.Drawing.Size(82, 12);
            this.label_threshold_bias.TabIndex = 4;
            this.label_threshold_bias.Text = "Threshold Bias";
            // 
            // textBox_contrast_factor_high
            // 
            this.textBox_contrast_factor_high.Location = new System.Drawing.Point(123, 62);
            this.textBox_contrast_factor_high.Name = "textBox_contrast_factor_high";
            this.textBox_contrast_factor_high.Size = new System.Drawing.Size(50, 19);
            this.textBox_contrast_factor_high.TabIndex = 3;
            // 
            // label_contrast_factor_high
            // 
            this.label_contrast_factor_high.AutoSize = true;
            this.label_contrast_factor_high.Location = new System.Drawing.Point(7, 65);
            this.label_contrast_factor_high.Name = "label_contrast_factor_high";
            this.label_contrast_factor_high.Size = new System.Drawing.Size(110, 12);
            this.label_contrast_factor_high.TabIndex = 2;
            this.label_contrast_factor_high.Text = "Contrast factor High";
            // 
            // textBox_threshold_gain
            // 
            this.textBox_threshold_gain.Location = new System.Drawing.Point(123, 16);
            this.textBox_threshold_gain.Name = "textBox_threshold_gain";
            this.textBox_threshold_gain.Size = new System.Drawing.Size(50, 19);
            this.textBox_threshold_gain.TabIndex = 1;
            // 
            // label_threshold_gain
            // 
            this.label_threshold_gain.AutoSize = true;
            this.label_threshold_gain.Location = new System.Drawing.Point(7, 19);
            this.label_threshold_gain.Name = "label_threshold_gain";
            this.label_threshold_gain.Size = new System.Drawing.Size(82, 12);
            this.label_threshold_gain.TabIndex = 0;
            this.label_threshold_gain.Text = "Threshold Gain";
            // 
            // groupBox_lomit_count
            // 
            this.groupBox_lomit_count.Controls.Add(this.textBox_LMD_PVM_gain_bias_Error_counter);
            this.groupBox_lomit_count.Controls.Add(this.label_LMD_PVM_gain_bias_Error_counter);
            this.groupBox_lomit_count.Controls.Add(this.textBox_threshold_loose);
            this.groupBox_lomit_count.Controls.Add(this.textBox_threshold_tight);
            this.groupBox_lomit_count.Controls.Add(this.label_threshold_loose);
            this.groupBox_lomit_count.Controls.Add(this.label_threshold_tight);
            this.groupBox_lomit_count.Location = new System.Drawing.Point(582, 83);
            this.groupBox_lomit_count.Name = "groupBox_lomit_count";
            this.groupBox_lomit_count.Size = new System.Drawing.Size(154, 101);
            this.groupBox_lomit_count.TabIndex = 32;
            this.groupBox_lomit_count.TabStop = false;
            this.groupBox_lomit_count.Text = "回数制限";
            // 
            // textBox_LMD_PVM_gain_bias_Error_counter
            // 
            this.textBox_LMD_PVM_gain_bias_Error_counter.Location = new System.Drawing.Point(54, 70);
            this.textBox_LMD_PVM_gain_bias_Error_counter.Name = "textBox_LMD_PVM_gain_bias_Error_counter";
            this.textBox_LMD_PVM_gain_bias_Error_counter.Size = new System.Drawing.Size(88, 19);
            this.textBox_LMD_PVM_gain_bias_Error_counter.TabIndex = 5;
            // 
            // label_LMD_PVM_gain_bias_Error_counter
            // 
            this.label_LMD_PVM_gain_bias_Error_counter.AutoSize = true;
            this.label_LMD_PVM_gain_bias_Error_counter.Location = new System.Drawing.Point(7, 73);
            this.label_LMD_PVM_gain_bias_Error_counter.Name = "label_LMD_PVM_gain_bias_Error_counter";
            this.label_LMD_PVM_gain_bias_Error_counter.Size = new System.Drawing.Size(30, 12);
            this.label_LMD_PVM_gain_bias_Error_counter.TabIndex = 4;
            this.label_LMD_PVM_gain_bias_Error_counter.Text = "Error";
            // 
            // textBox_threshold_loose
            // 
            this.textBox_threshold_loose.Location = new System.Drawing.Point(54, 45);
            this.textBox_threshold_loose.Name = "textBox_threshold_loose";
            this.textBox_threshold_loose.Size = new System.Drawing.Size(88, 19);
            this.textBox_threshold_loose.TabIndex = 3;
            // 
            // textBox_threshold_tight
            // 
            this.textBox_threshold_tight.Location = new System.Drawing.Point(54, 18);
            this.textBox_threshold_tight.Name = "textBox_threshold_tight";
            this.textBox_threshold_tight.Size = new System.Drawing.Size(88, 19);
            this.textBox_threshold_tight.TabIndex = 2;
            // 
            // label_threshold_loose
            // 
            this.label_threshold_loose.AutoSize = true;
            this.label_threshold_loose.Location = new System.Drawing.Point(7, 48);
            this.label_threshold_loose.Name = "label_threshold_loose";
            this.label_threshold_loose.Size = new System.Drawing.Size(35, 12);
            this.label_threshold_loose.TabIndex = 1;
            this.label_threshold_loose.Text = "Loose";
            // 
            // label_threshold_tight
            // 
            this.label_threshold_tight.AutoSize = true;
            this.label_threshold_tight.Location = new System.Drawing.Point(8, 21);
            this.label_threshold_tight.Name = "label_threshold_tight";
            this.label_threshold_tight.Size = new System.Drawing.Size(31, 12);
            this.label_threshold_tight.TabIndex = 0;
            this.label_threshold_tight.Text = "Tight";
            // 
            // label_vmc_wait_time
            // 
            this.label_vmc_wait_time.AutoSize = true;
            this.label_vmc_wait_time.Location = new System.Drawing.Point(9, 88);
            this.label_vmc_wait_time.Name = "label_vmc_wait_time";
            this.label_vmc_wait_time.Size = new System.Drawing.Size(81, 12);
            this.label_vmc_wait_time.TabIndex = 33;
            this.label_vmc_wait_time.Text = "VMC wait time";
            // 
            // textBox_vmc_wait_time
            // 
            this.textBox_vmc_wait_time.Location = new System.Drawing.Point(130, 85);
            this.textBox_vmc_wait_time.Name = "textBox_vmc_wait_time";
            this.textBox_vmc_wait_time.Size = new System.Drawing.Size(50, 19);
            this.textBox_vmc_wait_time.TabIndex = 34;
            // 
            // label_vmc_wait_time_msec
            // 
            this.label_vmc_wait_time_msec.AutoSize = true;
            this.label_vmc_wait_time_msec.Location = new System.Drawing.Point(186, 88);
            this.label_vmc_wait_time_msec.Name = "label_vmc_wait_time_msec";
            this.label_vmc_wait_time_msec.Size = new System.Drawing.Size(32, 12);
            this.label_vmc_wait_time_msec.TabIndex = 35;
            this.label_vmc_wait_time_msec.Text = "msec";
            // 
            // FormDebugData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 253);
            this.Controls.Add(this.groupBox_lomit_count);
            this.Controls.Add(this.groupBox_finish_setting);
            this.Controls.Add(this.groupBox_wait_time_setting);
            this.Controls.Add(this.checkBox_debug_write);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.button_set);
            this.Controls.Add(this.groupBox_roop);
            this.Controls.Add(this.groupBox_gamma);
            this.Controls.Add(this.groupBox_accuracy_adjustment);
            this.Controls.Add(this.groupBox_matrix);
            this.Name = "FormDebugData";
            this.Text = "FormDebugData";
            this.groupBox_matrix.ResumeLayout(false);
            this.groupBox_matrix.PerformLayout();
            this.groupBox_accuracy_adjustment.ResumeLayout(false);
            this.groupBox_accuracy_adjustment.PerformLayout();
            this.groupBox_gamma.ResumeLayout(false);
            this.groupBox_gamma.PerformLayout();
            this.groupBox_roop.ResumeLayout(false);
            this.groupBox_roop.PerformLayout();
            this.groupBox_wait_time_setting.ResumeLayout(false);
            this.groupBox_wait_time_setting.PerformLayout();
            this.groupBox_finish_setting.ResumeLayout(false);
            this.groupBox_finish_setting.PerformLayout();
            this.groupBox_lomit_count.ResumeLayout(false);
            this.groupBox_lomit_count.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


    }
}
