namespace MaskFit.Forms.Hidden {
    partial class Port {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.exitButton = new System.Windows.Forms.Button();
            this.buzzerButton = new System.Windows.Forms.Button();
            this.ledRButton = new System.Windows.Forms.Button();
            this.ledGButton = new System.Windows.Forms.Button();
            this.ledYButton = new System.Windows.Forms.Button();
            this.ledOffButton = new System.Windows.Forms.Button();
            this.buzzerDurationUpDown = new System.Windows.Forms.NumericUpDown();
            this.buzzerDurationButton = new System.Windows.Forms.Button();
            this.adcChannelUpDown = new System.Windows.Forms.NumericUpDown();
            this.adcInputButton = new System.Windows.Forms.Button();
            this.adcValueTextBox = new System.Windows.Forms.TextBox();
            this.gpioButton = new System.Windows.Forms.Button();
            this.resultTextBox = new System.Windows.Forms.TextBox();
            this.gs2100CommandTextBox = new System.Windows.Forms.TextBox();
            this.gs2100Button = new System.Windows.Forms.Button();
            this.gs2100ResponseTextBox = new System.Windows.Forms.TextBox();
            this.gs2100Port = new System.IO.Ports.SerialPort(this.components);
            this.SuspendLayout();
            // 
            // exitButton
            // 
            this.exitButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.exitButton.Location = new System.Drawing.Point(515, 400);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(120, 35);
            this.exitButton.TabIndex = 20;
            this.exitButton.TabStop = false;
            this.exitButton.Text = "Exit";
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // buzzerButton
            // 
            this.buzzerButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.buzzerButton.Location = new System.Drawing.Point(20, 20);
            this.buzzerButton.Name = "buzzerButton";
            this.buzzerButton.Size = new System.Drawing.Size(90, 32);
            this.buzzerButton.TabIndex = 20;
            this.buzzerButton.TabStop = false;
            this.buzzerButton.Text = "Buzzer";
            this.buzzerButton.Click += new System.EventHandler(this.buzzerButton_Click);
            // 
            // ledRButton
            // 
            this.ledRButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.ledRButton.Location = new System.Drawing.Point(20, 127);
            this.ledRButton.Name = "ledRButton";
            this.ledRButton.Size = new System.Drawing.Size(90, 32);
            this.ledRButton.TabIndex = 20;
            this.ledRButton.TabStop = false;
            this.ledRButton.Text = "LED R";
            this.ledRButton.Click += new System.EventHandler(this.ledRButton_Click);
            // 
            // ledGButton
            // 
            this.ledGButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.ledGButton.Location = new System.Drawing.Point(20, 165);
            this.ledGButton.Name = "ledGButton";
            this.ledGButton.Size = new System.Drawing.Size(90, 32);
            this.ledGButton.TabIndex = 20;
            this.ledGButton.TabStop = false;
            this.ledGButton.Text = "LED G";
            this.ledGButton.Click += new System.EventHandler(this.ledGButton_Click);
            // 
            // ledYButton
            // 
            this.ledYButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.ledYButton.Location = new System.Drawing.Point(20, 203);
            this.ledYButton.Name = "ledYButton";
            this.ledYButton.Size = new System.Drawing.Size(90, 32);
            this.ledYButton.TabIndex = 20;
            this.ledYButton.TabStop = false;
            this.ledYButton.Text = "LED Y";
            this.ledYButton.Click += new System.EventHandler(this.ledYButton_Click);
            // 
            // ledOffButton
            // 
            this.ledOffButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.ledOffButton.Location = new System.Drawing.Point(20, 241);
            this.ledOffButton.Name = "ledOffButton";
            this.ledOffButton.Size = new System.Drawing.Size(90, 32);
            this.ledOffButton.TabIndex = 20;
            this.ledOffButton.TabStop = false;
            this.ledOffButton.Text = "LED Off";
            this.ledOffButton.Click += new System.EventHandler(this.ledOffButton_Click);
            // 
            // buzzerDurationUpDown
            // 
            this.buzzerDurationUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.buzzerDurationUpDown.Location = new System.Drawing.Point(20, 59);
            this.buzzerDurationUpDown.Maximum = new decimal(new int[] { 990, 0, 0, 0 });
            this.buzzerDurationUpDown.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.buzzerDurationUpDown.Name = "buzzerDurationUpDown";
            this.buzzerDurationUpDown.Size = new System.Drawing.Size(100, 24);
            this.buzzerDurationUpDown.TabIndex = 0;
            this.buzzerDurationUpDown.Value = new decimal(new int[] { 210, 0, 0, 0 });
            // 
            // buzzerDurationButton
            // 
            this.buzzerDurationButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.buzzerDurationButton.Location = new System.Drawing.Point(20, 89);
            this.buzzerDurationButton.Name = "buzzerDurationButton";
            this.buzzerDurationButton.Size = new System.Drawing.Size(90, 32);
            this.buzzerDurationButton.TabIndex = 20;
            this.buzzerDurationButton.TabStop = false;
            this.buzzerDurationButton.Text = "Buzzer d";
            this.buzzerDurationButton.Click += new System.EventHandler(this.buzzerDurationButton_Click);
            // 
            // adcChannelUpDown
            // 
            this.adcChannelUpDown.Location = new System.Drawing.Point(20, 279);
            this.adcChannelUpDown.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.adcChannelUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.adcChannelUpDown.Name = "adcChannelUpDown";
            this.adcChannelUpDown.Size = new System.Drawing.Size(100, 24);
            this.adcChannelUpDown.TabIndex = 1;
            this.adcChannelUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // adcInputButton
            // 
            this.adcInputButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.adcInputButton.Location = new System.Drawing.Point(20, 309);
            this.adcInputButton.Name = "adcInputButton";
            this.adcInputButton.Size = new System.Drawing.Size(90, 32);
            this.adcInputButton.TabIndex = 20;
            this.adcInputButton.TabStop = false;
            this.adcInputButton.Text = "AI d";
            this.adcInputButton.Click += new System.EventHandler(this.adcInputButton_Click);
            // 
            // adcValueTextBox
            // 
            this.adcValueTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.adcValueTextBox.Location = new System.Drawing.Point(20, 347);
            this.adcValueTextBox.Name = "adcValueTextBox";
            this.adcValueTextBox.ReadOnly = true;
            this.adcValueTextBox.Size = new System.Drawing.Size(389, 28);
            this.adcValueTextBox.TabIndex = 2;
            // 
            // gpioButton
            // 
            this.gpioButton.Location = new System.Drawing.Point(190, 20);
            this.gpioButton.Name = "gpioButton";
            this.gpioButton.Size = new System.Drawing.Size(74, 32);
            this.gpioButton.TabIndex = 20;
            this.gpioButton.TabStop = false;
            this.gpioButton.Text = "GPIO";
            this.gpioButton.Click += new System.EventHandler(this.gpioButton_Click);
            // 
            // resultTextBox
            // 
            this.resultTextBox.Location = new System.Drawing.Point(285, 20);
            this.resultTextBox.Multiline = true;
            this.resultTextBox.Name = "resultTextBox";
            this.resultTextBox.Size = new System.Drawing.Size(510, 32);
            this.resultTextBox.TabIndex = 3;
            // 
            // gs2100CommandTextBox
            // 
            this.gs2100CommandTextBox.Location = new System.Drawing.Point(190, 59);
            this.gs2100CommandTextBox.Multiline = true;
            this.gs2100CommandTextBox.Name = "gs2100CommandTextBox";
            this.gs2100CommandTextBox.Size = new System.Drawing.Size(510, 32);
            this.gs2100CommandTextBox.TabIndex = 4;
            // 
            // gs2100Button
            // 
            this.gs2100Button.Location = new System.Drawing.Point(706, 59);
            this.gs2100Button.Name = "gs2100Button";
            this.gs2100Button.Size = new System.Drawing.Size(74, 32);
            this.gs2100Button.TabIndex = 20;
            this.gs2100Button.TabStop = false;
            this.gs2100Button.Text = "GS2100";
            this.gs2100Button.Click += new System.EventHandler(this.gs2100Button_Click);
            // 
            // gs2100ResponseTextBox
            // 
            this.gs2100ResponseTextBox.Location = new System.Drawing.Point(189, 97);
            this.gs2100ResponseTextBox.Multiline = true;
            this.gs2100ResponseTextBox.Name = "gs2100ResponseTextBox";
            this.gs2100ResponseTextBox.ReadOnly = true;
            this.gs2100ResponseTextBox.Size = new System.Drawing.Size(590, 206);
            this.gs2100ResponseTextBox.TabIndex = 5;
            // 
            // gs2100Port
            // 
            this.gs2100Port.PortName = "COM2";
            // 
            // Port
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(596, 472);
            this.ControlBox = false;
            this.Controls.Add(this.gs2100ResponseTextBox);
            this.Controls.Add(this.gs2100Button);
            this.Controls.Add(this.gs2100CommandTextBox);
            this.Controls.Add(this.resultTextBox);
            this.Controls.Add(this.gpioButton);
            this.Controls.Add(this.adcValueTextBox);
            this.Controls.Add(this.adcInputButton);
            this.Controls.Add(this.adcChannelUpDown);
            this.Controls.Add(this.buzzerDurationButton);
            this.Controls.Add(this.buzzerDurationUpDown);
            this.Controls.Add(this.ledOffButton);
            this.Controls.Add(this.ledYButton);
            this.Controls.Add(this.ledGButton);
            this.Controls.Add(this.ledRButton);
            this.Controls.Add(this.buzzerButton);
            this.Controls.Add(this.exitButton);
            this.Name = "Port";
            this.Text = "HiddenSubpage";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.Button buzzerButton;
        private System.Windows.Forms.Button ledRButton;
        private System.Windows.Forms.Button ledGButton;
        private System.Windows.Forms.Button ledYButton;
        private System.Windows.Forms.Button ledOffButton;
        private System.Windows.Forms.NumericUpDown buzzerDurationUpDown;
        private System.Windows.Forms.Button buzzerDurationButton;
        private System.Windows.Forms.NumericUpDown adcChannelUpDown;
        private System.Windows.Forms.Button adcInputButton;
        private System.Windows.Forms.TextBox adcValueTextBox;
        private System.Windows.Forms.Button gpioButton;
        private System.Windows.Forms.TextBox resultTextBox;
        private System.Windows.Forms.TextBox gs2100CommandTextBox;
        private System.Windows.Forms.Button gs2100Button;
        private System.Windows.Forms.TextBox gs2100ResponseTextBox;
        private System.IO.Ports.SerialPort gs2100Port;
    }
}
