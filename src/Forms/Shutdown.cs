/*
 * Asks the user to confirm a power-off. Yes shows a waiting message, hides both buttons and calls
 * ConfirmPowerOff on PowerTask.Instance. No, or the form losing focus before Yes was chosen, calls
 * CancelPowerOff and closes the form. After InitializeComponent has built the plain designer
 * buttons, the constructor wraps each in an MFRoundedButton, sets the texts from resources and
 * centres the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MaskFit.CustomControls;
using MaskFit.Properties;
using MaskFit.Tasks;

namespace MaskFit.Forms
{
	public class Shutdown : MaskFitForm
	{
		private System.ComponentModel.IContainer components;
        public MFRoundedButton yesButton;
        public MFRoundedButton noButton;
        /// <summary>
        /// Plain designer buttons; the public yesButton and noButton fields wrap these in
        /// MFRoundedButton objects.
        /// </summary>
        private System.Windows.Forms.Button _yesButton;
        private System.Windows.Forms.Button _noButton;
        private System.Windows.Forms.Label messageLabel;
        private bool powerOffConfirmed;
		public Shutdown()
		{
			// Must run first, because the lines below read and wrap the controls it creates.
			InitializeComponent();

            _yesButton.Text = Resources.BTN_Yes;
            this.yesButton = new MFRoundedButton(_yesButton, _yesButton.ForeColor);
			this.yesButton.Click += new System.EventHandler(this.yesButton_Click);
            _noButton.Text = Resources.BTN_No;
            this.noButton = new MFRoundedButton(_noButton, true);
            this.noButton.Click += new System.EventHandler(this.noButton_Click);
            messageLabel.Text = Resources.TEXT_ConfirmShutdown;
            FormUtils.SetupWindowCenter(this);
        }

        private void yesButton_Click(object sender, System.EventArgs e)
        {
            this.messageLabel.Text = Resources.TEXT_WaitShutdown;
            this.yesButton.Visible = false;
            this.noButton.Visible = false;
            // Setting this flag makes Shutdown_Deactivate return early, so losing focus afterwards
            // does not cancel the confirmed power-off.
            this.powerOffConfirmed = true;
            PowerTask.Instance.ConfirmPowerOff();
        }

        private void noButton_Click(object sender, System.EventArgs e)
        {
            CancelShutDown();
        }

        private void CancelShutDown() 
        {
            // No and focus loss both end here, so the power-off is cancelled before the dialog
            // closes.
            PowerTask.Instance.CancelPowerOff();
            this.Close();
        }

        /// <summary>
        /// Losing focus before confirming is treated like No: the power-off is cancelled and the form closes.
        /// </summary>
        private void Shutdown_Deactivate(object sender, System.EventArgs e)
        {
            if (this.powerOffConfirmed)
            {
                return;
            }
            CancelShutDown();
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this._yesButton = new System.Windows.Forms.Button();
            this._noButton = new System.Windows.Forms.Button();
            this.messageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // yesButton
            // 
            this._yesButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this._yesButton.ForeColor = System.Drawing.Color.Red;
            this._yesButton.Location = new System.Drawing.Point(20, 350);
            this._yesButton.Name = "_yesButton";
            this._yesButton.Size = new System.Drawing.Size(120, 35);
            this._yesButton.TabIndex = 20;
            this._yesButton.TabStop = false;
            this._yesButton.Text = "yes";
            this._yesButton.Click += new System.EventHandler(this.yesButton_Click);
            // 
            // noButton
            // 
            this._noButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this._noButton.Location = new System.Drawing.Point(500, 350);
            this._noButton.Name = "_noButton";
            this._noButton.Size = new System.Drawing.Size(120, 35);
            this._noButton.TabIndex = 20;
            this._noButton.TabStop = false;
            this._noButton.Text = "no";
            this._noButton.Click += new System.EventHandler(this.noButton_Click);
            // 
            // messageLabel
            // 
            this.messageLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.Location = new System.Drawing.Point(20, 30);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(600, 120);
            this.messageLabel.Text = "message";
            // 
            // Shutdown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(638, 400);
            this.ControlBox = false;
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this._yesButton);
            this.Controls.Add(this._noButton);
            this.Name = "Shutdown";
            this.Text = "Shutdown";
            this.Deactivate += new System.EventHandler(this.Shutdown_Deactivate);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
