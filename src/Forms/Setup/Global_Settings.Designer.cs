namespace MaskFit.Forms.Setup
{
	partial class Global_Settings
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.highConcWarningLevelLabel = new System.Windows.Forms.Label();
			this.__highConcWarningLevelUpDown = new System.Windows.Forms.NumericUpDown();
			this.saveFitTestsToDatabaseLabel = new System.Windows.Forms.Label();
			this.saveFitTestsToDatabaseComboBox = new System.Windows.Forms.ComboBox();
			this.automaticallyPrintCheckBox = new System.Windows.Forms.CheckBox();
			this.__terminateEarlyCheckBox = new System.Windows.Forms.CheckBox();
			this._saveButton = new System.Windows.Forms.Button();
			this._exitButton = new System.Windows.Forms.Button();
			this.titleBarLabel = new System.Windows.Forms.Label();
			this.languageLabel = new System.Windows.Forms.Label();
			this.languageComboBox = new System.Windows.Forms.ComboBox();
			this.DateTimelabel = new System.Windows.Forms.Label();
			this.soundONCheckBox = new System.Windows.Forms.CheckBox();
			this.GeneratorcheckBox = new System.Windows.Forms.CheckBox();
			this.GeneratorONtextBox = new System.Windows.Forms.TextBox();
			this.GeneratorOFFtextBox = new System.Windows.Forms.TextBox();
			this.GeneratorONLabel = new System.Windows.Forms.Label();
			this.GeneratorOFFLabel = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.GeneratorONN95Label = new System.Windows.Forms.Label();
			this.GeneratorOFFN95Label = new System.Windows.Forms.Label();
			this.GeneratorONN95textBox = new System.Windows.Forms.TextBox();
			this.GeneratorOFFN95textBox = new System.Windows.Forms.TextBox();
			this.N95label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// highConcWarningLevelLabel
			// 
			this.highConcWarningLevelLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.highConcWarningLevelLabel.ForeColor = System.Drawing.Color.White;
			this.highConcWarningLevelLabel.Location = new System.Drawing.Point(27, 57);
			this.highConcWarningLevelLabel.Name = "highConcWarningLevelLabel";
			this.highConcWarningLevelLabel.Size = new System.Drawing.Size(460, 21);
			this.highConcWarningLevelLabel.Text = "highConcWarningLevelLabel";
			// 
			// __highConcWarningLevelUpDown
			// 
			this.__highConcWarningLevelUpDown.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
			this.__highConcWarningLevelUpDown.Increment = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.__highConcWarningLevelUpDown.Location = new System.Drawing.Point(27, 81);
			this.__highConcWarningLevelUpDown.Maximum = new decimal(new int[] {
			200000,
			0,
			0,
			0});
			this.__highConcWarningLevelUpDown.Minimum = new decimal(new int[] {
			8000,
			0,
			0,
			0});
			this.__highConcWarningLevelUpDown.Name = "__highConcWarningLevelUpDown";
			this.__highConcWarningLevelUpDown.Size = new System.Drawing.Size(237, 25);
			this.__highConcWarningLevelUpDown.TabIndex = 0;
			this.__highConcWarningLevelUpDown.Value = new decimal(new int[] {
			8000,
			0,
			0,
			0});
			// 
			// saveFitTestsToDatabaseLabel
			// 
			this.saveFitTestsToDatabaseLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.saveFitTestsToDatabaseLabel.ForeColor = System.Drawing.Color.White;
			this.saveFitTestsToDatabaseLabel.Location = new System.Drawing.Point(27, 127);
			this.saveFitTestsToDatabaseLabel.Name = "saveFitTestsToDatabaseLabel";
			this.saveFitTestsToDatabaseLabel.Size = new System.Drawing.Size(460, 21);
			this.saveFitTestsToDatabaseLabel.Text = "saveFitTestsToDatabaseLabel";
			// 
			// saveFitTestsToDatabaseComboBox
			// 
			this.saveFitTestsToDatabaseComboBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.saveFitTestsToDatabaseComboBox.Location = new System.Drawing.Point(27, 151);
			this.saveFitTestsToDatabaseComboBox.Name = "saveFitTestsToDatabaseComboBox";
			this.saveFitTestsToDatabaseComboBox.Size = new System.Drawing.Size(460, 31);
			this.saveFitTestsToDatabaseComboBox.TabIndex = 1;
			this.saveFitTestsToDatabaseComboBox.SelectedIndexChanged += new System.EventHandler(this.saveFitTestsToDatabaseComboBox_SelectedIndexChanged);
			// 
			// automaticallyPrintCheckBox
			// 
			this.automaticallyPrintCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.automaticallyPrintCheckBox.ForeColor = System.Drawing.Color.White;
			this.automaticallyPrintCheckBox.Location = new System.Drawing.Point(27, 205);
			this.automaticallyPrintCheckBox.Name = "automaticallyPrintCheckBox";
			this.automaticallyPrintCheckBox.Size = new System.Drawing.Size(612, 52);
			this.automaticallyPrintCheckBox.TabIndex = 3;
			this.automaticallyPrintCheckBox.Text = "AutomaticallyPrint";
			this.automaticallyPrintCheckBox.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// __terminateEarlyCheckBox
			// 
			this.__terminateEarlyCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.__terminateEarlyCheckBox.ForeColor = System.Drawing.Color.White;
			this.__terminateEarlyCheckBox.Location = new System.Drawing.Point(27, 256);
			this.__terminateEarlyCheckBox.Name = "__terminateEarlyCheckBox";
			this.__terminateEarlyCheckBox.Size = new System.Drawing.Size(594, 62);
			this.__terminateEarlyCheckBox.TabIndex = 4;
			this.__terminateEarlyCheckBox.Text = "TerminateEarly";
			this.__terminateEarlyCheckBox.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// _saveButton
			// 
			this._saveButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._saveButton.Location = new System.Drawing.Point(647, 336);
			this._saveButton.Name = "_saveButton";
			this._saveButton.Size = new System.Drawing.Size(150, 56);
			this._saveButton.TabIndex = 20;
			this._saveButton.TabStop = false;
			this._saveButton.Text = "save";
			this._saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// _exitButton
			// 
			this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._exitButton.Location = new System.Drawing.Point(647, 420);
			this._exitButton.Name = "_exitButton";
			this._exitButton.Size = new System.Drawing.Size(150, 56);
			this._exitButton.TabIndex = 20;
			this._exitButton.TabStop = false;
			this._exitButton.Text = "exit";
			this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// titleBarLabel
			// 
			this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.titleBarLabel.ForeColor = System.Drawing.Color.White;
			this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
			this.titleBarLabel.Name = "titleBarLabel";
			this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
			this.titleBarLabel.Text = "label1";
			// 
			// languageLabel
			// 
			this.languageLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.languageLabel.ForeColor = System.Drawing.Color.White;
			this.languageLabel.Location = new System.Drawing.Point(505, 57);
			this.languageLabel.Name = "languageLabel";
			this.languageLabel.Size = new System.Drawing.Size(203, 21);
			this.languageLabel.Text = "language";
			// 
			// languageComboBox
			// 
			this.languageComboBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.languageComboBox.Location = new System.Drawing.Point(505, 82);
			this.languageComboBox.Name = "languageComboBox";
			this.languageComboBox.Size = new System.Drawing.Size(203, 31);
			this.languageComboBox.TabIndex = 2;
			this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
			// 
			// DateTimelabel
			// 
			this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.DateTimelabel.ForeColor = System.Drawing.Color.White;
			this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
			this.DateTimelabel.Name = "DateTimelabel";
			this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
			this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// soundONCheckBox
			// 
			this.soundONCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.soundONCheckBox.ForeColor = System.Drawing.Color.White;
			this.soundONCheckBox.Location = new System.Drawing.Point(27, 331);
			this.soundONCheckBox.Name = "soundONCheckBox";
			this.soundONCheckBox.Size = new System.Drawing.Size(170, 12);
			this.soundONCheckBox.TabIndex = 5;
			this.soundONCheckBox.Text = "Sound ON";
			this.soundONCheckBox.CheckStateChanged += new System.EventHandler(this.soundONCheckBox_CheckStateChanged);
			// 
			// GeneratorcheckBox
			// 
			this.GeneratorcheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorcheckBox.ForeColor = System.Drawing.Color.White;
			this.GeneratorcheckBox.Location = new System.Drawing.Point(27, 368);
			this.GeneratorcheckBox.Name = "GeneratorcheckBox";
			this.GeneratorcheckBox.Size = new System.Drawing.Size(170, 18);
			this.GeneratorcheckBox.TabIndex = 21;
			this.GeneratorcheckBox.Text = "Use Generator";
			this.GeneratorcheckBox.Visible = false;
			this.GeneratorcheckBox.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// GeneratorONtextBox
			// 
			this.GeneratorONtextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorONtextBox.Location = new System.Drawing.Point(255, 362);
			this.GeneratorONtextBox.MaxLength = 5;
			this.GeneratorONtextBox.Name = "GeneratorONtextBox";
			this.GeneratorONtextBox.Size = new System.Drawing.Size(73, 28);
			this.GeneratorONtextBox.TabIndex = 22;
			this.GeneratorONtextBox.Text = "3000";
			this.GeneratorONtextBox.Visible = false;
			this.GeneratorONtextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.GeneratorONtextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GeneratorONtextBox_KeyPress);
			this.GeneratorONtextBox.Validating += new System.ComponentModel.CancelEventHandler(this.GeneratorONtextBox_Validating);
			// 
			// GeneratorOFFtextBox
			// 
			this.GeneratorOFFtextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorOFFtextBox.Location = new System.Drawing.Point(414, 362);
			this.GeneratorOFFtextBox.MaxLength = 5;
			this.GeneratorOFFtextBox.Name = "GeneratorOFFtextBox";
			this.GeneratorOFFtextBox.Size = new System.Drawing.Size(73, 28);
			this.GeneratorOFFtextBox.TabIndex = 23;
			this.GeneratorOFFtextBox.Text = "3000";
			this.GeneratorOFFtextBox.Visible = false;
			this.GeneratorOFFtextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.GeneratorOFFtextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GeneratorOFFtextBox_KeyPress);
			this.GeneratorOFFtextBox.Validating += new System.ComponentModel.CancelEventHandler(this.GeneratorOFFtextBox_Validating);
			// 
			// GeneratorONLabel
			// 
			this.GeneratorONLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorONLabel.ForeColor = System.Drawing.Color.White;
			this.GeneratorONLabel.Location = new System.Drawing.Point(217, 365);
			this.GeneratorONLabel.Name = "GeneratorONLabel";
			this.GeneratorONLabel.Size = new System.Drawing.Size(32, 21);
			this.GeneratorONLabel.Text = "ON";
			this.GeneratorONLabel.Visible = false;
			// 
			// GeneratorOFFLabel
			// 
			this.GeneratorOFFLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorOFFLabel.ForeColor = System.Drawing.Color.White;
			this.GeneratorOFFLabel.Location = new System.Drawing.Point(370, 365);
			this.GeneratorOFFLabel.Name = "GeneratorOFFLabel";
			this.GeneratorOFFLabel.Size = new System.Drawing.Size(38, 24);
			this.GeneratorOFFLabel.Text = "OFF";
			this.GeneratorOFFLabel.Visible = false;
			// 
			// GeneratorONN95Label
			// 
			this.GeneratorONN95Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorONN95Label.ForeColor = System.Drawing.Color.White;
			this.GeneratorONN95Label.Location = new System.Drawing.Point(217, 407);
			this.GeneratorONN95Label.Name = "GeneratorONN95Label";
			this.GeneratorONN95Label.Size = new System.Drawing.Size(32, 21);
			this.GeneratorONN95Label.Text = "ON";
			this.GeneratorONN95Label.Visible = false;
			// 
			// GeneratorOFFN95Label
			// 
			this.GeneratorOFFN95Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorOFFN95Label.ForeColor = System.Drawing.Color.White;
			this.GeneratorOFFN95Label.Location = new System.Drawing.Point(370, 407);
			this.GeneratorOFFN95Label.Name = "GeneratorOFFN95Label";
			this.GeneratorOFFN95Label.Size = new System.Drawing.Size(38, 24);
			this.GeneratorOFFN95Label.Text = "OFF";
			this.GeneratorOFFN95Label.Visible = false;
			// 
			// GeneratorONN95textBox
			// 
			this.GeneratorONN95textBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorONN95textBox.Location = new System.Drawing.Point(255, 403);
			this.GeneratorONN95textBox.MaxLength = 5;
			this.GeneratorONN95textBox.Name = "GeneratorONN95textBox";
			this.GeneratorONN95textBox.Size = new System.Drawing.Size(73, 28);
			this.GeneratorONN95textBox.TabIndex = 33;
			this.GeneratorONN95textBox.Text = "3000";
			this.GeneratorONN95textBox.Visible = false;
			this.GeneratorONN95textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.GeneratorONN95textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GeneratorONtextBox_KeyPress);
			this.GeneratorONN95textBox.Validating += new System.ComponentModel.CancelEventHandler(this.GeneratorONtextBox_Validating);
			// 
			// GeneratorOFFN95textBox
			// 
			this.GeneratorOFFN95textBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.GeneratorOFFN95textBox.Location = new System.Drawing.Point(414, 403);
			this.GeneratorOFFN95textBox.MaxLength = 5;
			this.GeneratorOFFN95textBox.Name = "GeneratorOFFN95textBox";
			this.GeneratorOFFN95textBox.Size = new System.Drawing.Size(73, 28);
			this.GeneratorOFFN95textBox.TabIndex = 34;
			this.GeneratorOFFN95textBox.Text = "3000";
			this.GeneratorOFFN95textBox.Visible = false;
			this.GeneratorOFFN95textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.GeneratorOFFN95textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GeneratorOFFtextBox_KeyPress);
			this.GeneratorOFFN95textBox.Validating += new System.ComponentModel.CancelEventHandler(this.GeneratorOFFtextBox_Validating);
			// 
			// N95label
			// 
			this.N95label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.N95label.ForeColor = System.Drawing.Color.White;
			this.N95label.Location = new System.Drawing.Point(169, 407);
			this.N95label.Name = "N95label";
			this.N95label.Size = new System.Drawing.Size(42, 26);
			this.N95label.Text = "N95";
			this.N95label.Visible = false;
			// 
			// Global_Settings
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.N95label);
			this.Controls.Add(this.GeneratorOFFN95textBox);
			this.Controls.Add(this.GeneratorONN95textBox);
			this.Controls.Add(this.GeneratorOFFN95Label);
			this.Controls.Add(this.GeneratorONN95Label);
			this.Controls.Add(this.GeneratorOFFLabel);
			this.Controls.Add(this.GeneratorONLabel);
			this.Controls.Add(this.GeneratorOFFtextBox);
			this.Controls.Add(this.GeneratorONtextBox);
			this.Controls.Add(this.GeneratorcheckBox);
			this.Controls.Add(this.soundONCheckBox);
			this.Controls.Add(this.DateTimelabel);
			this.Controls.Add(this.languageComboBox);
			this.Controls.Add(this.languageLabel);
			this.Controls.Add(this.titleBarLabel);
			this.Controls.Add(this.__terminateEarlyCheckBox);
			this.Controls.Add(this.automaticallyPrintCheckBox);
			this.Controls.Add(this.saveFitTestsToDatabaseComboBox);
			this.Controls.Add(this.saveFitTestsToDatabaseLabel);
			this.Controls.Add(this.__highConcWarningLevelUpDown);
			this.Controls.Add(this.highConcWarningLevelLabel);
			this.Controls.Add(this._saveButton);
			this.Controls.Add(this._exitButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Global_Settings";
			this.Text = "settings";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label highConcWarningLevelLabel;
		private System.Windows.Forms.NumericUpDown __highConcWarningLevelUpDown;
		private System.Windows.Forms.Label saveFitTestsToDatabaseLabel;
		private System.Windows.Forms.ComboBox saveFitTestsToDatabaseComboBox;
		private System.Windows.Forms.CheckBox automaticallyPrintCheckBox;
		private System.Windows.Forms.CheckBox __terminateEarlyCheckBox;
		private System.Windows.Forms.Button _saveButton;
		private System.Windows.Forms.Button _exitButton;
		private System.Windows.Forms.Label titleBarLabel;
		private System.Windows.Forms.Label languageLabel;
		private System.Windows.Forms.ComboBox languageComboBox;
		private System.Windows.Forms.Label DateTimelabel;
		private System.Windows.Forms.CheckBox soundONCheckBox;
		private System.Windows.Forms.CheckBox GeneratorcheckBox;
		private System.Windows.Forms.TextBox GeneratorONtextBox;
		private System.Windows.Forms.TextBox GeneratorOFFtextBox;
		private System.Windows.Forms.Label GeneratorONLabel;
		private System.Windows.Forms.Label GeneratorOFFLabel;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Label GeneratorONN95Label;
		private System.Windows.Forms.Label GeneratorOFFN95Label;
		private System.Windows.Forms.TextBox GeneratorONN95textBox;
		private System.Windows.Forms.TextBox GeneratorOFFN95textBox;
		private System.Windows.Forms.Label N95label;
	}
}
