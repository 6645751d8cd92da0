namespace MaskFit.Forms.Database
{
    partial class PeopleSelect
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this._newButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this._nextButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.peopleComboBox = new System.Windows.Forms.ComboBox();
            this.medicalClearanceCheckBox = new System.Windows.Forms.CheckBox();
            this.firstNameTextBox = new System.Windows.Forms.TextBox();
            this.firstNameLabel = new System.Windows.Forms.Label();
            this.dueDateTextBox = new System.Windows.Forms.TextBox();
            this.dueDateLabel = new System.Windows.Forms.Label();
            this.medicalClearanceLabel = new System.Windows.Forms.Label();
            this.companyTextBox = new System.Windows.Forms.TextBox();
            this.companyLabel = new System.Windows.Forms.Label();
            this.idNumberTextBox = new System.Windows.Forms.TextBox();
            this.idNumberLabel = new System.Windows.Forms.Label();
            this.middleNameTextBox = new System.Windows.Forms.TextBox();
            this.middleNameLabel = new System.Windows.Forms.Label();
            this.lastNameTextBox = new System.Windows.Forms.TextBox();
            this.lastNameLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.testDateTextBox = new System.Windows.Forms.TextBox();
            this.testDatelabel = new System.Windows.Forms.Label();
            this.selectListLabel = new System.Windows.Forms.Label();
            this.noteTextBox = new System.Windows.Forms.TextBox();
            this.noteLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _newButton
            // 
            this._newButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._newButton.ForeColor = System.Drawing.Color.Black;
            this._newButton.Location = new System.Drawing.Point(610, 100);
            this._newButton.Name = "_newButton";
            this._newButton.Size = new System.Drawing.Size(150, 56);
            this._newButton.TabIndex = 21;
            this._newButton.TabStop = false;
            this._newButton.Text = "new";
            this._newButton.Click += new System.EventHandler(this.New_button_Click);
            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(645, 28);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 44);
            this._exitButton.TabIndex = 22;
            this._exitButton.Text = "exit";
            this._exitButton.Click += new System.EventHandler(this.Exit_button_Click);
            // 
            // _nextButton
            // 
            this._nextButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._nextButton.Location = new System.Drawing.Point(645, 421);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(150, 56);
            this._nextButton.TabIndex = 40;
            this._nextButton.Text = "next";
            this._nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.SteelBlue;
            this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.infoLabel.ForeColor = System.Drawing.Color.White;
            this.infoLabel.Location = new System.Drawing.Point(200, 35);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(400, 25);
            this.infoLabel.Text = "infoLabel";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "peopleSelect";
            // 
            // peopleComboBox
            // 
            this.peopleComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.peopleComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.peopleComboBox.ForeColor = System.Drawing.Color.Black;
            this.peopleComboBox.Location = new System.Drawing.Point(64, 113);
            this.peopleComboBox.Name = "peopleComboBox";
            this.peopleComboBox.Size = new System.Drawing.Size(536, 28);
            this.peopleComboBox.TabIndex = 0;
            this.peopleComboBox.SelectedIndexChanged += new System.EventHandler(this.peopleComboBox_SelectedIndexChanged);
            // 
            // medicalClearanceCheckBox
            // 
            this.medicalClearanceCheckBox.BackColor = System.Drawing.Color.White;
            this.medicalClearanceCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.medicalClearanceCheckBox.ForeColor = System.Drawing.Color.Black;
            this.medicalClearanceCheckBox.Location = new System.Drawing.Point(41, 3);
            this.medicalClearanceCheckBox.Name = "medicalClearanceCheckBox";
            this.medicalClearanceCheckBox.Size = new System.Drawing.Size(100, 20);
            this.medicalClearanceCheckBox.TabIndex = 0;
            // 
            // firstNameTextBox
            // 
            this.firstNameTextBox.BackColor = System.Drawing.Color.White;
            this.firstNameTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.firstNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.firstNameTextBox.Location = new System.Drawing.Point(31, 218);
            this.firstNameTextBox.MaxLength = 32;
            this.firstNameTextBox.Name = "firstNameTextBox";
            this.firstNameTextBox.Size = new System.Drawing.Size(180, 28);
            this.firstNameTextBox.TabIndex = 1;
            // 
            // firstNameLabel
            // 
            this.firstNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.firstNameLabel.ForeColor = System.Drawing.Color.White;
            this.firstNameLabel.Location = new System.Drawing.Point(31, 190);
            this.firstNameLabel.Name = "firstNameLabel";
            this.firstNameLabel.Size = new System.Drawing.Size(180, 25);
            this.firstNameLabel.Text = "firstName";
            // 
            // dueDateTextBox
            // 
            this.dueDateTextBox.BackColor = System.Drawing.Color.White;
            this.dueDateTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.dueDateTextBox.ForeColor = System.Drawing.Color.Black;
            this.dueDateTextBox.Location = new System.Drawing.Point(217, 368);
            this.dueDateTextBox.MaxLength = 128;
            this.dueDateTextBox.Name = "dueDateTextBox";
            this.dueDateTextBox.Size = new System.Drawing.Size(180, 28);
            this.dueDateTextBox.TabIndex = 8;
            // 
            // dueDateLabel
            // 
            this.dueDateLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.dueDateLabel.ForeColor = System.Drawing.Color.White;
            this.dueDateLabel.Location = new System.Drawing.Point(217, 340);
            this.dueDateLabel.Name = "dueDateLabel";
            this.dueDateLabel.Size = new System.Drawing.Size(180, 25);
            this.dueDateLabel.Text = "duedate";
            // 
            // medicalClearanceLabel
            // 
            this.medicalClearanceLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.medicalClearanceLabel.ForeColor = System.Drawing.Color.White;
            this.medicalClearanceLabel.Location = new System.Drawing.Point(403, 260);
            this.medicalClearanceLabel.Name = "medicalClearanceLabel";
            this.medicalClearanceLabel.Size = new System.Drawing.Size(180, 25);
            this.medicalClearanceLabel.Text = "medicalClearance";
            // 
            // companyTextBox
            // 
            this.companyTextBox.BackColor = System.Drawing.Color.White;
            this.companyTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.companyTextBox.ForeColor = System.Drawing.Color.Black;
            this.companyTextBox.Location = new System.Drawing.Point(217, 288);
            this.companyTextBox.MaxLength = 32;
            this.companyTextBox.Name = "companyTextBox";
            this.companyTextBox.Size = new System.Drawing.Size(180, 28);
            this.companyTextBox.TabIndex = 5;
            // 
            // companyLabel
            // 
            this.companyLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.companyLabel.ForeColor = System.Drawing.Color.White;
            this.companyLabel.Location = new System.Drawing.Point(217, 260);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(180, 25);
            this.companyLabel.Text = "company";
            // 
            // idNumberTextBox
            // 
            this.idNumberTextBox.BackColor = System.Drawing.Color.White;
            this.idNumberTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.idNumberTextBox.ForeColor = System.Drawing.Color.Black;
            this.idNumberTextBox.Location = new System.Drawing.Point(31, 288);
            this.idNumberTextBox.MaxLength = 32;
            this.idNumberTextBox.Name = "idNumberTextBox";
            this.idNumberTextBox.Size = new System.Drawing.Size(180, 28);
            this.idNumberTextBox.TabIndex = 4;
            // 
            // idNumberLabel
            // 
            this.idNumberLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.idNumberLabel.ForeColor = System.Drawing.Color.White;
            this.idNumberLabel.Location = new System.Drawing.Point(31, 260);
            this.idNumberLabel.Name = "idNumberLabel";
            this.idNumberLabel.Size = new System.Drawing.Size(180, 25);
            this.idNumberLabel.Text = "idNumber";
            // 
            // middleNameTextBox
            // 
            this.middleNameTextBox.BackColor = System.Drawing.Color.White;
            this.middleNameTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.middleNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.middleNameTextBox.Location = new System.Drawing.Point(217, 218);
            this.middleNameTextBox.MaxLength = 32;
            this.middleNameTextBox.Name = "middleNameTextBox";
            this.middleNameTextBox.Size = new System.Drawing.Size(180, 28);
            this.middleNameTextBox.TabIndex = 2;
            // 
            // middleNameLabel
            // 
            this.middleNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.middleNameLabel.ForeColor = System.Drawing.Color.White;
            this.middleNameLabel.Location = new System.Drawing.Point(217, 190);
            this.middleNameLabel.Name = "middleNameLabel";
            this.middleNameLabel.Size = new System.Drawing.Size(180, 25);
            this.middleNameLabel.Text = "middleName";
            // 
            // lastNameTextBox
            // 
            this.lastNameTextBox.BackColor = System.Drawing.Color.White;
            this.lastNameTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.lastNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.lastNameTextBox.Location = new System.Drawing.Point(403, 218);
            this.lastNameTextBox.MaxLength = 32;
            this.lastNameTextBox.Name = "lastNameTextBox";
            this.lastNameTextBox.Size = new System.Drawing.Size(180, 28);
            this.lastNameTextBox.TabIndex = 3;
            // 
            // lastNameLabel
            // 
            this.lastNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.lastNameLabel.ForeColor = System.Drawing.Color.White;
            this.lastNameLabel.Location = new System.Drawing.Point(403, 190);
            this.lastNameLabel.Name = "lastNameLabel";
            this.lastNameLabel.Size = new System.Drawing.Size(180, 25);
            this.lastNameLabel.Text = "lastName";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.medicalClearanceCheckBox);
            this.panel1.Location = new System.Drawing.Point(403, 288);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(180, 28);
            // 
            // testDateTextBox
            // 
            this.testDateTextBox.BackColor = System.Drawing.Color.White;
            this.testDateTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.testDateTextBox.ForeColor = System.Drawing.Color.Black;
            this.testDateTextBox.Location = new System.Drawing.Point(31, 368);
            this.testDateTextBox.MaxLength = 128;
            this.testDateTextBox.Name = "testDateTextBox";
            this.testDateTextBox.Size = new System.Drawing.Size(180, 28);
            this.testDateTextBox.TabIndex = 7;
            // 
            // testDatelabel
            // 
            this.testDatelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.testDatelabel.ForeColor = System.Drawing.Color.White;
            this.testDatelabel.Location = new System.Drawing.Point(31, 340);
            this.testDatelabel.Name = "testDatelabel";
            this.testDatelabel.Size = new System.Drawing.Size(180, 25);
            this.testDatelabel.Text = "testdate";
            // 
            // selectListLabel
            // 
            this.selectListLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.selectListLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.selectListLabel.ForeColor = System.Drawing.Color.White;
            this.selectListLabel.Location = new System.Drawing.Point(64, 85);
            this.selectListLabel.Name = "selectListLabel";
            this.selectListLabel.Size = new System.Drawing.Size(180, 25);
            this.selectListLabel.Text = "People";
            // 
            // noteTextBox
            // 
            this.noteTextBox.BackColor = System.Drawing.Color.White;
            this.noteTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.noteTextBox.ForeColor = System.Drawing.Color.Black;
            this.noteTextBox.Location = new System.Drawing.Point(589, 288);
            this.noteTextBox.MaxLength = 32;
            this.noteTextBox.Name = "noteTextBox";
            this.noteTextBox.Size = new System.Drawing.Size(180, 28);
            this.noteTextBox.TabIndex = 6;
            // 
            // noteLabel
            // 
            this.noteLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.noteLabel.ForeColor = System.Drawing.Color.White;
            this.noteLabel.Location = new System.Drawing.Point(589, 260);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(180, 25);
            this.noteLabel.Text = "misc";
            // 
            // DateTimelabel
            // 
            this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.DateTimelabel.ForeColor = System.Drawing.Color.White;
            this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
            this.DateTimelabel.Name = "DateTimelabel";
            this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
            this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PeopleSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.noteTextBox);
            this.Controls.Add(this.selectListLabel);
            this.Controls.Add(this.testDateTextBox);
            this.Controls.Add(this.testDatelabel);
            this.Controls.Add(this.firstNameTextBox);
            this.Controls.Add(this.firstNameLabel);
            this.Controls.Add(this.dueDateTextBox);
            this.Controls.Add(this.dueDateLabel);
            this.Controls.Add(this.medicalClearanceLabel);
            this.Controls.Add(this.companyTextBox);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.idNumberTextBox);
            this.Controls.Add(this.idNumberLabel);
            this.Controls.Add(this.middleNameTextBox);
            this.Controls.Add(this.middleNameLabel);
            this.Controls.Add(this.lastNameTextBox);
            this.Controls.Add(this.lastNameLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.peopleComboBox);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this._newButton);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._exitButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PeopleSelect";
            this.Text = "peopleSelect";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.PeopleSelect_Activated);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _newButton;
        private System.Windows.Forms.Button _exitButton;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Button _nextButton;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.ComboBox peopleComboBox;
        private System.Windows.Forms.CheckBox medicalClearanceCheckBox;
        private System.Windows.Forms.TextBox firstNameTextBox;
        private System.Windows.Forms.Label firstNameLabel;
        private System.Windows.Forms.TextBox dueDateTextBox;
        private System.Windows.Forms.Label dueDateLabel;
        private System.Windows.Forms.Label medicalClearanceLabel;
        private System.Windows.Forms.TextBox companyTextBox;
        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.TextBox idNumberTextBox;
        private System.Windows.Forms.Label idNumberLabel;
        private System.Windows.Forms.TextBox middleNameTextBox;
        private System.Windows.Forms.Label middleNameLabel;
        private System.Windows.Forms.TextBox lastNameTextBox;
        private System.Windows.Forms.Label lastNameLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox testDateTextBox;
        private System.Windows.Forms.Label testDatelabel;
        private System.Windows.Forms.Label selectListLabel;
        private System.Windows.Forms.TextBox noteTextBox;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.Label DateTimelabel;
    }
}
