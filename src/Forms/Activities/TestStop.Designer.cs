namespace MaskFit.Forms.Activities
{
    partial class TestStop
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.confirmLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this._stopButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // confirmLabel
            // 
            this.confirmLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.confirmLabel.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Bold);
            this.confirmLabel.Location = new System.Drawing.Point(0, 45);
            this.confirmLabel.Name = "confirmLabel";
            this.confirmLabel.Size = new System.Drawing.Size(640, 95);
            this.confirmLabel.Text = "confirm";
            this.confirmLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.White;
            this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.infoLabel.Location = new System.Drawing.Point(20, 145);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(600, 95);
            this.infoLabel.Text = "info";
            // 
            // stopButton
            // 
            this._stopButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._stopButton.Font = new System.Drawing.Font("Segoe UI", 18F);
            this._stopButton.Location = new System.Drawing.Point(3, 255);
            this._stopButton.Name = "_stopButton";
            this._stopButton.Size = new System.Drawing.Size(150, 56);
            this._stopButton.TabIndex = 1;
            this._stopButton.TabStop = false;
            this._stopButton.Text = "stop";
            this._stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // cancelButton
            // 
            this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 18F);
            this._cancelButton.Location = new System.Drawing.Point(485, 255);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(150, 56);
            this._cancelButton.TabIndex = 0;
            this._cancelButton.TabStop = false;
            this._cancelButton.Text = "cancel";
            this._cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // titleBarLabel
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(640, 25);
            this.titleBarLabel.Text = "label1";
            // TestStop
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(640, 315);
            this.AutoScroll = true;
            this.ControlBox = false;
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.confirmLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._stopButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TestStop";
            this.Text = "FitTestStop";
            this.Deactivate += new System.EventHandler(this.TestStop_Deactivate);
            this.ResumeLayout(false);

        }

        #endregion

        private MaskFit.CustomControls.MFRoundedButton stopButton;
        private MaskFit.CustomControls.MFRoundedButton cancelButton;
        private System.Windows.Forms.Label confirmLabel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Button _stopButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Label titleBarLabel;
    }
}
