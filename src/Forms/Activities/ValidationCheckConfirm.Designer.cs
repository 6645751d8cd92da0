using System.Drawing;


using System.Windows.Forms;

namespace MaskFit.Forms.Activities
{
	partial class ValidationCheckConfirm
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


		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.DateTimelabel = new System.Windows.Forms.Label();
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
            this.titleBarLabel.Text = "caption";
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.messageLabel.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.messageLabel.Location = new System.Drawing.Point(0, 224);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(800, 32);
            this.messageLabel.Text = "label1";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yesButton
            // 
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.yesButton.ForeColor = System.Drawing.Color.Black;
            this.yesButton.Location = new System.Drawing.Point(70, 310);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(220, 100);
            this.yesButton.TabIndex = 10;
            this.yesButton.TabStop = false;
            this.yesButton.Text = "yes";
            // 
            // noButton
            // 
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.noButton.Location = new System.Drawing.Point(510, 310);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(220, 100);
            this.noButton.TabIndex = 10;
            this.noButton.TabStop = false;
            this.noButton.Text = "no";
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
            // ValidationCheckConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.noButton);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.titleBarLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidationCheckConfirm";
            this.Text = "ValidationCheckConfirm";
            this.ResumeLayout(false);
        }
        
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Button yesButton;
		private System.Windows.Forms.Button noButton;
        private System.Windows.Forms.Label DateTimelabel;

        private MaskFit.Tasks.DateTimeTask _datetimetask;
        #endregion
	}
}
