namespace MaskFit.Forms.Setup
{
	partial class PCToolSetup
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
			this.tabControl = new System.Windows.Forms.TabControl();
			this.pcToolTabPage = new System.Windows.Forms.TabPage();
			this.pcToolDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.statusTextBox = new System.Windows.Forms.TextBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.connectionRadioPanel = new System.Windows.Forms.Panel();
			this.wifiRadioButton = new System.Windows.Forms.RadioButton();
			this.lanRadioButton = new System.Windows.Forms.RadioButton();
			this.usbRadioButton = new System.Windows.Forms.RadioButton();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.hostTextBox = new System.Windows.Forms.TextBox();
			this.hostLabel = new System.Windows.Forms.Label();
			this.saveButton = new System.Windows.Forms.Button();
			this.connectButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.lanTabPage = new System.Windows.Forms.TabPage();
			this.exitButton1 = new System.Windows.Forms.Button();
			this.lanSaveButton = new System.Windows.Forms.Button();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lanDefaultGatewayTextBox = new System.Windows.Forms.TextBox();
			this.lanDefaultGatewayLabel = new System.Windows.Forms.Label();
			this.lanMACAddressTextBox = new System.Windows.Forms.TextBox();
			this.lanMACAddressLabel = new System.Windows.Forms.Label();
			this.lanSubnetMaskTextBox = new System.Windows.Forms.TextBox();
			this.lanSubnetMaskLabel = new System.Windows.Forms.Label();
			this.lanIpAddressTextBox = new System.Windows.Forms.TextBox();
			this.lanIpAddressLabel = new System.Windows.Forms.Label();
			this.lanDhcpRadioPanel = new System.Windows.Forms.Panel();
			this.lanSpecifyIpRadioButton = new System.Windows.Forms.RadioButton();
			this.lanUseDhcpRadioButton = new System.Windows.Forms.RadioButton();
			this.lanDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.wifiTabPage = new System.Windows.Forms.TabPage();
			this.WiFiMACAddressLabel = new System.Windows.Forms.Label();
			this.WiFiMACAddressTextBox = new System.Windows.Forms.TextBox();
			this.searchssidbutton = new System.Windows.Forms.Button();
			this.wifiSsidComboBox = new System.Windows.Forms.ComboBox();
			this.showPasswordCheckBox = new System.Windows.Forms.CheckBox();
			this.exitButton2 = new System.Windows.Forms.Button();
			this.wifiDefaultGatewayTextBox = new System.Windows.Forms.TextBox();
			this.wifiDefaultGatewayLabel = new System.Windows.Forms.Label();
			this.wifiSubnetMaskTextBox = new System.Windows.Forms.TextBox();
			this.wifiSubnetMaskLabel = new System.Windows.Forms.Label();
			this.wifiIpAddressTextBox = new System.Windows.Forms.TextBox();
			this.wifiIpAddressLabel = new System.Windows.Forms.Label();
			this.wifiDhcpRadioPanel = new System.Windows.Forms.Panel();
			this.wifiSpecifyIpRadioButton = new System.Windows.Forms.RadioButton();
			this.wifiUseDhcpRadioButton = new System.Windows.Forms.RadioButton();
			this.wifiPasswordTextBox = new System.Windows.Forms.TextBox();
			this.wifiPasswordLabel = new System.Windows.Forms.Label();
			this.wifiSsidLabel = new System.Windows.Forms.Label();
			this.wifiDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.wifiSaveButton = new System.Windows.Forms.Button();
			this.GeneratorTabPage = new System.Windows.Forms.TabPage();
			this.generatorexitButton = new System.Windows.Forms.Button();
			this.generatorSaveButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.GWiFiradioButton = new System.Windows.Forms.RadioButton();
			this.GLANradioButton = new System.Windows.Forms.RadioButton();
			this.generatorMACAddressLabel = new System.Windows.Forms.Label();
			this.generatorMACAddressTextBox = new System.Windows.Forms.TextBox();
			this.generatorDefaultGatewayTextBox = new System.Windows.Forms.TextBox();
			this.generatorDefaultGatewayLabel = new System.Windows.Forms.Label();
			this.generatorSubnetMaskTextBox = new System.Windows.Forms.TextBox();
			this.generatorSubnetMaskLabel = new System.Windows.Forms.Label();
			this.generatorIpAddressTextBox = new System.Windows.Forms.TextBox();
			this.generatorIpAddressLabel = new System.Windows.Forms.Label();
			this.titleBarLabel = new System.Windows.Forms.Label();
			this.DateTimelabel = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.tabControl.SuspendLayout();
			this.pcToolTabPage.SuspendLayout();
			this.connectionRadioPanel.SuspendLayout();
			this.lanTabPage.SuspendLayout();
			this.lanDhcpRadioPanel.SuspendLayout();
			this.wifiTabPage.SuspendLayout();
			this.wifiDhcpRadioPanel.SuspendLayout();
			this.GeneratorTabPage.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.pcToolTabPage);
			this.tabControl.Controls.Add(this.lanTabPage);
			this.tabControl.Controls.Add(this.wifiTabPage);
			this.tabControl.Controls.Add(this.GeneratorTabPage);
			this.tabControl.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
			this.tabControl.Location = new System.Drawing.Point(0, 25);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(798, 455);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// pcToolTabPage
			// 
			this.pcToolTabPage.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.pcToolTabPage.Controls.Add(this.pcToolDescriptionTextBox);
			this.pcToolTabPage.Controls.Add(this.statusTextBox);
			this.pcToolTabPage.Controls.Add(this.statusLabel);
			this.pcToolTabPage.Controls.Add(this.connectionRadioPanel);
			this.pcToolTabPage.Controls.Add(this.portTextBox);
			this.pcToolTabPage.Controls.Add(this.portLabel);
			this.pcToolTabPage.Controls.Add(this.hostTextBox);
			this.pcToolTabPage.Controls.Add(this.hostLabel);
			this.pcToolTabPage.Controls.Add(this.saveButton);
			this.pcToolTabPage.Controls.Add(this.connectButton);
			this.pcToolTabPage.Controls.Add(this.exitButton);
			this.pcToolTabPage.Location = new System.Drawing.Point(4, 26);
			this.pcToolTabPage.Name = "pcToolTabPage";
			this.pcToolTabPage.Size = new System.Drawing.Size(790, 425);
			this.pcToolTabPage.Text = "pcTool";
			// 
			// pcToolDescriptionTextBox
			// 
			this.pcToolDescriptionTextBox.BackColor = System.Drawing.Color.White;
			this.pcToolDescriptionTextBox.Enabled = false;
			this.pcToolDescriptionTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.pcToolDescriptionTextBox.Location = new System.Drawing.Point(20, 8);
			this.pcToolDescriptionTextBox.Multiline = true;
			this.pcToolDescriptionTextBox.Name = "pcToolDescriptionTextBox";
			this.pcToolDescriptionTextBox.ReadOnly = true;
			this.pcToolDescriptionTextBox.Size = new System.Drawing.Size(744, 50);
			this.pcToolDescriptionTextBox.TabIndex = 0;
			this.pcToolDescriptionTextBox.Text = "Please input host IP Address and Port number to connect to PC Tool via LAN or WiFi.";
			// 
			// statusTextBox
			// 
			this.statusTextBox.BackColor = System.Drawing.Color.White;
			this.statusTextBox.Enabled = false;
			this.statusTextBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.statusTextBox.Location = new System.Drawing.Point(20, 295);
			this.statusTextBox.Multiline = true;
			this.statusTextBox.Name = "statusTextBox";
			this.statusTextBox.ReadOnly = true;
			this.statusTextBox.Size = new System.Drawing.Size(742, 51);
			this.statusTextBox.TabIndex = 10;
			this.statusTextBox.Text = "ready/not connected/connected/...";
			// 
			// statusLabel
			// 
			this.statusLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.statusLabel.ForeColor = System.Drawing.Color.White;
			this.statusLabel.Location = new System.Drawing.Point(22, 267);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(177, 25);
			this.statusLabel.Text = "status";
			// 
			// connectionRadioPanel
			// 
			this.connectionRadioPanel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.connectionRadioPanel.Controls.Add(this.wifiRadioButton);
			this.connectionRadioPanel.Controls.Add(this.lanRadioButton);
			this.connectionRadioPanel.Controls.Add(this.usbRadioButton);
			this.connectionRadioPanel.Location = new System.Drawing.Point(20, 199);
			this.connectionRadioPanel.Name = "connectionRadioPanel";
			this.connectionRadioPanel.Size = new System.Drawing.Size(743, 56);
			// 
			// wifiRadioButton
			// 
			this.wifiRadioButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiRadioButton.ForeColor = System.Drawing.Color.White;
			this.wifiRadioButton.Location = new System.Drawing.Point(563, 13);
			this.wifiRadioButton.Name = "wifiRadioButton";
			this.wifiRadioButton.Size = new System.Drawing.Size(147, 31);
			this.wifiRadioButton.TabIndex = 2;
			this.wifiRadioButton.TabStop = false;
			this.wifiRadioButton.Tag = "2";
			this.wifiRadioButton.Text = "wifi";
			this.wifiRadioButton.CheckedChanged += new System.EventHandler(this.mediumRadioButton_CheckedChanged);
			// 
			// lanRadioButton
			// 
			this.lanRadioButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanRadioButton.ForeColor = System.Drawing.Color.White;
			this.lanRadioButton.Location = new System.Drawing.Point(298, 13);
			this.lanRadioButton.Name = "lanRadioButton";
			this.lanRadioButton.Size = new System.Drawing.Size(147, 31);
			this.lanRadioButton.TabIndex = 1;
			this.lanRadioButton.TabStop = false;
			this.lanRadioButton.Tag = "1";
			this.lanRadioButton.Text = "lan";
			this.lanRadioButton.CheckedChanged += new System.EventHandler(this.mediumRadioButton_CheckedChanged);
			// 
			// usbRadioButton
			// 
			this.usbRadioButton.Checked = true;
			this.usbRadioButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.usbRadioButton.ForeColor = System.Drawing.Color.White;
			this.usbRadioButton.Location = new System.Drawing.Point(16, 14);
			this.usbRadioButton.Name = "usbRadioButton";
			this.usbRadioButton.Size = new System.Drawing.Size(147, 31);
			this.usbRadioButton.TabIndex = 0;
			this.usbRadioButton.Tag = "0";
			this.usbRadioButton.Text = "serial";
			this.usbRadioButton.CheckedChanged += new System.EventHandler(this.mediumRadioButton_CheckedChanged);
			// 
			// portTextBox
			// 
			this.portTextBox.BackColor = System.Drawing.Color.White;
			this.portTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.portTextBox.Location = new System.Drawing.Point(167, 128);
			this.portTextBox.MaxLength = 5;
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(177, 38);
			this.portTextBox.TabIndex = 2;
			this.portTextBox.Text = "9000";
			this.portTextBox.TextChanged += new System.EventHandler(this.portTextBox_TextChanged);
			this.portTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.portTextBox_KeyPress);
			// 
			// portLabel
			// 
			this.portLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.portLabel.ForeColor = System.Drawing.Color.White;
			this.portLabel.Location = new System.Drawing.Point(20, 128);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(141, 38);
			this.portLabel.Text = "port";
			// 
			// hostTextBox
			// 
			this.hostTextBox.BackColor = System.Drawing.Color.White;
			this.hostTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.hostTextBox.Location = new System.Drawing.Point(167, 71);
			this.hostTextBox.MaxLength = 255;
			this.hostTextBox.Name = "hostTextBox";
			this.hostTextBox.Size = new System.Drawing.Size(597, 38);
			this.hostTextBox.TabIndex = 1;
			this.hostTextBox.Text = "192.168.99.152";
			this.hostTextBox.TextChanged += new System.EventHandler(this.hostTextBox_TextChanged);
			this.hostTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hostTextBox_KeyPress);
			// 
			// hostLabel
			// 
			this.hostLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.hostLabel.ForeColor = System.Drawing.Color.White;
			this.hostLabel.Location = new System.Drawing.Point(20, 71);
			this.hostLabel.Name = "hostLabel";
			this.hostLabel.Size = new System.Drawing.Size(141, 38);
			this.hostLabel.Text = "host";
			// 
			// saveButton
			// 
			this.saveButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.saveButton.Location = new System.Drawing.Point(583, 126);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(180, 40);
			this.saveButton.TabIndex = 30;
			this.saveButton.TabStop = false;
			this.saveButton.Text = "save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// connectButton
			// 
			this.connectButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.connectButton.Location = new System.Drawing.Point(20, 367);
			this.connectButton.Name = "connectButton";
			this.connectButton.Size = new System.Drawing.Size(180, 40);
			this.connectButton.TabIndex = 30;
			this.connectButton.TabStop = false;
			this.connectButton.Text = "connect";
			this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
			// 
			// exitButton
			// 
			this.exitButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.exitButton.Location = new System.Drawing.Point(584, 367);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(180, 40);
			this.exitButton.TabIndex = 30;
			this.exitButton.TabStop = false;
			this.exitButton.Text = "exit";
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// lanTabPage
			// 
			this.lanTabPage.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.lanTabPage.Controls.Add(this.exitButton1);
			this.lanTabPage.Controls.Add(this.lanSaveButton);
			this.lanTabPage.Controls.Add(this.textBox3);
			this.lanTabPage.Controls.Add(this.label3);
			this.lanTabPage.Controls.Add(this.lanDefaultGatewayTextBox);
			this.lanTabPage.Controls.Add(this.lanDefaultGatewayLabel);
			this.lanTabPage.Controls.Add(this.lanMACAddressTextBox);
			this.lanTabPage.Controls.Add(this.lanMACAddressLabel);
			this.lanTabPage.Controls.Add(this.lanSubnetMaskTextBox);
			this.lanTabPage.Controls.Add(this.lanSubnetMaskLabel);
			this.lanTabPage.Controls.Add(this.lanIpAddressTextBox);
			this.lanTabPage.Controls.Add(this.lanIpAddressLabel);
			this.lanTabPage.Controls.Add(this.lanDhcpRadioPanel);
			this.lanTabPage.Controls.Add(this.lanDescriptionTextBox);
			this.lanTabPage.Location = new System.Drawing.Point(4, 26);
			this.lanTabPage.Name = "lanTabPage";
			this.lanTabPage.Size = new System.Drawing.Size(790, 425);
			this.lanTabPage.Text = "lan";
			// 
			// exitButton1
			// 
			this.exitButton1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.exitButton1.Location = new System.Drawing.Point(584, 367);
			this.exitButton1.Name = "exitButton1";
			this.exitButton1.Size = new System.Drawing.Size(180, 40);
			this.exitButton1.TabIndex = 44;
			this.exitButton1.TabStop = false;
			this.exitButton1.Text = "exit";
			this.exitButton1.Click += new System.EventHandler(this.exitButton1_Click);
			// 
			// lanSaveButton
			// 
			this.lanSaveButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.lanSaveButton.Location = new System.Drawing.Point(584, 241);
			this.lanSaveButton.Name = "lanSaveButton";
			this.lanSaveButton.Size = new System.Drawing.Size(180, 40);
			this.lanSaveButton.TabIndex = 37;
			this.lanSaveButton.TabStop = false;
			this.lanSaveButton.Text = "save";
			this.lanSaveButton.Click += new System.EventHandler(this.lanSaveButton_Click);
			// 
			// textBox3
			// 
			this.textBox3.Enabled = false;
			this.textBox3.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.textBox3.Location = new System.Drawing.Point(317, 369);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(225, 38);
			this.textBox3.TabIndex = 4;
			this.textBox3.Text = "Not Implemented Yet";
			this.textBox3.Visible = false;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(20, 370);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(288, 38);
			this.label3.Text = "secondaryDns";
			this.label3.Visible = false;
			// 
			// lanDefaultGatewayTextBox
			// 
			this.lanDefaultGatewayTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanDefaultGatewayTextBox.Location = new System.Drawing.Point(317, 241);
			this.lanDefaultGatewayTextBox.MaxLength = 15;
			this.lanDefaultGatewayTextBox.Name = "lanDefaultGatewayTextBox";
			this.lanDefaultGatewayTextBox.Size = new System.Drawing.Size(225, 38);
			this.lanDefaultGatewayTextBox.TabIndex = 2;
			this.lanDefaultGatewayTextBox.Text = "192.168.99.1";
			this.lanDefaultGatewayTextBox.TextChanged += new System.EventHandler(this.lanDefaultGatewayTextBox_TextChanged);
			this.lanDefaultGatewayTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lanDefaultGatewayTextBox_KeyPress);
			// 
			// lanDefaultGatewayLabel
			// 
			this.lanDefaultGatewayLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanDefaultGatewayLabel.ForeColor = System.Drawing.Color.White;
			this.lanDefaultGatewayLabel.Location = new System.Drawing.Point(20, 240);
			this.lanDefaultGatewayLabel.Name = "lanDefaultGatewayLabel";
			this.lanDefaultGatewayLabel.Size = new System.Drawing.Size(291, 38);
			this.lanDefaultGatewayLabel.Text = "defaultGateway";
			// 
			// lanMACAddressTextBox
			// 
			this.lanMACAddressTextBox.Enabled = false;
			this.lanMACAddressTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanMACAddressTextBox.Location = new System.Drawing.Point(317, 318);
			this.lanMACAddressTextBox.Name = "lanMACAddressTextBox";
			this.lanMACAddressTextBox.Size = new System.Drawing.Size(225, 38);
			this.lanMACAddressTextBox.TabIndex = 3;
			this.lanMACAddressTextBox.Text = "00:00:00:00:00:00";
			// 
			// lanMACAddressLabel
			// 
			this.lanMACAddressLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanMACAddressLabel.ForeColor = System.Drawing.Color.White;
			this.lanMACAddressLabel.Location = new System.Drawing.Point(20, 320);
			this.lanMACAddressLabel.Name = "lanMACAddressLabel";
			this.lanMACAddressLabel.Size = new System.Drawing.Size(288, 38);
			this.lanMACAddressLabel.Text = "MACAddress";
			// 
			// lanSubnetMaskTextBox
			// 
			this.lanSubnetMaskTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanSubnetMaskTextBox.Location = new System.Drawing.Point(317, 190);
			this.lanSubnetMaskTextBox.MaxLength = 15;
			this.lanSubnetMaskTextBox.Name = "lanSubnetMaskTextBox";
			this.lanSubnetMaskTextBox.Size = new System.Drawing.Size(225, 38);
			this.lanSubnetMaskTextBox.TabIndex = 1;
			this.lanSubnetMaskTextBox.Text = "255.255.255.0";
			this.lanSubnetMaskTextBox.TextChanged += new System.EventHandler(this.lanSubnetMaskTextBox_TextChanged);
			this.lanSubnetMaskTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lanSubnetMaskTextBox_KeyPress);
			// 
			// lanSubnetMaskLabel
			// 
			this.lanSubnetMaskLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanSubnetMaskLabel.ForeColor = System.Drawing.Color.White;
			this.lanSubnetMaskLabel.Location = new System.Drawing.Point(20, 190);
			this.lanSubnetMaskLabel.Name = "lanSubnetMaskLabel";
			this.lanSubnetMaskLabel.Size = new System.Drawing.Size(291, 38);
			this.lanSubnetMaskLabel.Text = "subnetMask";
			// 
			// lanIpAddressTextBox
			// 
			this.lanIpAddressTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanIpAddressTextBox.Location = new System.Drawing.Point(317, 140);
			this.lanIpAddressTextBox.MaxLength = 15;
			this.lanIpAddressTextBox.Name = "lanIpAddressTextBox";
			this.lanIpAddressTextBox.Size = new System.Drawing.Size(225, 38);
			this.lanIpAddressTextBox.TabIndex = 0;
			this.lanIpAddressTextBox.Text = "192.168.99.156";
			this.lanIpAddressTextBox.TextChanged += new System.EventHandler(this.lanIpAddressTextBox_TextChanged);
			this.lanIpAddressTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lanIpAddressTextBox_KeyPress);
			// 
			// lanIpAddressLabel
			// 
			this.lanIpAddressLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.lanIpAddressLabel.ForeColor = System.Drawing.Color.White;
			this.lanIpAddressLabel.Location = new System.Drawing.Point(20, 140);
			this.lanIpAddressLabel.Name = "lanIpAddressLabel";
			this.lanIpAddressLabel.Size = new System.Drawing.Size(291, 38);
			this.lanIpAddressLabel.Text = "ipAddress";
			// 
			// lanDhcpRadioPanel
			// 
			this.lanDhcpRadioPanel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.lanDhcpRadioPanel.Controls.Add(this.lanSpecifyIpRadioButton);
			this.lanDhcpRadioPanel.Controls.Add(this.lanUseDhcpRadioButton);
			this.lanDhcpRadioPanel.Location = new System.Drawing.Point(22, 60);
			this.lanDhcpRadioPanel.Name = "lanDhcpRadioPanel";
			this.lanDhcpRadioPanel.Size = new System.Drawing.Size(741, 79);
			// 
			// lanSpecifyIpRadioButton
			// 
			this.lanSpecifyIpRadioButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.lanSpecifyIpRadioButton.ForeColor = System.Drawing.Color.White;
			this.lanSpecifyIpRadioButton.Location = new System.Drawing.Point(15, 41);
			this.lanSpecifyIpRadioButton.Name = "lanSpecifyIpRadioButton";
			this.lanSpecifyIpRadioButton.Size = new System.Drawing.Size(680, 32);
			this.lanSpecifyIpRadioButton.TabIndex = 1;
			this.lanSpecifyIpRadioButton.Text = "Specify an IP address";
			this.lanSpecifyIpRadioButton.CheckedChanged += new System.EventHandler(this.lanSpecifyIpRadioButton_CheckedChanged);
			// 
			// lanUseDhcpRadioButton
			// 
			this.lanUseDhcpRadioButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.lanUseDhcpRadioButton.ForeColor = System.Drawing.Color.White;
			this.lanUseDhcpRadioButton.Location = new System.Drawing.Point(15, 3);
			this.lanUseDhcpRadioButton.Name = "lanUseDhcpRadioButton";
			this.lanUseDhcpRadioButton.Size = new System.Drawing.Size(680, 32);
			this.lanUseDhcpRadioButton.TabIndex = 0;
			this.lanUseDhcpRadioButton.Text = "Obtain an IP address via DHCP";
			this.lanUseDhcpRadioButton.CheckedChanged += new System.EventHandler(this.lanUseDhcpRadioButton_CheckedChanged);
			// 
			// lanDescriptionTextBox
			// 
			this.lanDescriptionTextBox.BackColor = System.Drawing.Color.White;
			this.lanDescriptionTextBox.Enabled = false;
			this.lanDescriptionTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.lanDescriptionTextBox.Location = new System.Drawing.Point(20, 8);
			this.lanDescriptionTextBox.Multiline = true;
			this.lanDescriptionTextBox.Name = "lanDescriptionTextBox";
			this.lanDescriptionTextBox.ReadOnly = true;
			this.lanDescriptionTextBox.Size = new System.Drawing.Size(744, 50);
			this.lanDescriptionTextBox.TabIndex = 12;
			this.lanDescriptionTextBox.Text = "Please input and save the following information to connect to PC Tool via LAN.\r\nName server addresses may be automatically assigned if DHCP is enabled.";
			// 
			// wifiTabPage
			// 
			this.wifiTabPage.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.wifiTabPage.Controls.Add(this.WiFiMACAddressLabel);
			this.wifiTabPage.Controls.Add(this.WiFiMACAddressTextBox);
			this.wifiTabPage.Controls.Add(this.searchssidbutton);
			this.wifiTabPage.Controls.Add(this.wifiSsidComboBox);
			this.wifiTabPage.Controls.Add(this.showPasswordCheckBox);
			this.wifiTabPage.Controls.Add(this.exitButton2);
			this.wifiTabPage.Controls.Add(this.wifiDefaultGatewayTextBox);
			this.wifiTabPage.Controls.Add(this.wifiDefaultGatewayLabel);
			this.wifiTabPage.Controls.Add(this.wifiSubnetMaskTextBox);
			this.wifiTabPage.Controls.Add(this.wifiSubnetMaskLabel);
			this.wifiTabPage.Controls.Add(this.wifiIpAddressTextBox);
			this.wifiTabPage.Controls.Add(this.wifiIpAddressLabel);
			this.wifiTabPage.Controls.Add(this.wifiDhcpRadioPanel);
			this.wifiTabPage.Controls.Add(this.wifiPasswordTextBox);
			this.wifiTabPage.Controls.Add(this.wifiPasswordLabel);
			this.wifiTabPage.Controls.Add(this.wifiSsidLabel);
			this.wifiTabPage.Controls.Add(this.wifiDescriptionTextBox);
			this.wifiTabPage.Controls.Add(this.wifiSaveButton);
			this.wifiTabPage.Location = new System.Drawing.Point(4, 26);
			this.wifiTabPage.Name = "wifiTabPage";
			this.wifiTabPage.Size = new System.Drawing.Size(790, 425);
			this.wifiTabPage.Text = "wifi";
			// 
			// WiFiMACAddressLabel
			// 
			this.WiFiMACAddressLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.WiFiMACAddressLabel.ForeColor = System.Drawing.Color.White;
			this.WiFiMACAddressLabel.Location = new System.Drawing.Point(24, 384);
			this.WiFiMACAddressLabel.Name = "WiFiMACAddressLabel";
			this.WiFiMACAddressLabel.Size = new System.Drawing.Size(288, 38);
			this.WiFiMACAddressLabel.Text = "MACAddress";
			// 
			// WiFiMACAddressTextBox
			// 
			this.WiFiMACAddressTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.WiFiMACAddressTextBox.Location = new System.Drawing.Point(321, 384);
			this.WiFiMACAddressTextBox.MaxLength = 15;
			this.WiFiMACAddressTextBox.Name = "WiFiMACAddressTextBox";
			this.WiFiMACAddressTextBox.ReadOnly = true;
			this.WiFiMACAddressTextBox.Size = new System.Drawing.Size(225, 38);
			this.WiFiMACAddressTextBox.TabIndex = 6;
			this.WiFiMACAddressTextBox.TabStop = false;
			this.WiFiMACAddressTextBox.Text = "00:00:00:00:00:00";
			// 
			// searchssidbutton
			// 
			this.searchssidbutton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.searchssidbutton.Location = new System.Drawing.Point(584, 64);
			this.searchssidbutton.Name = "searchssidbutton";
			this.searchssidbutton.Size = new System.Drawing.Size(180, 40);
			this.searchssidbutton.TabIndex = 97;
			this.searchssidbutton.TabStop = false;
			this.searchssidbutton.Text = "search SSID";
			this.searchssidbutton.Click += new System.EventHandler(this.searchssidbutton_Click);
			// 
			// wifiSsidComboBox
			// 
			this.wifiSsidComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.wifiSsidComboBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiSsidComboBox.Location = new System.Drawing.Point(170, 64);
			this.wifiSsidComboBox.Name = "wifiSsidComboBox";
			this.wifiSsidComboBox.Size = new System.Drawing.Size(408, 38);
			this.wifiSsidComboBox.TabIndex = 0;
			this.wifiSsidComboBox.Text = "Your Wi-Fi router's SSID";
			this.wifiSsidComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wifiSsidComboBox_KeyPress);
			this.wifiSsidComboBox.GotFocus += new System.EventHandler(this.wifiSsidComboBox_GotFocus);
			// 
			// showPasswordCheckBox
			// 
			this.showPasswordCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.showPasswordCheckBox.ForeColor = System.Drawing.Color.White;
			this.showPasswordCheckBox.Location = new System.Drawing.Point(170, 151);
			this.showPasswordCheckBox.Name = "showPasswordCheckBox";
			this.showPasswordCheckBox.Size = new System.Drawing.Size(594, 24);
			this.showPasswordCheckBox.TabIndex = 2;
			this.showPasswordCheckBox.Text = "Show password characters";
			this.showPasswordCheckBox.CheckStateChanged += new System.EventHandler(this.showPasswordCheckBox_CheckStateChanged);
			// 
			// exitButton2
			// 
			this.exitButton2.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.exitButton2.Location = new System.Drawing.Point(584, 367);
			this.exitButton2.Name = "exitButton2";
			this.exitButton2.Size = new System.Drawing.Size(180, 40);
			this.exitButton2.TabIndex = 45;
			this.exitButton2.TabStop = false;
			this.exitButton2.Text = "exit";
			this.exitButton2.Click += new System.EventHandler(this.exitButton2_Click);
			// 
			// wifiDefaultGatewayTextBox
			// 
			this.wifiDefaultGatewayTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiDefaultGatewayTextBox.Location = new System.Drawing.Point(321, 334);
			this.wifiDefaultGatewayTextBox.MaxLength = 15;
			this.wifiDefaultGatewayTextBox.Name = "wifiDefaultGatewayTextBox";
			this.wifiDefaultGatewayTextBox.Size = new System.Drawing.Size(225, 38);
			this.wifiDefaultGatewayTextBox.TabIndex = 5;
			this.wifiDefaultGatewayTextBox.Text = "192.168.99.1";
			this.wifiDefaultGatewayTextBox.TextChanged += new System.EventHandler(this.wifiDefaultGatewayTextBox_TextChanged);
			this.wifiDefaultGatewayTextBox.GotFocus += new System.EventHandler(this.wifiDefaultGatewayTextBox_GotFocus);
			this.wifiDefaultGatewayTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wifiDefaultGatewayTextBox_KeyPress);
			// 
			// wifiDefaultGatewayLabel
			// 
			this.wifiDefaultGatewayLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiDefaultGatewayLabel.ForeColor = System.Drawing.Color.White;
			this.wifiDefaultGatewayLabel.Location = new System.Drawing.Point(20, 334);
			this.wifiDefaultGatewayLabel.Name = "wifiDefaultGatewayLabel";
			this.wifiDefaultGatewayLabel.Size = new System.Drawing.Size(295, 38);
			this.wifiDefaultGatewayLabel.Text = "DefaultGateway";
			// 
			// wifiSubnetMaskTextBox
			// 
			this.wifiSubnetMaskTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiSubnetMaskTextBox.Location = new System.Drawing.Point(321, 290);
			this.wifiSubnetMaskTextBox.MaxLength = 15;
			this.wifiSubnetMaskTextBox.Name = "wifiSubnetMaskTextBox";
			this.wifiSubnetMaskTextBox.Size = new System.Drawing.Size(225, 38);
			this.wifiSubnetMaskTextBox.TabIndex = 4;
			this.wifiSubnetMaskTextBox.Text = "255.255.255.0";
			this.wifiSubnetMaskTextBox.TextChanged += new System.EventHandler(this.wifiSubnetMaskTextBox_TextChanged);
			this.wifiSubnetMaskTextBox.GotFocus += new System.EventHandler(this.wifiSubnetMaskTextBox_GotFocus);
			this.wifiSubnetMaskTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wifiSubnetMaskTextBox_KeyPress);
			// 
			// wifiSubnetMaskLabel
			// 
			this.wifiSubnetMaskLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiSubnetMaskLabel.ForeColor = System.Drawing.Color.White;
			this.wifiSubnetMaskLabel.Location = new System.Drawing.Point(24, 290);
			this.wifiSubnetMaskLabel.Name = "wifiSubnetMaskLabel";
			this.wifiSubnetMaskLabel.Size = new System.Drawing.Size(288, 38);
			this.wifiSubnetMaskLabel.Text = "subnetMask";
			// 
			// wifiIpAddressTextBox
			// 
			this.wifiIpAddressTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiIpAddressTextBox.Location = new System.Drawing.Point(321, 246);
			this.wifiIpAddressTextBox.MaxLength = 15;
			this.wifiIpAddressTextBox.Name = "wifiIpAddressTextBox";
			this.wifiIpAddressTextBox.Size = new System.Drawing.Size(225, 38);
			this.wifiIpAddressTextBox.TabIndex = 3;
			this.wifiIpAddressTextBox.Text = "192.168.99.157";
			this.wifiIpAddressTextBox.TextChanged += new System.EventHandler(this.wifiIpAddressTextBox_TextChanged);
			this.wifiIpAddressTextBox.GotFocus += new System.EventHandler(this.wifiIpAddressTextBox_GotFocus);
			this.wifiIpAddressTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wifiIpAddressTextBox_KeyPress);
			// 
			// wifiIpAddressLabel
			// 
			this.wifiIpAddressLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiIpAddressLabel.ForeColor = System.Drawing.Color.White;
			this.wifiIpAddressLabel.Location = new System.Drawing.Point(24, 246);
			this.wifiIpAddressLabel.Name = "wifiIpAddressLabel";
			this.wifiIpAddressLabel.Size = new System.Drawing.Size(288, 38);
			this.wifiIpAddressLabel.Text = "ipAddress";
			// 
			// wifiDhcpRadioPanel
			// 
			this.wifiDhcpRadioPanel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.wifiDhcpRadioPanel.Controls.Add(this.wifiSpecifyIpRadioButton);
			this.wifiDhcpRadioPanel.Controls.Add(this.wifiUseDhcpRadioButton);
			this.wifiDhcpRadioPanel.Location = new System.Drawing.Point(24, 170);
			this.wifiDhcpRadioPanel.Name = "wifiDhcpRadioPanel";
			this.wifiDhcpRadioPanel.Size = new System.Drawing.Size(522, 70);
			// 
			// wifiSpecifyIpRadioButton
			// 
			this.wifiSpecifyIpRadioButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.wifiSpecifyIpRadioButton.ForeColor = System.Drawing.Color.White;
			this.wifiSpecifyIpRadioButton.Location = new System.Drawing.Point(15, 36);
			this.wifiSpecifyIpRadioButton.Name = "wifiSpecifyIpRadioButton";
			this.wifiSpecifyIpRadioButton.Size = new System.Drawing.Size(350, 32);
			this.wifiSpecifyIpRadioButton.TabIndex = 1;
			this.wifiSpecifyIpRadioButton.Text = "Specify an IP address";
			this.wifiSpecifyIpRadioButton.CheckedChanged += new System.EventHandler(this.wifiDhcpRadioButton_CheckedChanged);
			// 
			// wifiUseDhcpRadioButton
			// 
			this.wifiUseDhcpRadioButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.wifiUseDhcpRadioButton.ForeColor = System.Drawing.Color.White;
			this.wifiUseDhcpRadioButton.Location = new System.Drawing.Point(15, 3);
			this.wifiUseDhcpRadioButton.Name = "wifiUseDhcpRadioButton";
			this.wifiUseDhcpRadioButton.Size = new System.Drawing.Size(350, 32);
			this.wifiUseDhcpRadioButton.TabIndex = 0;
			this.wifiUseDhcpRadioButton.Text = "Obtain an IP address via DHCP";
			this.wifiUseDhcpRadioButton.CheckedChanged += new System.EventHandler(this.wifiDhcpRadioButton_CheckedChanged);
			// 
			// wifiPasswordTextBox
			// 
			this.wifiPasswordTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiPasswordTextBox.Location = new System.Drawing.Point(170, 110);
			this.wifiPasswordTextBox.MaxLength = 32;
			this.wifiPasswordTextBox.Name = "wifiPasswordTextBox";
			this.wifiPasswordTextBox.PasswordChar = '*';
			this.wifiPasswordTextBox.Size = new System.Drawing.Size(594, 38);
			this.wifiPasswordTextBox.TabIndex = 1;
			this.wifiPasswordTextBox.Text = "password";
			this.wifiPasswordTextBox.TextChanged += new System.EventHandler(this.wifiPasswordTextBox_TextChanged);
			this.wifiPasswordTextBox.GotFocus += new System.EventHandler(this.wifiPasswordTextBox_GotFocus);
			this.wifiPasswordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wifiPasswordTextBox_KeyPress);
			// 
			// wifiPasswordLabel
			// 
			this.wifiPasswordLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiPasswordLabel.ForeColor = System.Drawing.Color.White;
			this.wifiPasswordLabel.Location = new System.Drawing.Point(23, 110);
			this.wifiPasswordLabel.Name = "wifiPasswordLabel";
			this.wifiPasswordLabel.Size = new System.Drawing.Size(558, 38);
			this.wifiPasswordLabel.Text = "password";
			// 
			// wifiSsidLabel
			// 
			this.wifiSsidLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.wifiSsidLabel.ForeColor = System.Drawing.Color.White;
			this.wifiSsidLabel.Location = new System.Drawing.Point(20, 70);
			this.wifiSsidLabel.Name = "wifiSsidLabel";
			this.wifiSsidLabel.Size = new System.Drawing.Size(141, 38);
			this.wifiSsidLabel.Text = "ssid";
			// 
			// wifiDescriptionTextBox
			// 
			this.wifiDescriptionTextBox.BackColor = System.Drawing.Color.White;
			this.wifiDescriptionTextBox.Enabled = false;
			this.wifiDescriptionTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.wifiDescriptionTextBox.Location = new System.Drawing.Point(20, 8);
			this.wifiDescriptionTextBox.Multiline = true;
			this.wifiDescriptionTextBox.Name = "wifiDescriptionTextBox";
			this.wifiDescriptionTextBox.ReadOnly = true;
			this.wifiDescriptionTextBox.Size = new System.Drawing.Size(744, 50);
			this.wifiDescriptionTextBox.TabIndex = 0;
			this.wifiDescriptionTextBox.Text = "Please input and save the following information to connect to PC Tool via WiFi.";
			// 
			// wifiSaveButton
			// 
			this.wifiSaveButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.wifiSaveButton.Location = new System.Drawing.Point(584, 241);
			this.wifiSaveButton.Name = "wifiSaveButton";
			this.wifiSaveButton.Size = new System.Drawing.Size(180, 40);
			this.wifiSaveButton.TabIndex = 36;
			this.wifiSaveButton.TabStop = false;
			this.wifiSaveButton.Text = "save";
			this.wifiSaveButton.Click += new System.EventHandler(this.wifiSaveButton_Click);
			// 
			// GeneratorTabPage
			// 
			this.GeneratorTabPage.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.GeneratorTabPage.Controls.Add(this.generatorexitButton);
			this.GeneratorTabPage.Controls.Add(this.generatorSaveButton);
			this.GeneratorTabPage.Controls.Add(this.panel1);
			this.GeneratorTabPage.Controls.Add(this.generatorMACAddressLabel);
			this.GeneratorTabPage.Controls.Add(this.generatorMACAddressTextBox);
			this.GeneratorTabPage.Controls.Add(this.generatorDefaultGatewayTextBox);
			this.GeneratorTabPage.Controls.Add(this.generatorDefaultGatewayLabel);
			this.GeneratorTabPage.Controls.Add(this.generatorSubnetMaskTextBox);
			this.GeneratorTabPage.Controls.Add(this.generatorSubnetMaskLabel);
			this.GeneratorTabPage.Controls.Add(this.generatorIpAddressTextBox);
			this.GeneratorTabPage.Controls.Add(this.generatorIpAddressLabel);
			this.GeneratorTabPage.Location = new System.Drawing.Point(4, 26);
			this.GeneratorTabPage.Name = "GeneratorTabPage";
			this.GeneratorTabPage.Size = new System.Drawing.Size(790, 425);
			this.GeneratorTabPage.Text = "Generator";
			// 
			// generatorexitButton
			// 
			this.generatorexitButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.generatorexitButton.Location = new System.Drawing.Point(590, 352);
			this.generatorexitButton.Name = "generatorexitButton";
			this.generatorexitButton.Size = new System.Drawing.Size(180, 40);
			this.generatorexitButton.TabIndex = 47;
			this.generatorexitButton.TabStop = false;
			this.generatorexitButton.Text = "exit";
			this.generatorexitButton.Click += new System.EventHandler(this.generatorexitButton_Click);
			// 
			// generatorSaveButton
			// 
			this.generatorSaveButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.generatorSaveButton.Location = new System.Drawing.Point(590, 182);
			this.generatorSaveButton.Name = "generatorSaveButton";
			this.generatorSaveButton.Size = new System.Drawing.Size(180, 40);
			this.generatorSaveButton.TabIndex = 46;
			this.generatorSaveButton.TabStop = false;
			this.generatorSaveButton.Text = "save";
			this.generatorSaveButton.Click += new System.EventHandler(this.generatorSaveButton_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.panel1.Controls.Add(this.GWiFiradioButton);
			this.panel1.Controls.Add(this.GLANradioButton);
			this.panel1.Location = new System.Drawing.Point(24, 22);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(746, 50);
			// 
			// GWiFiradioButton
			// 
			this.GWiFiradioButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.GWiFiradioButton.ForeColor = System.Drawing.Color.White;
			this.GWiFiradioButton.Location = new System.Drawing.Point(227, 12);
			this.GWiFiradioButton.Name = "GWiFiradioButton";
			this.GWiFiradioButton.Size = new System.Drawing.Size(97, 27);
			this.GWiFiradioButton.TabIndex = 1;
			this.GWiFiradioButton.Text = "Wi-Fi";
			this.GWiFiradioButton.CheckedChanged += new System.EventHandler(this.GeneratorRadiobutton_Changed);
			// 
			// GLANradioButton
			// 
			this.GLANradioButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.GLANradioButton.ForeColor = System.Drawing.Color.White;
			this.GLANradioButton.Location = new System.Drawing.Point(25, 11);
			this.GLANradioButton.Name = "GLANradioButton";
			this.GLANradioButton.Size = new System.Drawing.Size(129, 28);
			this.GLANradioButton.TabIndex = 0;
			this.GLANradioButton.Text = "LAN";
			this.GLANradioButton.CheckedChanged += new System.EventHandler(this.GeneratorRadiobutton_Changed);
			// 
			// generatorMACAddressLabel
			// 
			this.generatorMACAddressLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorMACAddressLabel.ForeColor = System.Drawing.Color.White;
			this.generatorMACAddressLabel.Location = new System.Drawing.Point(24, 231);
			this.generatorMACAddressLabel.Name = "generatorMACAddressLabel";
			this.generatorMACAddressLabel.Size = new System.Drawing.Size(288, 38);
			this.generatorMACAddressLabel.Text = "MACAddress";
			this.generatorMACAddressLabel.Visible = false;
			// 
			// generatorMACAddressTextBox
			// 
			this.generatorMACAddressTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorMACAddressTextBox.Location = new System.Drawing.Point(321, 231);
			this.generatorMACAddressTextBox.MaxLength = 15;
			this.generatorMACAddressTextBox.Name = "generatorMACAddressTextBox";
			this.generatorMACAddressTextBox.ReadOnly = true;
			this.generatorMACAddressTextBox.Size = new System.Drawing.Size(225, 38);
			this.generatorMACAddressTextBox.TabIndex = 14;
			this.generatorMACAddressTextBox.TabStop = false;
			this.generatorMACAddressTextBox.Text = "00:00:00:00:00:00";
			this.generatorMACAddressTextBox.Visible = false;
			// 
			// generatorDefaultGatewayTextBox
			// 
			this.generatorDefaultGatewayTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorDefaultGatewayTextBox.Location = new System.Drawing.Point(321, 181);
			this.generatorDefaultGatewayTextBox.MaxLength = 15;
			this.generatorDefaultGatewayTextBox.Name = "generatorDefaultGatewayTextBox";
			this.generatorDefaultGatewayTextBox.Size = new System.Drawing.Size(225, 38);
			this.generatorDefaultGatewayTextBox.TabIndex = 13;
			this.generatorDefaultGatewayTextBox.Text = "192.168.99.1";
			this.generatorDefaultGatewayTextBox.Visible = false;
			// 
			// generatorDefaultGatewayLabel
			// 
			this.generatorDefaultGatewayLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorDefaultGatewayLabel.ForeColor = System.Drawing.Color.White;
			this.generatorDefaultGatewayLabel.Location = new System.Drawing.Point(20, 181);
			this.generatorDefaultGatewayLabel.Name = "generatorDefaultGatewayLabel";
			this.generatorDefaultGatewayLabel.Size = new System.Drawing.Size(295, 38);
			this.generatorDefaultGatewayLabel.Text = "DefaultGateway";
			this.generatorDefaultGatewayLabel.Visible = false;
			// 
			// generatorSubnetMaskTextBox
			// 
			this.generatorSubnetMaskTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorSubnetMaskTextBox.Location = new System.Drawing.Point(321, 137);
			this.generatorSubnetMaskTextBox.MaxLength = 15;
			this.generatorSubnetMaskTextBox.Name = "generatorSubnetMaskTextBox";
			this.generatorSubnetMaskTextBox.Size = new System.Drawing.Size(225, 38);
			this.generatorSubnetMaskTextBox.TabIndex = 12;
			this.generatorSubnetMaskTextBox.Text = "255.255.255.0";
			this.generatorSubnetMaskTextBox.Visible = false;
			// 
			// generatorSubnetMaskLabel
			// 
			this.generatorSubnetMaskLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorSubnetMaskLabel.ForeColor = System.Drawing.Color.White;
			this.generatorSubnetMaskLabel.Location = new System.Drawing.Point(24, 137);
			this.generatorSubnetMaskLabel.Name = "generatorSubnetMaskLabel";
			this.generatorSubnetMaskLabel.Size = new System.Drawing.Size(288, 38);
			this.generatorSubnetMaskLabel.Text = "subnetMask";
			this.generatorSubnetMaskLabel.Visible = false;
			// 
			// generatorIpAddressTextBox
			// 
			this.generatorIpAddressTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorIpAddressTextBox.Location = new System.Drawing.Point(321, 93);
			this.generatorIpAddressTextBox.MaxLength = 15;
			this.generatorIpAddressTextBox.Name = "generatorIpAddressTextBox";
			this.generatorIpAddressTextBox.Size = new System.Drawing.Size(225, 38);
			this.generatorIpAddressTextBox.TabIndex = 11;
			this.generatorIpAddressTextBox.Text = "192.168.99.157";
			this.generatorIpAddressTextBox.TextChanged += new System.EventHandler(this.generatorIpAddressTextBox_TextChanged);
			this.generatorIpAddressTextBox.GotFocus += new System.EventHandler(this.generatorIpAddressTextBox_GotFocus);
			this.generatorIpAddressTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.generatorIpAddressTextBox_KeyPress);
			// 
			// generatorIpAddressLabel
			// 
			this.generatorIpAddressLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.generatorIpAddressLabel.ForeColor = System.Drawing.Color.White;
			this.generatorIpAddressLabel.Location = new System.Drawing.Point(24, 93);
			this.generatorIpAddressLabel.Name = "generatorIpAddressLabel";
			this.generatorIpAddressLabel.Size = new System.Drawing.Size(288, 38);
			this.generatorIpAddressLabel.Text = "ipAddress";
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
			// PCToolSetup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.DateTimelabel);
			this.Controls.Add(this.titleBarLabel);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PCToolSetup";
			this.Text = "pcTool";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.tabControl.ResumeLayout(false);
			this.pcToolTabPage.ResumeLayout(false);
			this.connectionRadioPanel.ResumeLayout(false);
			this.lanTabPage.ResumeLayout(false);
			this.lanDhcpRadioPanel.ResumeLayout(false);
			this.wifiTabPage.ResumeLayout(false);
			this.wifiDhcpRadioPanel.ResumeLayout(false);
			this.GeneratorTabPage.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage pcToolTabPage;
		private System.Windows.Forms.TabPage lanTabPage;
		private System.Windows.Forms.TabPage wifiTabPage;
		private System.Windows.Forms.TextBox hostTextBox;
		private System.Windows.Forms.Label hostLabel;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.TextBox portTextBox;
		private System.Windows.Forms.Panel connectionRadioPanel;
		private System.Windows.Forms.RadioButton usbRadioButton;
		private System.Windows.Forms.RadioButton lanRadioButton;
		private System.Windows.Forms.RadioButton wifiRadioButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Button connectButton;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.TextBox statusTextBox;
		private System.Windows.Forms.TextBox pcToolDescriptionTextBox;
		private System.Windows.Forms.TextBox lanDescriptionTextBox;
		private System.Windows.Forms.TextBox wifiDescriptionTextBox;
		private System.Windows.Forms.Label wifiSsidLabel;
		private System.Windows.Forms.TextBox wifiPasswordTextBox;
		private System.Windows.Forms.Label wifiPasswordLabel;
		private System.Windows.Forms.Panel lanDhcpRadioPanel;
		private System.Windows.Forms.RadioButton lanSpecifyIpRadioButton;
		private System.Windows.Forms.RadioButton lanUseDhcpRadioButton;
		private System.Windows.Forms.TextBox lanIpAddressTextBox;
		private System.Windows.Forms.Label lanIpAddressLabel;
		private System.Windows.Forms.TextBox lanSubnetMaskTextBox;
		private System.Windows.Forms.Label lanSubnetMaskLabel;
		private System.Windows.Forms.TextBox lanDefaultGatewayTextBox;
		private System.Windows.Forms.Label lanDefaultGatewayLabel;
		private System.Windows.Forms.TextBox lanMACAddressTextBox;
		private System.Windows.Forms.Label lanMACAddressLabel;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox wifiDefaultGatewayTextBox;
		private System.Windows.Forms.Label wifiDefaultGatewayLabel;
		private System.Windows.Forms.TextBox wifiSubnetMaskTextBox;
		private System.Windows.Forms.Label wifiSubnetMaskLabel;
		private System.Windows.Forms.TextBox wifiIpAddressTextBox;
		private System.Windows.Forms.Label wifiIpAddressLabel;
		private System.Windows.Forms.Panel wifiDhcpRadioPanel;
		private System.Windows.Forms.RadioButton wifiSpecifyIpRadioButton;
		private System.Windows.Forms.RadioButton wifiUseDhcpRadioButton;
		private System.Windows.Forms.Button wifiSaveButton;
		private System.Windows.Forms.Button lanSaveButton;
		private System.Windows.Forms.Label titleBarLabel;
		private System.Windows.Forms.Button exitButton1;
		private System.Windows.Forms.Button exitButton2;
		private System.Windows.Forms.CheckBox showPasswordCheckBox;
		private System.Windows.Forms.Button searchssidbutton;
		private System.Windows.Forms.ComboBox wifiSsidComboBox;
		private System.Windows.Forms.Label DateTimelabel;
		private System.Windows.Forms.Label WiFiMACAddressLabel;
		private System.Windows.Forms.TextBox WiFiMACAddressTextBox;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.TabPage GeneratorTabPage;
		private System.Windows.Forms.Label generatorMACAddressLabel;
		private System.Windows.Forms.TextBox generatorMACAddressTextBox;
		private System.Windows.Forms.TextBox generatorDefaultGatewayTextBox;
		private System.Windows.Forms.Label generatorDefaultGatewayLabel;
		private System.Windows.Forms.TextBox generatorSubnetMaskTextBox;
		private System.Windows.Forms.Label generatorSubnetMaskLabel;
		private System.Windows.Forms.TextBox generatorIpAddressTextBox;
		private System.Windows.Forms.Label generatorIpAddressLabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton GWiFiradioButton;
		private System.Windows.Forms.RadioButton GLANradioButton;
		private System.Windows.Forms.Button generatorexitButton;
		private System.Windows.Forms.Button generatorSaveButton;
	}
}
