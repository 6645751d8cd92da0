/*
 * A full-screen settings form loads eight validation-check purge and sample times from the shared
 * settings singleton into up-down controls, and writes them back and saves them when Save is
 * pressed. When ModelSel is set, the form also shows a sheath pump purge time. That value is read
 * through SerialCommand.Instance and sent back only by the Set button, never through the saved
 * settings. The ModelSel checkbox stays hidden until the small tap button has been pressed five
 * times. Save, Exit and Set ignore clicks while FormUtils.IsDisableClick returns true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.Forms.Hidden
{
    public class ValidationCheckTimeSetting : System.Windows.Forms.Form
    {


        #region IDesignerで作成された変数
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.Button saveButton;
        private System.ComponentModel.IContainer components;
        private Label Label1;
        private Label label9;
        private Label Label2;
        private Label label10;
        private Label Label3;
        private Label label11;
        private Label Label4;
        private Label label12;

        #endregion

        /// <summary>
        /// Holds the ValidationCheckSettings obtained when the form is created; the constructor
        /// consults it only for ModelSel.
        /// </summary>
        private MaskFit.Models.Settings.ValidationCheckSettings AF9Model =
                MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings;
        private NumericUpDown _Min_MaskPurgeUpDown;
        private NumericUpDown _Min_MaskSampleUpDown;
        private NumericUpDown _Zero_MaskPurgeUpDown;
        private NumericUpDown _Zero_MaskSampleUpDown;
        private Label Label5;
        private NumericUpDown _Max_AmbientPurgeUpDown;
        private Label label13;
        private Label Label6;
        private NumericUpDown _Max_AmbientSampleUpDown;
        private Label label14;
        private Label Label7;
        private NumericUpDown _Max_MaskPurgeUpDown;
        private Label label15;
        private Label Label8;
        private NumericUpDown _Max_MaskSampleUpDown;
        private Label label16;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private CheckBox _MODcheckBox;
        private Label label17;
        private NumericUpDown _SeathPumpUpDown;
        private Label label18;
        private Button SheathSetbutton;
        private Button _Tapbutton;
        /// <summary>
        /// Counts presses of the hidden tap button; the constructor sets it to 0, so each new form
        /// starts over.
        /// </summary>
        private int TapCnt;
        #region コンストラクタとデストラクタ
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationCheckTimeSetting"/> class.
        /// </summary>
        public ValidationCheckTimeSetting()
        {
            InitializeComponent();
            titleBarLabel.Text = "Validation Check Time Setting";
            
            // The wrapper, not _Tapbutton itself, routes its Click into Tapbutton_Click; the
            // designer code attaches no handler to _Tapbutton.
            MaskFit.CustomControls.MFHiddenButton hb = new MaskFit.CustomControls.MFHiddenButton(this._Tapbutton);
            hb.Click += new System.EventHandler(Tapbutton_Click);

            // Setting Value outside a control's Minimum..Maximum throws, and the designer leaves
            // these eight at the default range, so stored times must fit it.
            _Min_MaskPurgeUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.MinMaskPurgeTime;
            _Min_MaskSampleUpDown.Value= MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.MinMaskSampleTime;
            _Zero_MaskPurgeUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.ZeroMaskPurgeTime;
            _Zero_MaskSampleUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.ZeroMaskSampleTime;
            _Max_AmbientPurgeUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.MaxAmbientPurgeTime;
            _Max_AmbientSampleUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.MaxAmbientSampleTime;
            _Max_MaskPurgeUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.MaxMaskPurgeTime;
            _Max_MaskSampleUpDown.Value = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.MaxMaskSampleTime;

            if (AF9Model.ModelSel)
            {
                label17.Visible = true;
                label18.Visible = true;
                SheathSetbutton.Visible = true;
                _SeathPumpUpDown.Visible = true;

                try
                {
                    // The device value is divided by 100 for display, so a reading of 500 shows as
                    // 5 sec.
                    _SeathPumpUpDown.Value = MaskFit.Common.SerialCommand.Instance.GetSheathPurgeTime()/100;
                }
                catch
                {
                    // If the read fails for any reason, the control falls back to its Minimum,
                    // which the designer sets to 1.
                    _SeathPumpUpDown.Value = _SeathPumpUpDown.Minimum;
                }
            }
            else
            {
                label17.Visible = false;
                label18.Visible = false;
                SheathSetbutton.Visible = false;
                _SeathPumpUpDown.Visible = false;
            }

            // The box mirrors the stored flag even while hidden, and Save writes it back whether
            // or not it was ever shown.
            _MODcheckBox.Checked = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings.ModelSel;
            this._MODcheckBox.Visible = false;

            // Keeps the soft input panel closed; values change only through the up-down arrows,
            // since the text fields are ReadOnly.
            this.inputPanel1.Enabled = false;

            // Also called from OnClosed, so it runs both when the form opens and when it closes.
            FormUtils.setDisplayStartTime();
            TapCnt = 0;
        }

        #endregion

        #region ボタンイベント処理

        /// <summary>
        /// Copies every time field plus ModelSel into the shared settings and persists them; the
        /// sheath pump time is not included.
        /// </summary>
        private void saveButton_Click_1(object sender, System.EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;

            Models.Settings.Settings settings = MaskFit.Models.Settings.Settings.Instance;

            // The decimal-to-int casts lose nothing because the controls keep the default zero
            // decimal places.
            settings.ValidationCheckSettings.MinMaskPurgeTime = (int)_Min_MaskPurgeUpDown.Value;
            settings.ValidationCheckSettings.MinMaskSampleTime = (int)_Min_MaskSampleUpDown.Value;
            settings.ValidationCheckSettings.ZeroMaskPurgeTime = (int)_Zero_MaskPurgeUpDown.Value;
            settings.ValidationCheckSettings.ZeroMaskSampleTime = (int)_Zero_MaskSampleUpDown.Value;
            settings.ValidationCheckSettings.MaxAmbientPurgeTime = (int)_Max_AmbientPurgeUpDown.Value;
            settings.ValidationCheckSettings.MaxAmbientSampleTime = (int)_Max_AmbientSampleUpDown.Value;
            settings.ValidationCheckSettings.MaxMaskPurgeTime = (int)_Max_MaskPurgeUpDown.Value;
            settings.ValidationCheckSettings.MaxMaskSampleTime = (int)_Max_MaskSampleUpDown.Value;
            settings.ValidationCheckSettings.ModelSel = _MODcheckBox.Checked;
            FormUtils.Save(settings, true);
        }

        /// <summary>
        /// Edits not saved are dropped, since values reach the settings object only in
        /// saveButton_Click_1.
        /// </summary>
        private void exitButton_Click_1(object sender, System.EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;

            this.Close();
        }
        #endregion
        /// <summary>
        /// Resets the display start time, matching the call in the constructor.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        private void SheathSetbutton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;

            // Scales back to device units before sending, e.g. 5 sec becomes 500; this takes
            // effect at once and does not depend on Save.
            int iSheathPumpTime = (int)_SeathPumpUpDown.Value;
            MaskFit.Common.SerialCommand.Instance.SetSheathPurgeTime(iSheathPumpTime * 100);
        }
        private void Tapbutton_Click(object sender, EventArgs e)
        {
            // Only the fifth press shows the checkbox; later presses keep counting but change
            // nothing.
            TapCnt++;
            if (5 == TapCnt)
            {
                this._MODcheckBox.Visible = true;
            }
        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns inputPanel1, so disposing it releases that panel as
            // well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.exitButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this._Min_MaskPurgeUpDown = new System.Windows.Forms.NumericUpDown();
            this._Min_MaskSampleUpDown = new System.Windows.Forms.NumericUpDown();
            this._Zero_MaskPurgeUpDown = new System.Windows.Forms.NumericUpDown();
            this._Zero_MaskSampleUpDown = new System.Windows.Forms.NumericUpDown();
            this.Label5 = new System.Windows.Forms.Label();
            this._Max_AmbientPurgeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this._Max_AmbientSampleUpDown = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this._Max_MaskPurgeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this._Max_MaskSampleUpDown = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this._MODcheckBox = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this._SeathPumpUpDown = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.SheathSetbutton = new System.Windows.Forms.Button();
            this._Tapbutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "label1";
            // 
            // exitButton
            // 
            this.exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.exitButton.Location = new System.Drawing.Point(647, 400);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(150, 56);
            this.exitButton.TabIndex = 20;
            this.exitButton.TabStop = false;
            this.exitButton.Text = "Exit";
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click_1);
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.saveButton.Location = new System.Drawing.Point(647, 326);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(150, 56);
            this.saveButton.TabIndex = 20;
            this.saveButton.TabStop = false;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click_1);
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label1.ForeColor = System.Drawing.Color.White;
            this.Label1.Location = new System.Drawing.Point(16, 47);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(295, 25);
            this.Label1.Text = "MinParticleCheck_Mask Purge Time";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(485, 52);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 25);
            this.label9.Text = "sec";
            // 
            // Label2
            // 
            this.Label2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label2.ForeColor = System.Drawing.Color.White;
            this.Label2.Location = new System.Drawing.Point(16, 83);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(295, 25);
            this.Label2.Text = "MinParticleCheck_Mask Sample Time";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(485, 90);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(50, 25);
            this.label10.Text = "sec";
            // 
            // Label3
            // 
            this.Label3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label3.ForeColor = System.Drawing.Color.White;
            this.Label3.Location = new System.Drawing.Point(16, 123);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(295, 27);
            this.Label3.Text = "ZeroCheck_Mask Purge Time";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(485, 128);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(50, 25);
            this.label11.Text = "sec";
            // 
            // Label4
            // 
            this.Label4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label4.ForeColor = System.Drawing.Color.White;
            this.Label4.Location = new System.Drawing.Point(16, 158);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(295, 25);
            this.Label4.Text = "ZeroCheck_Mask Sample Time";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(485, 166);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(50, 25);
            this.label12.Text = "sec";
            // 
            // _Min_MaskPurgeUpDown
            // 
            this._Min_MaskPurgeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Min_MaskPurgeUpDown.Location = new System.Drawing.Point(350, 38);
            this._Min_MaskPurgeUpDown.Name = "_Min_MaskPurgeUpDown";
            this._Min_MaskPurgeUpDown.ReadOnly = true;
            this._Min_MaskPurgeUpDown.Size = new System.Drawing.Size(129, 36);
            this._Min_MaskPurgeUpDown.TabIndex = 0;
            this._Min_MaskPurgeUpDown.TabStop = false;
            // 
            // _Min_MaskSampleUpDown
            // 
            this._Min_MaskSampleUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Min_MaskSampleUpDown.Location = new System.Drawing.Point(350, 76);
            this._Min_MaskSampleUpDown.Name = "_Min_MaskSampleUpDown";
            this._Min_MaskSampleUpDown.ReadOnly = true;
            this._Min_MaskSampleUpDown.Size = new System.Drawing.Size(129, 36);
            this._Min_MaskSampleUpDown.TabIndex = 1;
            this._Min_MaskSampleUpDown.TabStop = false;
            // 
            // _Zero_MaskPurgeUpDown
            // 
            this._Zero_MaskPurgeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Zero_MaskPurgeUpDown.Location = new System.Drawing.Point(350, 114);
            this._Zero_MaskPurgeUpDown.Name = "_Zero_MaskPurgeUpDown";
            this._Zero_MaskPurgeUpDown.ReadOnly = true;
            this._Zero_MaskPurgeUpDown.Size = new System.Drawing.Size(129, 36);
            this._Zero_MaskPurgeUpDown.TabIndex = 2;
            this._Zero_MaskPurgeUpDown.TabStop = false;
            // 
            // _Zero_MaskSampleUpDown
            // 
            this._Zero_MaskSampleUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Zero_MaskSampleUpDown.Location = new System.Drawing.Point(350, 152);
            this._Zero_MaskSampleUpDown.Name = "_Zero_MaskSampleUpDown";
            this._Zero_MaskSampleUpDown.ReadOnly = true;
            this._Zero_MaskSampleUpDown.Size = new System.Drawing.Size(129, 36);
            this._Zero_MaskSampleUpDown.TabIndex = 3;
            this._Zero_MaskSampleUpDown.TabStop = false;
            // 
            // Label5
            // 
            this.Label5.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label5.ForeColor = System.Drawing.Color.White;
            this.Label5.Location = new System.Drawing.Point(16, 197);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(328, 25);
            this.Label5.Text = "MaxFitFactorCheck_Ambient Purge Time";
            // 
            // _Max_AmbientPurgeUpDown
            // 
            this._Max_AmbientPurgeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Max_AmbientPurgeUpDown.Location = new System.Drawing.Point(350, 190);
            this._Max_AmbientPurgeUpDown.Name = "_Max_AmbientPurgeUpDown";
            this._Max_AmbientPurgeUpDown.ReadOnly = true;
            this._Max_AmbientPurgeUpDown.Size = new System.Drawing.Size(129, 36);
            this._Max_AmbientPurgeUpDown.TabIndex = 4;
            this._Max_AmbientPurgeUpDown.TabStop = false;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(485, 204);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(50, 25);
            this.label13.Text = "sec";
            // 
            // Label6
            // 
            this.Label6.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label6.ForeColor = System.Drawing.Color.White;
            this.Label6.Location = new System.Drawing.Point(16, 235);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(328, 21);
            this.Label6.Text = "MaxFitFactorCheck_Ambient Sample Time";
            // 
            // _Max_AmbientSampleUpDown
            // 
            this._Max_AmbientSampleUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Max_AmbientSampleUpDown.Location = new System.Drawing.Point(350, 228);
            this._Max_AmbientSampleUpDown.Name = "_Max_AmbientSampleUpDown";
            this._Max_AmbientSampleUpDown.ReadOnly = true;
            this._Max_AmbientSampleUpDown.Size = new System.Drawing.Size(128, 36);
            this._Max_AmbientSampleUpDown.TabIndex = 5;
            this._Max_AmbientSampleUpDown.TabStop = false;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(485, 242);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(50, 25);
            this.label14.Text = "sec";
            // 
            // Label7
            // 
            this.Label7.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label7.ForeColor = System.Drawing.Color.White;
            this.Label7.Location = new System.Drawing.Point(16, 276);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(296, 21);
            this.Label7.Text = "MaxFitFactorCheck_Mask Purge Time";
            // 
            // _Max_MaskPurgeUpDown
            // 
            this._Max_MaskPurgeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Max_MaskPurgeUpDown.Location = new System.Drawing.Point(350, 266);
            this._Max_MaskPurgeUpDown.Name = "_Max_MaskPurgeUpDown";
            this._Max_MaskPurgeUpDown.ReadOnly = true;
            this._Max_MaskPurgeUpDown.Size = new System.Drawing.Size(129, 36);
            this._Max_MaskPurgeUpDown.TabIndex = 6;
            this._Max_MaskPurgeUpDown.TabStop = false;
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(485, 280);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(50, 25);
            this.label15.Text = "sec";
            // 
            // Label8
            // 
            this.Label8.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.Label8.ForeColor = System.Drawing.Color.White;
            this.Label8.Location = new System.Drawing.Point(16, 312);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(296, 21);
            this.Label8.Text = "MaxFitFactorCheck_Mask Sample Time";
            // 
            // _Max_MaskSampleUpDown
            // 
            this._Max_MaskSampleUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._Max_MaskSampleUpDown.Location = new System.Drawing.Point(350, 304);
            this._Max_MaskSampleUpDown.Name = "_Max_MaskSampleUpDown";
            this._Max_MaskSampleUpDown.ReadOnly = true;
            this._Max_MaskSampleUpDown.Size = new System.Drawing.Size(129, 36);
            this._Max_MaskSampleUpDown.TabIndex = 7;
            this._Max_MaskSampleUpDown.TabStop = false;
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(485, 318);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(50, 25);
            this.label16.Text = "sec";
            // 
            // _MODcheckBox
            // 
            this._MODcheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this._MODcheckBox.ForeColor = System.Drawing.Color.White;
            this._MODcheckBox.Location = new System.Drawing.Point(16, 408);
            this._MODcheckBox.Name = "_MODcheckBox";
            this._MODcheckBox.Size = new System.Drawing.Size(249, 25);
            this._MODcheckBox.TabIndex = 24;
            this._MODcheckBox.Text = "AccuFit9000 Pro Mode";
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(485, 372);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(50, 25);
            this.label17.Text = "sec";
            // 
            // _SeathPumpUpDown
            // 
            this._SeathPumpUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this._SeathPumpUpDown.Location = new System.Drawing.Point(350, 361);
            this._SeathPumpUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._SeathPumpUpDown.Name = "_SeathPumpUpDown";
            this._SeathPumpUpDown.ReadOnly = true;
            this._SeathPumpUpDown.Size = new System.Drawing.Size(129, 36);
            this._SeathPumpUpDown.TabIndex = 44;
            this._SeathPumpUpDown.TabStop = false;
            this._SeathPumpUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(16, 366);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(296, 21);
            this.label18.Text = "Sheath Pump Purge Time";
            // 
            // SheathSetbutton
            // 
            this.SheathSetbutton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.SheathSetbutton.Location = new System.Drawing.Point(541, 361);
            this.SheathSetbutton.Name = "SheathSetbutton";
            this.SheathSetbutton.Size = new System.Drawing.Size(75, 36);
            this.SheathSetbutton.TabIndex = 63;
            this.SheathSetbutton.Text = "Set";
            this.SheathSetbutton.Click += new System.EventHandler(this.SheathSetbutton_Click);
            // 
            // _Tapbutton
            // 
            this._Tapbutton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this._Tapbutton.Location = new System.Drawing.Point(768, 28);
            this._Tapbutton.Name = "_Tapbutton";
            this._Tapbutton.Size = new System.Drawing.Size(32, 32);
            this._Tapbutton.TabIndex = 83;
            this._Tapbutton.Text = "button1";
            // 
            // ValidationCheckTimeSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.ClientSize = new System.Drawing.Size(801, 480);
            this.ControlBox = false;
            this.Controls.Add(this._Tapbutton);
            this.Controls.Add(this.SheathSetbutton);
            this.Controls.Add(this.label17);
            this.Controls.Add(this._SeathPumpUpDown);
            this.Controls.Add(this.label18);
            this.Controls.Add(this._MODcheckBox);
            this.Controls.Add(this.label16);
            this.Controls.Add(this._Max_MaskSampleUpDown);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.label15);
            this.Controls.Add(this._Max_MaskPurgeUpDown);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.label14);
            this.Controls.Add(this._Max_AmbientSampleUpDown);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.label13);
            this.Controls.Add(this._Max_AmbientPurgeUpDown);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this._Zero_MaskSampleUpDown);
            this.Controls.Add(this._Zero_MaskPurgeUpDown);
            this.Controls.Add(this._Min_MaskSampleUpDown);
            this.Controls.Add(this._Min_MaskPurgeUpDown);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.titleBarLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidationCheckTimeSetting";
            this.Text = "ValidationCheckTimeSetting";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
        #endregion


    }
}
