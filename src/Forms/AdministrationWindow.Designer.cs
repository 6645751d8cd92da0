namespace MaskFit.Forms
{
    partial class AdministrationWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.activitiesTabLabel = new System.Windows.Forms.Label();
            this.__protocolButton = new System.Windows.Forms.Button();
            this.__respiratorsButton = new System.Windows.Forms.Button();
            this.__peopleButton = new System.Windows.Forms.Button();
            this.__fitTestReportsButton = new System.Windows.Forms.Button();
            this.__selectDatabaseButton = new System.Windows.Forms.Button();
            this.__toolboxButton = new System.Windows.Forms.Button();
            this.__backButton = new System.Windows.Forms.Button();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "label1";
            // 
            // activitiesTabLabel
            // 
            this.activitiesTabLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.activitiesTabLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.activitiesTabLabel.ForeColor = System.Drawing.Color.White;
            this.activitiesTabLabel.Location = new System.Drawing.Point(0, 0);
            this.activitiesTabLabel.Name = "activitiesTabLabel";
            this.activitiesTabLabel.Size = new System.Drawing.Size(800, 24);
            this.activitiesTabLabel.Text = "No Database Selected";
            this.activitiesTabLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // __protocolButton
            // 
            this.__protocolButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.__protocolButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.__protocolButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.__protocolButton.Location = new System.Drawing.Point(551, 60);
            this.__protocolButton.Name = "__protocolButton";
            this.__protocolButton.Size = new System.Drawing.Size(160, 160);
            this.__protocolButton.TabIndex = 12;
            this.__protocolButton.TabStop = false;
            this.__protocolButton.Tag = "MFButton";
            this.__protocolButton.Text = "Protocols";
            // 
            // __respiratorsButton
            // 
            this.__respiratorsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.__respiratorsButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.__respiratorsButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.__respiratorsButton.Location = new System.Drawing.Point(300, 60);
            this.__respiratorsButton.Name = "__respiratorsButton";
            this.__respiratorsButton.Size = new System.Drawing.Size(160, 160);
            this.__respiratorsButton.TabIndex = 12;
            this.__respiratorsButton.TabStop = false;
            this.__respiratorsButton.Tag = "MFButton";
            this.__respiratorsButton.Text = "Respirators";
            // 
            // __peopleButton
            // 
            this.__peopleButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.__peopleButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.__peopleButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.__peopleButton.Location = new System.Drawing.Point(60, 60);
            this.__peopleButton.Name = "__peopleButton";
            this.__peopleButton.Size = new System.Drawing.Size(160, 160);
            this.__peopleButton.TabIndex = 12;
            this.__peopleButton.TabStop = false;
            this.__peopleButton.Tag = "MFButton";
            this.__peopleButton.Text = "People";
            // 
            // __fitTestReportsButton
            // 
            this.__fitTestReportsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.__fitTestReportsButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.__fitTestReportsButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.__fitTestReportsButton.Location = new System.Drawing.Point(60, 260);
            this.__fitTestReportsButton.Name = "__fitTestReportsButton";
            this.__fitTestReportsButton.Size = new System.Drawing.Size(160, 160);
            this.__fitTestReportsButton.TabIndex = 12;
            this.__fitTestReportsButton.TabStop = false;
            this.__fitTestReportsButton.Tag = "MFButton";
            this.__fitTestReportsButton.Text = "Fit Test Reports";
            // 
            // __selectDatabaseButton
            // 
            this.__selectDatabaseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.__selectDatabaseButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.__selectDatabaseButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.__selectDatabaseButton.Location = new System.Drawing.Point(300, 260);
            this.__selectDatabaseButton.Name = "__selectDatabaseButton";
            this.__selectDatabaseButton.Size = new System.Drawing.Size(160, 160);
            this.__selectDatabaseButton.TabIndex = 12;
            this.__selectDatabaseButton.TabStop = false;
            this.__selectDatabaseButton.Tag = "MFButton";
            this.__selectDatabaseButton.Text = "Select database";
            // 
            // __toolboxButton
            // 
            this.__toolboxButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.__toolboxButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.__toolboxButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.__toolboxButton.Location = new System.Drawing.Point(551, 260);
            this.__toolboxButton.Name = "__toolboxButton";
            this.__toolboxButton.Size = new System.Drawing.Size(160, 160);
            this.__toolboxButton.TabIndex = 12;
            this.__toolboxButton.TabStop = false;
            this.__toolboxButton.Tag = "MFButton";
            this.__toolboxButton.Text = "Toolbox";
            // 
            // __backButton
            // 
            this.__backButton.Location = new System.Drawing.Point(720, 400);
            this.__backButton.Name = "__backButton";
            this.__backButton.Size = new System.Drawing.Size(80, 80);
            this.__backButton.TabIndex = 14;
            this.__backButton.Text = "back";
            // 
            // DateTimelabel
            // 
            this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.DateTimelabel.ForeColor = System.Drawing.Color.White;
            this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
            this.DateTimelabel.Name = "DateTimelabel";
            this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
            this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AdministrationWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.ClientSize = new System.Drawing.Size(657, 480);
            this.ControlBox = false;
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.__backButton);
            this.Controls.Add(this.__toolboxButton);
            this.Controls.Add(this.__protocolButton);
            this.Controls.Add(this.__respiratorsButton);
            this.Controls.Add(this.__peopleButton);
            this.Controls.Add(this.__fitTestReportsButton);
            this.Controls.Add(this.__selectDatabaseButton);
            this.Controls.Add(this.activitiesTabLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdministrationWindow";
            this.Text = "MainWindow";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label label1;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Label activitiesTabLabel;
        
        private System.Windows.Forms.Button __protocolButton;
        private System.Windows.Forms.Button __respiratorsButton;
        private System.Windows.Forms.Button __peopleButton;
        private System.Windows.Forms.Button __fitTestReportsButton;
        private System.Windows.Forms.Button __selectDatabaseButton;
        private System.Windows.Forms.Button __toolboxButton;
        private System.Windows.Forms.Button __backButton;
        
        private MaskFit.CustomControls.MFButton peopleButton;
        private MaskFit.CustomControls.MFButton respiratorsButton;
        private MaskFit.CustomControls.MFButton protocolButton;	
        private MaskFit.CustomControls.MFButton fitTestReportsButton;
        private MaskFit.CustomControls.MFButton selectDatabaseButton;
        private MaskFit.CustomControls.MFButton toolboxButton;
        private MaskFit.CustomControls.MFButton backButton;

        private MaskFit.Tasks.DateTimeTask _datetimetask;
        private System.Windows.Forms.Label DateTimelabel;
	}
}
