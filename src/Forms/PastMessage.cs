/*
 * Shows a borderless dialog with a message, a checkbox and one visible button, and when that
 * button is used it stores the checkbox state in the device info's CalibrationDateFlg and saves
 * the settings. The constructor seeds CheckFlg from the stored flag, so closing without touching
 * the checkbox writes the same value back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.Models.Settings;
using MaskFit.CustomControls;
using MaskFit.Tasks;

namespace MaskFit.Forms {
	public class PastMessage : MaskFit.Forms.MaskFitForm {
		public string Message {
			get {
				return messageLabel.Text;
			}
			set {
				messageLabel.Text = value;
			}
		}


		MFRoundedButton yesButton;
		MFRoundedButton noButton;
		bool CheckFlg;

        private bool CheckBoxView;

        private System.ComponentModel.IContainer components;
        private Label messageLabel;
        private Button _yesButton;
        private Button _noButton;
        private CheckBox checkBox1;
        private Label titleBarLabel;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;

        /// <summary>
        /// Setting this also shows or hides checkBox1; until it is set, the checkbox keeps the
        /// visibility the designer gave it.
        /// </summary>
        public bool CheckBoxView_Value
        {
            get { return CheckBoxView; }
            set { CheckBoxView = value; checkBox1.Visible = CheckBoxView; }
        }

		public PastMessage() {
			InitializeComponent();
			titleBarLabel.Text = Properties.Resources.CAP_BrandName;
			// The designer has already attached Click handlers to both inner buttons; these
			// wrappers are built over those same buttons, and the designer texts are replaced here
			// by resource strings.
			yesButton = new MFRoundedButton(_yesButton, _yesButton.ForeColor);
			yesButton.Click += new EventHandler(yesButton_Click_1);
			_noButton.Text = Properties.Resources.BTN_OK;
			noButton = new MFRoundedButton(_noButton, true);
			noButton.Click += new EventHandler(noButton_Click);
			this.checkBox1.Text = Properties.Resources.TEXT_ShowAgain;
			// Only the OK button is visible, so in normal use the dialog closes through
			// noButton_Click, which saves.
			yesButton.Visible = false;
			FormUtils.SetupWindowCenter( this );

			var settings = Settings.Instance;
			var config = settings.DeviceInfo;

			// CheckFlg is seeded from the stored flag rather than from checkBox1, so the flag
			// stays as stored unless the user toggles the box.
			CheckFlg = config.CalibrationDateFlg;
		}

		#region Event Handlers
		/// <summary>
		/// Closes without saving, so a changed checkbox state is dropped on this path.
		/// </summary>
		void yesButton_Click_1( object sender, EventArgs e ) {
			this.Close();
		}

		private void noButton_Click(object sender, EventArgs e){

			//DeviceInfo.CalibrationDateFlgを変更するため取得01.14
			var settings = Settings.Instance;
			var globalSettings = settings.GlobalSettings;
			var config = settings.DeviceInfo;

			// Copies the local flag into the shared settings object before saving, so the value
			// lives on after the dialog closes.
			config.CalibrationDateFlg = CheckFlg;
			FormUtils.Save(settings, false);
			this.Close();
		}
		#endregion Event Handlers

		private void checkBox1_CheckStateChanged( object sender, EventArgs e ) {
			// CheckFlg always mirrors checkBox1.Checked; it is what noButton_Click saves.
			if (checkBox1.Checked){
				CheckFlg = true;
			}else{
				CheckFlg = false;
			}
		}

		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.messageLabel = new Label();
			this._yesButton = new Button();
			this._noButton = new Button();
			this.checkBox1 = new CheckBox();
			this.titleBarLabel = new Label();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.Font = new Font( "Segoe UI", 22F, FontStyle.Regular );
			this.messageLabel.ForeColor = Color.White;
			this.messageLabel.Location = new Point( 19, 31 );
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new Size( 600, 120 );
			this.messageLabel.Text = "message";
			// 
			// _yesButton
			// 
			this._yesButton.Font = new Font( "Segoe UI", 14F, FontStyle.Regular );
			this._yesButton.ForeColor = Color.Red;
			this._yesButton.Location = new Point( 19, 225 );
			this._yesButton.Name = "_yesButton";
			this._yesButton.Size = new Size( 120, 35 );
			this._yesButton.TabIndex = 1;
			this._yesButton.Text = "yes";
			this._yesButton.Click += new EventHandler( this.yesButton_Click_1 );
			// 
			// _noButton
			// 
			this._noButton.Font = new Font( "Segoe UI", 14F, FontStyle.Regular );
			this._noButton.Location = new Point( 499, 225 );
			this._noButton.Name = "_noButton";
			this._noButton.Size = new Size( 120, 35 );
			this._noButton.TabIndex = 2;
			this._noButton.Text = "no";
			this._noButton.Click += new EventHandler( this.noButton_Click );
			// 
			// checkBox1
			// 
			this.checkBox1.Font = new Font( "Segoe UI", 14F, FontStyle.Regular );
			this.checkBox1.ForeColor = Color.White;
			this.checkBox1.Location = new Point( 19, 172 );
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size( 458, 21 );
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "次から表示しない。";
			this.checkBox1.CheckStateChanged += new EventHandler( this.checkBox1_CheckStateChanged );
			// 
			// titleBarLabel
			// 
			this.titleBarLabel.BackColor = Color.FromArgb( 9, 147, 219 );
			this.titleBarLabel.Font = new Font( "Segoe UI", 12F, FontStyle.Regular );
			this.titleBarLabel.ForeColor = Color.White;
			this.titleBarLabel.Location = new Point( 0, 0 );
			this.titleBarLabel.Name = "titleBarLabel";
			this.titleBarLabel.Size = new Size( 637, 25 );
			this.titleBarLabel.Text = "label1";
			// 
			// label1
			// 
			this.label1.BackColor = Color.White;
			this.label1.Location = new Point( 0, 284 );
			this.label1.Name = "label1";
			this.label1.Size = new Size( 636, 2 );
			this.label1.Text = "label1";
			// 
			// label2
			// 
			this.label2.BackColor = Color.White;
			this.label2.Location = new Point( 0, 0 );
			this.label2.Name = "label2";
			this.label2.Size = new Size( 636, 2 );
			this.label2.Text = "label2";
			// 
			// label3
			// 
			this.label3.BackColor = Color.White;
			this.label3.Location = new Point( 636, 0 );
			this.label3.Name = "label3";
			this.label3.Size = new Size( 2, 285 );
			this.label3.Text = "label3";
			// 
			// label4
			// 
			this.label4.BackColor = Color.White;
			this.label4.Location = new Point( 0, 0 );
			this.label4.Name = "label4";
			this.label4.Size = new Size( 2, 284 );
			this.label4.Text = "label4";
			// 
			// PastMessage
			// 
			this.AutoScaleDimensions = new SizeF( 96F, 96F );
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.FromArgb( 0, 21, 58 );
			this.ClientSize = new Size( 638, 286 );
			this.ControlBox = false;
			this.Controls.Add( this.label4 );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.titleBarLabel );
			this.Controls.Add( this.checkBox1 );
			this.Controls.Add( this.messageLabel );
			this.Controls.Add( this._yesButton );
			this.Controls.Add( this._noButton );
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "PastMessage";
			this.Text = "PastMessage";
			this.ResumeLayout( false );
		}
	}
}
