namespace MaskFit.Forms.Database
{
    partial class ProtocolsSelect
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
            this._backButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this._displayButton = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this._exitButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.protocolListComboBox = new System.Windows.Forms.ComboBox();
            this.operatorLabel = new System.Windows.Forms.Label();
            this.operatorTextBox = new System.Windows.Forms.TextBox();
            this.testDateLabel = new System.Windows.Forms.Label();
            this.testDateValue = new System.Windows.Forms.Label();
            this.dueDateLabel = new System.Windows.Forms.Label();
            this.protocolTextBox = new System.Windows.Forms.TextBox();
            this.protocolsLabel = new System.Windows.Forms.Label();
            this.selectListLabel = new System.Windows.Forms.Label();
            this._newButton = new System.Windows.Forms.Button();
            this.dueDateTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _backButton
            // 
            this._backButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._backButton.Location = new System.Drawing.Point(1, 400);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(80, 80);
            this._backButton.TabIndex = 103;
            this._backButton.TabStop = false;
            this._backButton.Text = "back";
            this._backButton.Click += new System.EventHandler(this.backButton_Click);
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
            // _displayButton
            // 
            this._displayButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._displayButton.Location = new System.Drawing.Point(610, 214);
            this._displayButton.Name = "_displayButton";
            this._displayButton.Size = new System.Drawing.Size(150, 56);
            this._displayButton.TabIndex = 96;
            this._displayButton.TabStop = false;
            this._displayButton.Text = "display";
            this._displayButton.Click += new System.EventHandler(this.displayButton_Click);
            // 
            // _nextButton
            // 
            this._nextButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._nextButton.Location = new System.Drawing.Point(645, 421);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(150, 56);
            this._nextButton.TabIndex = 98;
            this._nextButton.Text = "next";
            this._nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(645, 28);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 44);
            this._exitButton.TabIndex = 97;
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
            this.titleBarLabel.Text = "protocolsSelect";
            // 
            // protocolListComboBox
            // 
            this.protocolListComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.protocolListComboBox.Location = new System.Drawing.Point(76, 119);
            this.protocolListComboBox.Name = "protocolListComboBox";
            this.protocolListComboBox.Size = new System.Drawing.Size(491, 28);
            this.protocolListComboBox.TabIndex = 0;
            this.protocolListComboBox.SelectedIndexChanged += new System.EventHandler(this.currentProtocolComboBox_SelectedIndexChanged);
            // 
            // operatorLabel
            // 
            this.operatorLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.operatorLabel.ForeColor = System.Drawing.Color.White;
            this.operatorLabel.Location = new System.Drawing.Point(126, 290);
            this.operatorLabel.Name = "operatorLabel";
            this.operatorLabel.Size = new System.Drawing.Size(176, 32);
            this.operatorLabel.Text = "operator";
            this.operatorLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // operatorTextBox
            // 
            this.operatorTextBox.BackColor = System.Drawing.Color.White;
            this.operatorTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.operatorTextBox.Location = new System.Drawing.Point(126, 325);
            this.operatorTextBox.MaxLength = 32;
            this.operatorTextBox.Name = "operatorTextBox";
            this.operatorTextBox.Size = new System.Drawing.Size(176, 28);
            this.operatorTextBox.TabIndex = 2;
            this.operatorTextBox.TextChanged += new System.EventHandler(this.operatorTextBox_TextChanged);
            this.operatorTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.operatorTextBox_KeyPress);
            // 
            // testDateLabel
            // 
            this.testDateLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.testDateLabel.ForeColor = System.Drawing.Color.White;
            this.testDateLabel.Location = new System.Drawing.Point(322, 290);
            this.testDateLabel.Name = "testDateLabel";
            this.testDateLabel.Size = new System.Drawing.Size(176, 32);
            this.testDateLabel.Text = "testDate";
            this.testDateLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // testDateValue
            // 
            this.testDateValue.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.testDateValue.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.testDateValue.ForeColor = System.Drawing.Color.White;
            this.testDateValue.Location = new System.Drawing.Point(322, 325);
            this.testDateValue.Name = "testDateValue";
            this.testDateValue.Size = new System.Drawing.Size(176, 29);
            this.testDateValue.Text = "yyyy/MM/dd";
            this.testDateValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dueDateLabel
            // 
            this.dueDateLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.dueDateLabel.ForeColor = System.Drawing.Color.White;
            this.dueDateLabel.Location = new System.Drawing.Point(508, 290);
            this.dueDateLabel.Name = "dueDateLabel";
            this.dueDateLabel.Size = new System.Drawing.Size(176, 32);
            this.dueDateLabel.Text = "dueDate";
            this.dueDateLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // protocolTextBox
            // 
            this.protocolTextBox.BackColor = System.Drawing.Color.White;
            this.protocolTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.protocolTextBox.Location = new System.Drawing.Point(76, 229);
            this.protocolTextBox.MaxLength = 32;
            this.protocolTextBox.Name = "protocolTextBox";
            this.protocolTextBox.Size = new System.Drawing.Size(491, 28);
            this.protocolTextBox.TabIndex = 1;
            // 
            // protocolsLabel
            // 
            this.protocolsLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.protocolsLabel.ForeColor = System.Drawing.Color.White;
            this.protocolsLabel.Location = new System.Drawing.Point(76, 194);
            this.protocolsLabel.Name = "protocolsLabel";
            this.protocolsLabel.Size = new System.Drawing.Size(237, 32);
            this.protocolsLabel.Text = "protocol";
            // 
            // selectListLabel
            // 
            this.selectListLabel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.selectListLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.selectListLabel.ForeColor = System.Drawing.Color.White;
            this.selectListLabel.Location = new System.Drawing.Point(76, 91);
            this.selectListLabel.Name = "selectListLabel";
            this.selectListLabel.Size = new System.Drawing.Size(180, 25);
            this.selectListLabel.Text = "Protocol";
            // 
            // _newButton
            // 
            this._newButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._newButton.ForeColor = System.Drawing.Color.Black;
            this._newButton.Location = new System.Drawing.Point(610, 100);
            this._newButton.Name = "_newButton";
            this._newButton.Size = new System.Drawing.Size(150, 56);
            this._newButton.TabIndex = 129;
            this._newButton.TabStop = false;
            this._newButton.Text = "new";
            this._newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // dueDateTextBox
            // 
            this.dueDateTextBox.BackColor = System.Drawing.Color.White;
            this.dueDateTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.dueDateTextBox.ForeColor = System.Drawing.Color.Black;
            this.dueDateTextBox.Location = new System.Drawing.Point(508, 325);
            this.dueDateTextBox.Name = "dueDateTextBox";
            this.dueDateTextBox.ReadOnly = true;
            this.dueDateTextBox.Size = new System.Drawing.Size(176, 28);
            this.dueDateTextBox.TabIndex = 3;
            this.dueDateTextBox.Text = "yyyy/MM/dd";
            this.dueDateTextBox.GotFocus += new System.EventHandler(this.datePickerText_GotFocus);
            this.dueDateTextBox.LostFocus += new System.EventHandler(this.datePickerText_LostFocus);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.panel1.Location = new System.Drawing.Point(528, 101);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 221);
            this.panel1.Visible = false;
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
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(84, 287);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 28);
            this.label1.Text = "*";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(34, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 25);
            this.label2.Text = "*";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ProtocolsSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dueDateTextBox);
            this.Controls.Add(this._newButton);
            this.Controls.Add(this.selectListLabel);
            this.Controls.Add(this.protocolsLabel);
            this.Controls.Add(this.protocolTextBox);
            this.Controls.Add(this.dueDateLabel);
            this.Controls.Add(this.testDateLabel);
            this.Controls.Add(this.testDateValue);
            this.Controls.Add(this.operatorLabel);
            this.Controls.Add(this.operatorTextBox);
            this.Controls.Add(this.protocolListComboBox);
            this.Controls.Add(this._backButton);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this._displayButton);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this.titleBarLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProtocolsSelect";
            this.Text = "ProtocolsSelect";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.ProtocolsSelect_Activated);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _backButton;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Button _displayButton;
        private System.Windows.Forms.Button _nextButton;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Button _exitButton;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.ComboBox protocolListComboBox;
        private System.Windows.Forms.Label operatorLabel;
        private System.Windows.Forms.TextBox operatorTextBox;
        private System.Windows.Forms.Label testDateLabel;
        private System.Windows.Forms.Label testDateValue;
        private System.Windows.Forms.Label dueDateLabel;
        private System.Windows.Forms.TextBox protocolTextBox;
        private System.Windows.Forms.Label protocolsLabel;
        private System.Windows.Forms.Label selectListLabel;
        private System.Windows.Forms.Button _newButton;
        private System.Windows.Forms.TextBox dueDateTextBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label DateTimelabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
