/*
 * Edits four fit-check times, each 1 to 30, and a pass-level percentage, read from and written
 * back to Settings.Instance.FitCheckSettings as strings. The constructor snapshots the stored
 * values. Load then localises the text, wraps the two plain buttons in MFRoundedButton, fills the
 * controls, and shows the pass level only when AppStatus.Current.LocalId is "1041". Edits set
 * _hasInputChanges, and Save clears it after FormUtils.Save. While it is set, Exit asks
 * FormUtils.ConfirmDisposeChanges before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.Models.Settings;
using MaskFit.CustomControls;
using MaskFit.Models;

namespace MaskFit.Forms
{
    public class FitCheck_Setup : MaskFitForm
    {
        private IContainer components;
        private Label activitiesTabLabel;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericUpDown numericUpDown1;
        private NumericUpDown numericUpDown2;
        private NumericUpDown numericUpDown3;
        private NumericUpDown numericUpDown4;
        private Button _SaveButton;
        private Button _ExitButton;
        private Label label5;
        private TextBox textBox1;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private MFRoundedButton saveButton;
        private MFRoundedButton exitButton;
        private bool _hasInputChanges;
        /// <summary>
        /// Last seen value of each up-down box, seeded from settings in the constructor;
        /// ValueChanged marks a change only when the new value differs from it.
        /// </summary>
        private int NumOld1;
        private int NumOld2;
        private int NumOld3;
        private int NumOld4;
        /// <summary>
        /// Pass level read at construction and never updated afterwards, so the text box is always
        /// compared against this first value.
        /// </summary>
        private double PassOld;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            activitiesTabLabel = new Label();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            numericUpDown1 = new NumericUpDown();
            numericUpDown2 = new NumericUpDown();
            numericUpDown3 = new NumericUpDown();
            numericUpDown4 = new NumericUpDown();
            _SaveButton = new Button();
            _ExitButton = new Button();
            label5 = new Label();
            textBox1 = new TextBox();
            label6 = new Label();
            label7 = new Label();
            label8 = new Label();
            label9 = new Label();
            label10 = new Label();
            inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(components);
            SuspendLayout();
            activitiesTabLabel.BackColor = Color.FromArgb(9, 147, 219);
            activitiesTabLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            activitiesTabLabel.ForeColor = Color.White;
            activitiesTabLabel.Location = new Point(-2, 0);
            activitiesTabLabel.Name = "activitiesTabLabel";
            activitiesTabLabel.Size = new Size(506, 24);
            activitiesTabLabel.Text = "Fit Check Setting";
            activitiesTabLabel.TextAlign = ContentAlignment.TopCenter;
            label1.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            label1.ForeColor = Color.White;
            label1.Location = new Point(32, 52);
            label1.Name = "label1";
            label1.Size = new Size(236, 35);
            label1.Text = "Ambient Purge Time";
            label2.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            label2.ForeColor = Color.White;
            label2.Location = new Point(32, 107);
            label2.Name = "label2";
            label2.Size = new Size(236, 35);
            label2.Text = "Ambient Sample Time";
            label3.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            label3.ForeColor = Color.White;
            label3.Location = new Point(32, 163);
            label3.Name = "label3";
            label3.Size = new Size(236, 35);
            label3.Text = "Mask Purge Time";
            label4.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            label4.ForeColor = Color.White;
            label4.Location = new Point(32, 222);
            label4.Name = "label4";
            label4.Size = new Size(236, 35);
            label4.Text = "Mask Sample Time";
            numericUpDown1.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            numericUpDown1.Location = new Point(294, 51);
            numericUpDown1.Maximum = new Decimal(new Int32[] { 30, 0, 0, 0 });
            numericUpDown1.Minimum = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.ReadOnly = true;
            numericUpDown1.Size = new Size(107, 36);
            numericUpDown1.TabIndex = 6;
            numericUpDown1.Value = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown1.ValueChanged += new EventHandler(this.upDown_ValueChanged);
            numericUpDown2.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            numericUpDown2.Location = new Point(294, 106);
            numericUpDown2.Maximum = new Decimal(new Int32[] { 30, 0, 0, 0 });
            numericUpDown2.Minimum = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown2.Name = "numericUpDown2";
            numericUpDown2.ReadOnly = true;
            numericUpDown2.Size = new Size(107, 36);
            numericUpDown2.TabIndex = 12;
            numericUpDown2.Value = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown2.ValueChanged += new EventHandler(this.upDown_ValueChanged);
            numericUpDown3.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            numericUpDown3.Location = new Point(294, 162);
            numericUpDown3.Maximum = new Decimal(new Int32[] { 30, 0, 0, 0 });
            numericUpDown3.Minimum = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown3.Name = "numericUpDown3";
            numericUpDown3.ReadOnly = true;
            numericUpDown3.Size = new Size(107, 36);
            numericUpDown3.TabIndex = 13;
            numericUpDown3.Value = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown3.ValueChanged += new EventHandler(this.upDown_ValueChanged);
            numericUpDown4.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            numericUpDown4.Location = new Point(294, 221);
            numericUpDown4.Maximum = new Decimal(new Int32[] { 30, 0, 0, 0 });
            numericUpDown4.Minimum = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown4.Name = "numericUpDown4";
            numericUpDown4.ReadOnly = true;
            numericUpDown4.Size = new Size(107, 36);
            numericUpDown4.TabIndex = 14;
            numericUpDown4.Value = new Decimal(new Int32[] { 1, 0, 0, 0 });
            numericUpDown4.ValueChanged += new EventHandler(this.upDown_ValueChanged);
            _SaveButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _SaveButton.Location = new Point(140, 333);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Size = new Size(150, 56);
            _SaveButton.TabIndex = 15;
            _SaveButton.Text = "Save";
            _ExitButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _ExitButton.Location = new Point(331, 333);
            _ExitButton.Name = "_ExitButton";
            _ExitButton.Size = new Size(150, 56);
            _ExitButton.TabIndex = 16;
            _ExitButton.Text = "Exit";
            label5.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            label5.ForeColor = Color.White;
            label5.Location = new Point(32, 283);
            label5.Name = "label5";
            label5.Size = new Size(236, 35);
            label5.Text = "Pass Level";
            textBox1.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            textBox1.Location = new Point(294, 283);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(107, 35);
            textBox1.TabIndex = 19;
            textBox1.Text = "5.0";
            textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            label6.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
            label6.ForeColor = Color.White;
            label6.Location = new Point(412, 291);
            label6.Name = "label6";
            label6.Size = new Size(36, 27);
            label6.Text = "%";
            label7.BackColor = Color.White;
            label7.Location = new Point(0, 408);
            label7.Name = "label7";
            label7.Size = new Size(504, 3);
            label8.BackColor = Color.White;
            label8.Location = new Point(0, 0);
            label8.Name = "label8";
            label8.Size = new Size(504, 3);
            label9.BackColor = Color.White;
            label9.Location = new Point(501, 3);
            label9.Name = "label9";
            label9.Size = new Size(3, 407);
            label10.BackColor = Color.White;
            label10.Location = new Point(0, 0);
            label10.Name = "label10";
            label10.Size = new Size(3, 407);
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            BackColor = Color.FromArgb(0, 21, 58);
            ClientSize = new Size(504, 411);
            ControlBox = false;
            Controls.Add(label10);
            Controls.Add(label9);
            Controls.Add(label8);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(textBox1);
            Controls.Add(label5);
            Controls.Add(_ExitButton);
            Controls.Add(_SaveButton);
            Controls.Add(numericUpDown4);
            Controls.Add(numericUpDown3);
            Controls.Add(numericUpDown2);
            Controls.Add(numericUpDown1);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(activitiesTabLabel);
            FormBorderStyle = FormBorderStyle.None;
            Name = "FitCheck_Setup";
            Text = "FitCheck_Setup";
            this.Load += new EventHandler(this.FitCheck_Setup_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// The snapshots are taken before InitializeComponent and before Load assigns the stored
        /// values, so those assignments match them and flag no unsaved change. int.Parse and
        /// double.Parse throw if a stored string is not numeric.
        /// </summary>
        public FitCheck_Setup()
        {
            Settings settings = Settings.Instance;
            NumOld1 = int.Parse(settings.FitCheckSettings.APTime);
            NumOld2 = int.Parse(settings.FitCheckSettings.ASTime);
            NumOld3 = int.Parse(settings.FitCheckSettings.MPTime);
            NumOld4 = int.Parse(settings.FitCheckSettings.MSTime);
            PassOld = double.Parse(settings.FitCheckSettings.PassLevel);
            InitializeComponent();
        }

        private void FitCheck_Setup_Load(object sender, EventArgs e)
        {
            activitiesTabLabel.Text = MaskFit.Properties.Resources.FitCheckSettings;
            label1.Text = MaskFit.Properties.Resources.AmbientPurgeTime;
            label2.Text = MaskFit.Properties.Resources.AmbientSampleTime;
            label3.Text = MaskFit.Properties.Resources.MaskPurgeTime;
            label4.Text = MaskFit.Properties.Resources.MaskSampleTime;
            label5.Text = MaskFit.Properties.Resources.PRNL_PassLevel;
            label6.Text = MaskFit.Properties.Resources.Percent;
            _SaveButton.Text = MaskFit.Properties.Resources.BTN_Save;
            // The wrapper must exist before textBox1.Text is assigned below, since that raises
            // TextChanged, which sets saveButton.Enabled; clicks arrive through the wrappers.
            saveButton = new MFRoundedButton(_SaveButton, true);
            this.saveButton.Click += new System.EventHandler(this.__saveButton_Click);
            _ExitButton.Text = MaskFit.Properties.Resources.BTN_Exit;
            exitButton = new MFRoundedButton(_ExitButton, true);
            this.exitButton.Click += new System.EventHandler(this.__exitButton_Click);
            Settings settings = Settings.Instance;
            // "##.0" keeps one decimal and drops a lone leading zero, e.g. 12.345 gives "12.3" and
            // 0.5 gives ".5".
            textBox1.Text = double.Parse(settings.FitCheckSettings.PassLevel).ToString("##.0");
                
         
            numericUpDown1.Value = int.Parse(settings.FitCheckSettings.APTime);
            numericUpDown2.Value = int.Parse(settings.FitCheckSettings.ASTime);
            numericUpDown3.Value = int.Parse(settings.FitCheckSettings.MPTime);
            numericUpDown4.Value = int.Parse(settings.FitCheckSettings.MSTime);
            this.saveButton.Enabled = validateAllFields();
            if (AppStatus.Current.LocalId != "1041")
            {
                label5.Visible = false;
                label6.Visible = false;
                textBox1.Visible = false;
            }
            FormUtils.setDisplayStartTime();

            inputPanel1.Enabled = false;
            InputPanel ip = new MaskFit.Models.InputPanel();

            ip.SetInputPanel( 120, 20);
        }

        /// <summary>
        /// Stores the up-down values as decimal strings and the pass level text exactly as typed,
        /// passes the settings to FormUtils.Save, then clears the unsaved flag.
        /// </summary>
        private void __saveButton_Click(object sender, EventArgs e)
        {
            if(FormUtils.IsDisableClick()) return;
            Settings settings = Settings.Instance;
            FitCheckSettings settings2 = settings.FitCheckSettings;
            settings2.APTime = numericUpDown1.Value.ToString();
            settings2.ASTime = numericUpDown2.Value.ToString();
            settings2.MPTime = numericUpDown3.Value.ToString();
            settings2.MSTime = numericUpDown4.Value.ToString();
            settings2.PassLevel = textBox1.Text;
            FormUtils.Save(settings, false);
            _hasInputChanges = false;
        }

        private void __exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;
            if (_hasInputChanges && !FormUtils.ConfirmDisposeChanges())
            {
                return;
            }
            this.Close();
        }

        /// <summary>
        /// The sender is matched by Name. The new value replaces the old one, so a later event with
        /// the same value flags nothing.
        /// </summary>
        private void upDown_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown thisControl = (NumericUpDown)sender;
            this.inputPanel1.Enabled = false;
            if (thisControl.Name == "numericUpDown1" && numericUpDown1.Value != NumOld1)
            {
                _hasInputChanges = true;
                NumOld1 = (int)numericUpDown1.Value;
            }
            if (thisControl.Name == "numericUpDown2" && numericUpDown2.Value != NumOld2)
            {
                _hasInputChanges = true;
                NumOld2 = (int)numericUpDown2.Value;
            }
            if (thisControl.Name == "numericUpDown3" && numericUpDown3.Value != NumOld3)
            {
                _hasInputChanges = true;
                NumOld3 = (int)numericUpDown3.Value;
            }
            if (thisControl.Name == "numericUpDown4" && numericUpDown4.Value != NumOld4)
            {
                _hasInputChanges = true;
                NumOld4 = (int)numericUpDown4.Value;
            }
        }


        /// <summary>
        /// The trimmed pass level text must be non-empty and parse as a double; any parse exception
        /// counts as invalid.
        /// </summary>
        private bool validateAllFields()
        {
            bool isNullValue = string.IsNullOrEmpty(textBox1.Text.Trim());
            bool isNotParseable = false;
            try
            {
                double d = double.Parse(textBox1.Text.Trim());
            }
            catch
            {
                isNotParseable = true;
            }
            if (isNullValue || isNotParseable)
                return false;
            else
                return true;
        }



        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            double passLevel;
            // Save enablement is recomputed only when the text is unparseable or differs from
            // PassOld. A valid new value marks unsaved changes, and typing the original back does
            // not clear the flag.
            if (!double.TryParse(textBox1.Text, out passLevel) || passLevel != PassOld)
            {
                this.saveButton.Enabled = validateAllFields();
                if (this.saveButton.Enabled)
                    _hasInputChanges = true;
            }

        }
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter, which disables the input panel.
            if (e.KeyChar == (char)13)
            {
                this.inputPanel1.Enabled = false;
            }
        }

    }



}
