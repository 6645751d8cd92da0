namespace MaskFit.Forms.Database
{
	partial class PeopleEdit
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
			this.lastNameLabel = new System.Windows.Forms.Label();
			this.lastNameTextBox = new System.Windows.Forms.TextBox();
			this.middleNameLabel = new System.Windows.Forms.Label();
			this.middleNameTextBox = new System.Windows.Forms.TextBox();
			this.idNumberTextBox = new System.Windows.Forms.TextBox();
			this.idNumberLabel = new System.Windows.Forms.Label();
			this.companyTextBox = new System.Windows.Forms.TextBox();
			this.companyLabel = new System.Windows.Forms.Label();
			this.medicalClearanceLabel = new System.Windows.Forms.Label();
			this.noteLabel = new System.Windows.Forms.Label();
			this.noteTextBox = new System.Windows.Forms.TextBox();
			this._exitButton = new System.Windows.Forms.Button();
			this._saveButton = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.titleBarLabel = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.firstNameLabel = new System.Windows.Forms.Label();
			this.firstNameTextBox = new System.Windows.Forms.TextBox();
			this.medicalClearanceCheckBox = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.DateTimelabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lastNameLabel
			// 
			this.lastNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.lastNameLabel.ForeColor = System.Drawing.Color.MediumPurple;
			this.lastNameLabel.Location = new System.Drawing.Point(492, 70);
			this.lastNameLabel.Name = "lastNameLabel";
			this.lastNameLabel.Size = new System.Drawing.Size(180, 25);
			this.lastNameLabel.Text = "lastName *";
			// 
			// lastNameTextBox
			// 
			this.lastNameTextBox.BackColor = System.Drawing.Color.White;
			this.lastNameTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.lastNameTextBox.Location = new System.Drawing.Point(493, 98);
			this.lastNameTextBox.MaxLength = 32;
			this.lastNameTextBox.Name = "lastNameTextBox";
			this.lastNameTextBox.Size = new System.Drawing.Size(180, 28);
			this.lastNameTextBox.TabIndex = 2;
			this.lastNameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// middleNameLabel
			// 
			this.middleNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.middleNameLabel.ForeColor = System.Drawing.Color.White;
			this.middleNameLabel.Location = new System.Drawing.Point(306, 70);
			this.middleNameLabel.Name = "middleNameLabel";
			this.middleNameLabel.Size = new System.Drawing.Size(180, 25);
			this.middleNameLabel.Text = "middleName";
			// 
			// middleNameTextBox
			// 
			this.middleNameTextBox.BackColor = System.Drawing.Color.White;
			this.middleNameTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.middleNameTextBox.Location = new System.Drawing.Point(306, 98);
			this.middleNameTextBox.MaxLength = 32;
			this.middleNameTextBox.Name = "middleNameTextBox";
			this.middleNameTextBox.Size = new System.Drawing.Size(180, 28);
			this.middleNameTextBox.TabIndex = 1;
			this.middleNameTextBox.WordWrap = false;
			this.middleNameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// idNumberTextBox
			// 
			this.idNumberTextBox.BackColor = System.Drawing.Color.White;
			this.idNumberTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.idNumberTextBox.Location = new System.Drawing.Point(120, 168);
			this.idNumberTextBox.MaxLength = 32;
			this.idNumberTextBox.Name = "idNumberTextBox";
			this.idNumberTextBox.Size = new System.Drawing.Size(180, 28);
			this.idNumberTextBox.TabIndex = 3;
			this.idNumberTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// idNumberLabel
			// 
			this.idNumberLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.idNumberLabel.ForeColor = System.Drawing.Color.MediumPurple;
			this.idNumberLabel.Location = new System.Drawing.Point(120, 140);
			this.idNumberLabel.Name = "idNumberLabel";
			this.idNumberLabel.Size = new System.Drawing.Size(180, 25);
			this.idNumberLabel.Text = "idNumber *";
			// 
			// companyTextBox
			// 
			this.companyTextBox.BackColor = System.Drawing.Color.White;
			this.companyTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.companyTextBox.Location = new System.Drawing.Point(306, 168);
			this.companyTextBox.MaxLength = 32;
			this.companyTextBox.Name = "companyTextBox";
			this.companyTextBox.Size = new System.Drawing.Size(180, 28);
			this.companyTextBox.TabIndex = 4;
			this.companyTextBox.WordWrap = false;
			this.companyTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// companyLabel
			// 
			this.companyLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.companyLabel.ForeColor = System.Drawing.Color.White;
			this.companyLabel.Location = new System.Drawing.Point(306, 140);
			this.companyLabel.Name = "companyLabel";
			this.companyLabel.Size = new System.Drawing.Size(180, 25);
			this.companyLabel.Text = "company";
			// 
			// medicalClearanceLabel
			// 
			this.medicalClearanceLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.medicalClearanceLabel.ForeColor = System.Drawing.Color.White;
			this.medicalClearanceLabel.Location = new System.Drawing.Point(120, 210);
			this.medicalClearanceLabel.Name = "medicalClearanceLabel";
			this.medicalClearanceLabel.Size = new System.Drawing.Size(180, 25);
			this.medicalClearanceLabel.Text = "medicalClearance";
			// 
			// noteLabel
			// 
			this.noteLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.noteLabel.ForeColor = System.Drawing.Color.White;
			this.noteLabel.Location = new System.Drawing.Point(306, 210);
			this.noteLabel.Name = "noteLabel";
			this.noteLabel.Size = new System.Drawing.Size(180, 25);
			this.noteLabel.Text = "misc";
			// 
			// noteTextBox
			// 
			this.noteTextBox.BackColor = System.Drawing.Color.White;
			this.noteTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.noteTextBox.Location = new System.Drawing.Point(306, 238);
			this.noteTextBox.MaxLength = 128;
			this.noteTextBox.Name = "noteTextBox";
			this.noteTextBox.Size = new System.Drawing.Size(180, 28);
			this.noteTextBox.TabIndex = 6;
			this.noteTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// _exitButton
			// 
			this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._exitButton.Location = new System.Drawing.Point(647, 421);
			this._exitButton.Name = "_exitButton";
			this._exitButton.Size = new System.Drawing.Size(150, 56);
			this._exitButton.TabIndex = 20;
			this._exitButton.TabStop = false;
			this._exitButton.Text = "exit";
			this._exitButton.Click += new System.EventHandler(this.Exit_button_Click);
			// 
			// _saveButton
			// 
			this._saveButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._saveButton.Location = new System.Drawing.Point(3, 421);
			this._saveButton.Name = "_saveButton";
			this._saveButton.Size = new System.Drawing.Size(150, 56);
			this._saveButton.TabIndex = 20;
			this._saveButton.TabStop = false;
			this._saveButton.Text = "save";
			this._saveButton.Click += new System.EventHandler(this.Save_button_Click);
			// 
			// titleBarLabel
			// 
			this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.titleBarLabel.ForeColor = System.Drawing.Color.White;
			this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
			this.titleBarLabel.Name = "titleBarLabel";
			this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
			this.titleBarLabel.Text = "peopleEdit";
			// 
			// infoLabel
			// 
			this.infoLabel.BackColor = System.Drawing.Color.SteelBlue;
			this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.infoLabel.ForeColor = System.Drawing.Color.White;
			this.infoLabel.Location = new System.Drawing.Point(120, 34);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(552, 25);
			this.infoLabel.Text = "infoLabel";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// firstNameLabel
			// 
			this.firstNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.firstNameLabel.ForeColor = System.Drawing.Color.MediumPurple;
			this.firstNameLabel.Location = new System.Drawing.Point(120, 70);
			this.firstNameLabel.Name = "firstNameLabel";
			this.firstNameLabel.Size = new System.Drawing.Size(180, 25);
			this.firstNameLabel.Text = "firstName *";
			// 
			// firstNameTextBox
			// 
			this.firstNameTextBox.BackColor = System.Drawing.Color.White;
			this.firstNameTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.firstNameTextBox.Location = new System.Drawing.Point(120, 98);
			this.firstNameTextBox.MaxLength = 32;
			this.firstNameTextBox.Name = "firstNameTextBox";
			this.firstNameTextBox.Size = new System.Drawing.Size(180, 28);
			this.firstNameTextBox.TabIndex = 0;
			this.firstNameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// medicalClearanceCheckBox
			// 
			this.medicalClearanceCheckBox.BackColor = System.Drawing.Color.White;
			this.medicalClearanceCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.medicalClearanceCheckBox.Location = new System.Drawing.Point(175, 243);
			this.medicalClearanceCheckBox.Name = "medicalClearanceCheckBox";
			this.medicalClearanceCheckBox.Size = new System.Drawing.Size(100, 20);
			this.medicalClearanceCheckBox.TabIndex = 5;
			this.medicalClearanceCheckBox.CheckStateChanged += new System.EventHandler(this.medicalClearanceCheckBox_CheckStateChanged);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Location = new System.Drawing.Point(120, 240);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(180, 25);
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
			// PeopleEdit
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.DateTimelabel);
			this.Controls.Add(this.medicalClearanceCheckBox);
			this.Controls.Add(this.firstNameTextBox);
			this.Controls.Add(this.firstNameLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.titleBarLabel);
			this.Controls.Add(this.noteTextBox);
			this.Controls.Add(this.noteLabel);
			this.Controls.Add(this.medicalClearanceLabel);
			this.Controls.Add(this.companyTextBox);
			this.Controls.Add(this.companyLabel);
			this.Controls.Add(this.idNumberTextBox);
			this.Controls.Add(this.idNumberLabel);
			this.Controls.Add(this.middleNameTextBox);
			this.Controls.Add(this.middleNameLabel);
			this.Controls.Add(this.lastNameTextBox);
			this.Controls.Add(this.lastNameLabel);
			this.Controls.Add(this._saveButton);
			this.Controls.Add(this._exitButton);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PeopleEdit";
			this.Text = "peopleEdit";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lastNameLabel;
		private System.Windows.Forms.TextBox lastNameTextBox;
		private System.Windows.Forms.Label middleNameLabel;
		private System.Windows.Forms.TextBox middleNameTextBox;
		private System.Windows.Forms.TextBox idNumberTextBox;
		private System.Windows.Forms.Label idNumberLabel;
		private System.Windows.Forms.TextBox companyTextBox;
		private System.Windows.Forms.Label companyLabel;
		private System.Windows.Forms.Label medicalClearanceLabel;
		private System.Windows.Forms.Label noteLabel;
		private System.Windows.Forms.TextBox noteTextBox;
		private System.Windows.Forms.Button _exitButton;
		private System.Windows.Forms.Button _saveButton;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Label titleBarLabel;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.Label firstNameLabel;
		private System.Windows.Forms.TextBox firstNameTextBox;
		private System.Windows.Forms.CheckBox medicalClearanceCheckBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label DateTimelabel;
	}
}
