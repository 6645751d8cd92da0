namespace MaskFit.Forms.Activities
{
    partial class Realtime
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

        private void InitializeComponent()
        {
            this._startButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this.fitFactorConcentLabel = new System.Windows.Forms.Label();
            this.fitFactorConcentValue = new System.Windows.Forms.Label();
            this.__graph = new System.Windows.Forms.Panel();
            this.timerLabel = new System.Windows.Forms.Label();
            this.v1MLabel = new System.Windows.Forms.Label();
            this.t1kLabel = new System.Windows.Forms.Label();
            this.t100Label = new System.Windows.Forms.Label();
            this.v100kLabel = new System.Windows.Forms.Label();
            this.v10kLabel = new System.Windows.Forms.Label();
            this.v1kLabel = new System.Windows.Forms.Label();
            this.v100Label = new System.Windows.Forms.Label();
            this.v10Label = new System.Windows.Forms.Label();
            this.radio500Button = new System.Windows.Forms.RadioButton();
            this.radio1000Button = new System.Windows.Forms.RadioButton();
            this.radio100Button = new System.Windows.Forms.RadioButton();
            this.t500Label = new System.Windows.Forms.Label();
            this._fitFactorGraphButton = new System.Windows.Forms.Button();
            this._ambientPCGraphButton = new System.Windows.Forms.Button();
            this._realtimePCGraphButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.ambientConcentLabel = new System.Windows.Forms.Label();
            this.respiratorConcentLabel = new System.Windows.Forms.Label();
            this.ambientConcentValue = new System.Windows.Forms.Label();
            this.respiratorConcentValue = new System.Windows.Forms.Label();
            this.warningsLabel = new System.Windows.Forms.Label();
            this.movingaverageCheckBox = new System.Windows.Forms.CheckBox();
            this.__buttonRT = new System.Windows.Forms.Button();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.N95checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _startButton
            // 
            this._startButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._startButton.Location = new System.Drawing.Point(3, 420);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(150, 56);
            this._startButton.TabIndex = 8;
            this._startButton.TabStop = false;
            this._startButton.Text = "start";
            this._startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(647, 420);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 56);
            this._exitButton.TabIndex = 9;
            this._exitButton.TabStop = false;
            this._exitButton.Text = "exit";
            this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // fitFactorConcentLabel
            // 
            this.fitFactorConcentLabel.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.fitFactorConcentLabel.ForeColor = System.Drawing.Color.White;
            this.fitFactorConcentLabel.Location = new System.Drawing.Point(197, 450);
            this.fitFactorConcentLabel.Name = "fitFactorConcentLabel";
            this.fitFactorConcentLabel.Size = new System.Drawing.Size(200, 25);
            this.fitFactorConcentLabel.Text = "fitFactor_concent";
            // 
            // fitFactorConcentValue
            // 
            this.fitFactorConcentValue.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.fitFactorConcentValue.ForeColor = System.Drawing.Color.White;
            this.fitFactorConcentValue.Location = new System.Drawing.Point(403, 450);
            this.fitFactorConcentValue.Name = "fitFactorConcentValue";
            this.fitFactorConcentValue.Size = new System.Drawing.Size(235, 25);
            this.fitFactorConcentValue.Text = "0";
            this.fitFactorConcentValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // __graph
            // 
            this.__graph.BackColor = System.Drawing.Color.White;
            this.__graph.Location = new System.Drawing.Point(80, 89);
            this.__graph.Name = "__graph";
            this.__graph.Size = new System.Drawing.Size(640, 250);
            // 
            // timerLabel
            // 
            this.timerLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.timerLabel.ForeColor = System.Drawing.Color.White;
            this.timerLabel.Location = new System.Drawing.Point(720, 344);
            this.timerLabel.Name = "timerLabel";
            this.timerLabel.Size = new System.Drawing.Size(50, 20);
            this.timerLabel.Text = "mm:ss";
            // 
            // v1MLabel
            // 
            this.v1MLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.v1MLabel.ForeColor = System.Drawing.Color.White;
            this.v1MLabel.Location = new System.Drawing.Point(3, 87);
            this.v1MLabel.Name = "v1MLabel";
            this.v1MLabel.Size = new System.Drawing.Size(75, 20);
            this.v1MLabel.Text = "1,000,000";
            this.v1MLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // t1kLabel
            // 
            this.t1kLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.t1kLabel.ForeColor = System.Drawing.Color.Red;
            this.t1kLabel.Location = new System.Drawing.Point(720, 207);
            this.t1kLabel.Name = "t1kLabel";
            this.t1kLabel.Size = new System.Drawing.Size(75, 20);
            this.t1kLabel.Text = "1,000";
            this.t1kLabel.Visible = false;
            // 
            // t100Label
            // 
            this.t100Label.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.t100Label.ForeColor = System.Drawing.Color.Red;
            this.t100Label.Location = new System.Drawing.Point(720, 247);
            this.t100Label.Name = "t100Label";
            this.t100Label.Size = new System.Drawing.Size(75, 20);
            this.t100Label.Text = "100";
            this.t100Label.Visible = false;
            // 
            // v100kLabel
            // 
            this.v100kLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.v100kLabel.ForeColor = System.Drawing.Color.White;
            this.v100kLabel.Location = new System.Drawing.Point(3, 127);
            this.v100kLabel.Name = "v100kLabel";
            this.v100kLabel.Size = new System.Drawing.Size(75, 20);
            this.v100kLabel.Text = "100,000";
            this.v100kLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // v10kLabel
            // 
            this.v10kLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.v10kLabel.ForeColor = System.Drawing.Color.White;
            this.v10kLabel.Location = new System.Drawing.Point(3, 167);
            this.v10kLabel.Name = "v10kLabel";
            this.v10kLabel.Size = new System.Drawing.Size(75, 20);
            this.v10kLabel.Text = "10,000";
            this.v10kLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // v1kLabel
            // 
            this.v1kLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.v1kLabel.ForeColor = System.Drawing.Color.White;
            this.v1kLabel.Location = new System.Drawing.Point(3, 207);
            this.v1kLabel.Name = "v1kLabel";
            this.v1kLabel.Size = new System.Drawing.Size(75, 20);
            this.v1kLabel.Text = "1,000";
            this.v1kLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // v100Label
            // 
            this.v100Label.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.v100Label.ForeColor = System.Drawing.Color.White;
            this.v100Label.Location = new System.Drawing.Point(3, 247);
            this.v100Label.Name = "v100Label";
            this.v100Label.Size = new System.Drawing.Size(75, 20);
            this.v100Label.Text = "100";
            this.v100Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // v10Label
            // 
            this.v10Label.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.v10Label.ForeColor = System.Drawing.Color.White;
            this.v10Label.Location = new System.Drawing.Point(3, 287);
            this.v10Label.Name = "v10Label";
            this.v10Label.Size = new System.Drawing.Size(75, 20);
            this.v10Label.Text = "10";
            this.v10Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // radio500Button
            // 
            this.radio500Button.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.radio500Button.ForeColor = System.Drawing.Color.White;
            this.radio500Button.Location = new System.Drawing.Point(187, 68);
            this.radio500Button.Name = "radio500Button";
            this.radio500Button.Size = new System.Drawing.Size(100, 20);
            this.radio500Button.TabIndex = 1;
            this.radio500Button.Text = "500";
            this.radio500Button.CheckedChanged += new System.EventHandler(this.radio500Button_CheckedChanged);
            // 
            // radio1000Button
            // 
            this.radio1000Button.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.radio1000Button.ForeColor = System.Drawing.Color.White;
            this.radio1000Button.Location = new System.Drawing.Point(293, 68);
            this.radio1000Button.Name = "radio1000Button";
            this.radio1000Button.Size = new System.Drawing.Size(100, 20);
            this.radio1000Button.TabIndex = 2;
            this.radio1000Button.Text = "1000";
            this.radio1000Button.CheckedChanged += new System.EventHandler(this.radio1000Button_CheckedChanged);
            // 
            // radio100Button
            // 
            this.radio100Button.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.radio100Button.ForeColor = System.Drawing.Color.White;
            this.radio100Button.Location = new System.Drawing.Point(81, 68);
            this.radio100Button.Name = "radio100Button";
            this.radio100Button.Size = new System.Drawing.Size(100, 20);
            this.radio100Button.TabIndex = 0;
            this.radio100Button.Text = "100";
            this.radio100Button.CheckedChanged += new System.EventHandler(this.radio100Button_CheckedChanged);
            // 
            // t500Label
            // 
            this.t500Label.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.t500Label.ForeColor = System.Drawing.Color.Red;
            this.t500Label.Location = new System.Drawing.Point(720, 219);
            this.t500Label.Name = "t500Label";
            this.t500Label.Size = new System.Drawing.Size(75, 20);
            this.t500Label.Text = "500";
            this.t500Label.Visible = false;
            // 
            // _fitFactorGraphButton
            // 
            this._fitFactorGraphButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this._fitFactorGraphButton.Location = new System.Drawing.Point(509, 340);
            this._fitFactorGraphButton.Name = "_fitFactorGraphButton";
            this._fitFactorGraphButton.Size = new System.Drawing.Size(210, 30);
            this._fitFactorGraphButton.TabIndex = 7;
            this._fitFactorGraphButton.TabStop = false;
            this._fitFactorGraphButton.Text = "Fit Factor";
            this._fitFactorGraphButton.Click += new System.EventHandler(this.fitFactorGraphButton_Click);
            // 
            // _ambientPCGraphButton
            // 
            this._ambientPCGraphButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this._ambientPCGraphButton.Location = new System.Drawing.Point(81, 340);
            this._ambientPCGraphButton.Name = "_ambientPCGraphButton";
            this._ambientPCGraphButton.Size = new System.Drawing.Size(210, 30);
            this._ambientPCGraphButton.TabIndex = 5;
            this._ambientPCGraphButton.TabStop = false;
            this._ambientPCGraphButton.Text = "Ambient Particle Count";
            this._ambientPCGraphButton.Click += new System.EventHandler(this.ambientPCGraphButton_Click);
            // 
            // _realtimePCGraphButton
            // 
            this._realtimePCGraphButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this._realtimePCGraphButton.Location = new System.Drawing.Point(295, 340);
            this._realtimePCGraphButton.Name = "_realtimePCGraphButton";
            this._realtimePCGraphButton.Size = new System.Drawing.Size(210, 30);
            this._realtimePCGraphButton.TabIndex = 6;
            this._realtimePCGraphButton.TabStop = false;
            this._realtimePCGraphButton.Text = "Realtime Particle Count";
            this._realtimePCGraphButton.Click += new System.EventHandler(this.realtimePCGraphButton_Click);
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "realTime";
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
            // ambientConcentLabel
            // 
            this.ambientConcentLabel.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.ambientConcentLabel.ForeColor = System.Drawing.Color.White;
            this.ambientConcentLabel.Location = new System.Drawing.Point(197, 400);
            this.ambientConcentLabel.Name = "ambientConcentLabel";
            this.ambientConcentLabel.Size = new System.Drawing.Size(200, 25);
            this.ambientConcentLabel.Text = "ambient_concent";
            // 
            // respiratorConcentLabel
            // 
            this.respiratorConcentLabel.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.respiratorConcentLabel.ForeColor = System.Drawing.Color.White;
            this.respiratorConcentLabel.Location = new System.Drawing.Point(197, 425);
            this.respiratorConcentLabel.Name = "respiratorConcentLabel";
            this.respiratorConcentLabel.Size = new System.Drawing.Size(200, 25);
            this.respiratorConcentLabel.Text = "respirator_concent";
            // 
            // ambientConcentValue
            // 
            this.ambientConcentValue.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.ambientConcentValue.ForeColor = System.Drawing.Color.White;
            this.ambientConcentValue.Location = new System.Drawing.Point(403, 400);
            this.ambientConcentValue.Name = "ambientConcentValue";
            this.ambientConcentValue.Size = new System.Drawing.Size(235, 25);
            this.ambientConcentValue.Text = "0";
            this.ambientConcentValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // respiratorConcentValue
            // 
            this.respiratorConcentValue.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.respiratorConcentValue.ForeColor = System.Drawing.Color.White;
            this.respiratorConcentValue.Location = new System.Drawing.Point(403, 425);
            this.respiratorConcentValue.Name = "respiratorConcentValue";
            this.respiratorConcentValue.Size = new System.Drawing.Size(235, 25);
            this.respiratorConcentValue.Text = "0";
            this.respiratorConcentValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // warningsLabel
            // 
            this.warningsLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.warningsLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.warningsLabel.ForeColor = System.Drawing.Color.Black;
            this.warningsLabel.Location = new System.Drawing.Point(15, 374);
            this.warningsLabel.Name = "warningsLabel";
            this.warningsLabel.Size = new System.Drawing.Size(770, 25);
            this.warningsLabel.Text = "warnings";
            this.warningsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.warningsLabel.Visible = false;
            // 
            // movingaverageCheckBox
            // 
            this.movingaverageCheckBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.movingaverageCheckBox.ForeColor = System.Drawing.Color.White;
            this.movingaverageCheckBox.Location = new System.Drawing.Point(509, 64);
            this.movingaverageCheckBox.Name = "movingaverageCheckBox";
            this.movingaverageCheckBox.Size = new System.Drawing.Size(211, 24);
            this.movingaverageCheckBox.TabIndex = 3;
            this.movingaverageCheckBox.Text = "moving average";
            this.movingaverageCheckBox.CheckStateChanged += new System.EventHandler(this.movingaverageCheckBox_CheckStateChanged);
            // 
            // __buttonRT
            // 
            this.__buttonRT.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.__buttonRT.Location = new System.Drawing.Point(745, 28);
            this.__buttonRT.Name = "__buttonRT";
            this.__buttonRT.Size = new System.Drawing.Size(52, 32);
            this.__buttonRT.TabIndex = 6;
            this.__buttonRT.Tag = "MFHiddenButton";
            this.__buttonRT.Text = "button1";
            this.__buttonRT.Click += new System.EventHandler(this.buttonRT_Click);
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
            // N95checkBox
            // 
            this.N95checkBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.N95checkBox.ForeColor = System.Drawing.Color.White;
            this.N95checkBox.Location = new System.Drawing.Point(509, 65);
            this.N95checkBox.Name = "N95checkBox";
            this.N95checkBox.Size = new System.Drawing.Size(211, 22);
            this.N95checkBox.TabIndex = 0;
            this.N95checkBox.Text = "N95 Enable";
            this.N95checkBox.Visible = false;
            this.N95checkBox.CheckStateChanged += new System.EventHandler(this.N95checkBox_CheckStateChanged);
            // 
            // Realtime
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.N95checkBox);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.__buttonRT);
            this.Controls.Add(this.movingaverageCheckBox);
            this.Controls.Add(this.warningsLabel);
            this.Controls.Add(this.respiratorConcentValue);
            this.Controls.Add(this.ambientConcentValue);
            this.Controls.Add(this.respiratorConcentLabel);
            this.Controls.Add(this.ambientConcentLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this._realtimePCGraphButton);
            this.Controls.Add(this._ambientPCGraphButton);
            this.Controls.Add(this._fitFactorGraphButton);
            this.Controls.Add(this.radio500Button);
            this.Controls.Add(this.t500Label);
            this.Controls.Add(this.radio1000Button);
            this.Controls.Add(this.radio100Button);
            this.Controls.Add(this.v10Label);
            this.Controls.Add(this.v100Label);
            this.Controls.Add(this.v1kLabel);
            this.Controls.Add(this.v10kLabel);
            this.Controls.Add(this.v100kLabel);
            this.Controls.Add(this.t100Label);
            this.Controls.Add(this.v1MLabel);
            this.Controls.Add(this.timerLabel);
            this.Controls.Add(this.__graph);
            this.Controls.Add(this.fitFactorConcentValue);
            this.Controls.Add(this.fitFactorConcentLabel);
            this.Controls.Add(this.t1kLabel);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this._startButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Realtime";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.Realtime_Activated);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button _startButton;
        private System.Windows.Forms.Button _exitButton;
        private System.Windows.Forms.Label fitFactorConcentLabel;
        private System.Windows.Forms.Label fitFactorConcentValue;
        private System.Windows.Forms.Panel __graph;
        private System.Windows.Forms.Label timerLabel;
        private System.Windows.Forms.Label v1MLabel;
        private System.Windows.Forms.Label t1kLabel;
        private System.Windows.Forms.Label t100Label;
        private System.Windows.Forms.Label v100kLabel;
        private System.Windows.Forms.Label v10kLabel;
        private System.Windows.Forms.Label v1kLabel;
        private System.Windows.Forms.Label v100Label;
        private System.Windows.Forms.Label v10Label;
        private System.Windows.Forms.RadioButton radio1000Button;
        private System.Windows.Forms.RadioButton radio100Button;
        private System.Windows.Forms.RadioButton radio500Button;
        private System.Windows.Forms.Label t500Label;
        private System.Windows.Forms.Button _fitFactorGraphButton;
        private System.Windows.Forms.Button _ambientPCGraphButton;
        private System.Windows.Forms.Button _realtimePCGraphButton;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label ambientConcentLabel;
        private System.Windows.Forms.Label respiratorConcentLabel;
        private System.Windows.Forms.Label ambientConcentValue;
        private System.Windows.Forms.Label respiratorConcentValue;
        private System.Windows.Forms.Label warningsLabel;
        private System.Windows.Forms.CheckBox movingaverageCheckBox;
        private System.Windows.Forms.Button __buttonRT;
        private System.Windows.Forms.Label DateTimelabel;
        private System.Windows.Forms.CheckBox N95checkBox;
    }
}
