/*
 * Builds the setup menu: a full-screen, borderless form whose designer-placed buttons are wrapped
 * in MFButton objects that carry the icon, localized text, colours and click handler. The
 * constructor shows the selected database's name in the top strip and starts a DateTimeTask whose
 * ticks write the clock label. Each click handler first asks FormUtils.IsDisableClick whether to
 * ignore the press. It then opens a modal setup dialog or, for touch-screen calibration, asks for
 * confirmation and calls the platform routine. The back button, and the communication dialog when
 * it returns OK, stop the clock task and close the menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;
using MaskFit.Tasks;
using Microsoft.WindowsCE.Forms;

namespace MaskFit.Forms
{
	public class SetupWindow : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Label activitiesTabLabel;
		/// <summary>
		/// Plain buttons positioned by InitializeComponent; the constructor hands each one to an
		/// MFButton, and click handlers are attached to the wrappers rather than to these buttons.
		/// </summary>
		private System.Windows.Forms.Button __backButton;
		private System.Windows.Forms.Button __settingsButton;
		private System.Windows.Forms.Button __touchScreenCalibrationButton;
		private System.Windows.Forms.Button __printerSetupButton;
		private System.Windows.Forms.Button __deviceInfoButton;
		private System.Windows.Forms.Button __dateAndTimeButton;
		private System.Windows.Forms.Button __communicationButton;
		private System.Windows.Forms.Label DateTimelabel;

		/// <summary>
		/// Wrappers built in the constructor around the matching double-underscore buttons; they
		/// hold the image, text, key and highlight colours and the click handler.
		/// </summary>
		private MFButton printerSetupButton;
		private MFButton communicationButton;
		private MFButton settingsButton;
		private MFButton dateAndTimeButton;
		private MFButton touchScreenCalibrationButton;
		private MFButton deviceInfoButton;
		private MFButton backButton;

		/// <summary>
		/// Source of the clock text for DateTimelabel; it is set to null right after Stop in both
		/// paths that close the menu.
		/// </summary>
		private DateTimeTask _datetimetask;

		/// <summary>
		/// Disposes the designer container, which owns inputPanel1, only when disposing is true;
		/// base.Dispose then releases the form itself.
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
		/// Designer layout: an 800-pixel-wide blue title strip with the clock label over its right
		/// end, and a grid of 160-pixel tiles at x 60, 320 and 580 on rows y 60 and 260, with
		/// Device Info 130 pixels tall. An 80x80 back button sits in the lower right corner. The
		/// tile texts set here are replaced by resource strings in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.activitiesTabLabel = new System.Windows.Forms.Label();
			this.__backButton = new System.Windows.Forms.Button();
			this.__settingsButton = new System.Windows.Forms.Button();
			this.__touchScreenCalibrationButton = new System.Windows.Forms.Button();
			this.__printerSetupButton = new System.Windows.Forms.Button();
			this.__deviceInfoButton = new System.Windows.Forms.Button();
			this.__dateAndTimeButton = new System.Windows.Forms.Button();
			this.__communicationButton = new System.Windows.Forms.Button();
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
			this.activitiesTabLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.activitiesTabLabel.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular);
			this.activitiesTabLabel.ForeColor = System.Drawing.Color.White;
			this.activitiesTabLabel.Location = new System.Drawing.Point(0, 0);
			this.activitiesTabLabel.Name = "activitiesTabLabel";
			this.activitiesTabLabel.Size = new System.Drawing.Size(800, 24);
			this.activitiesTabLabel.Text = "No Database Selected";
			this.activitiesTabLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// __backButton
			// 
			this.__backButton.Location = new System.Drawing.Point(720, 400);
			this.__backButton.Name = "__backButton";
			this.__backButton.Size = new System.Drawing.Size(80, 80);
			this.__backButton.TabIndex = 20;
			this.__backButton.TabStop = false;
			this.__backButton.Text = "back";
			// 
			// __settingsButton
			// 
			this.__settingsButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.__settingsButton.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__settingsButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.__settingsButton.Location = new System.Drawing.Point(580, 60);
			this.__settingsButton.Name = "__settingsButton";
			this.__settingsButton.Size = new System.Drawing.Size(160, 160);
			this.__settingsButton.TabIndex = 20;
			this.__settingsButton.TabStop = false;
			this.__settingsButton.Tag = "MFButton";
			this.__settingsButton.Text = "Settings";
			// 
			// __touchScreenCalibrationButton
			// 
			this.__touchScreenCalibrationButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.__touchScreenCalibrationButton.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__touchScreenCalibrationButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.__touchScreenCalibrationButton.Location = new System.Drawing.Point(320, 260);
			this.__touchScreenCalibrationButton.Name = "__touchScreenCalibrationButton";
			this.__touchScreenCalibrationButton.Size = new System.Drawing.Size(160, 160);
			this.__touchScreenCalibrationButton.TabIndex = 20;
			this.__touchScreenCalibrationButton.TabStop = false;
			this.__touchScreenCalibrationButton.Tag = "MFButton";
			this.__touchScreenCalibrationButton.Text = "Touch Screen";
			// 
			// __printerSetupButton
			// 
			this.__printerSetupButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.__printerSetupButton.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__printerSetupButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.__printerSetupButton.Location = new System.Drawing.Point(60, 60);
			this.__printerSetupButton.Name = "__printerSetupButton";
			this.__printerSetupButton.Size = new System.Drawing.Size(160, 160);
			this.__printerSetupButton.TabIndex = 20;
			this.__printerSetupButton.TabStop = false;
			this.__printerSetupButton.Tag = "MFButton";
			this.__printerSetupButton.Text = "Printer Setup";
			// 
			// __deviceInfoButton
			// 
			this.__deviceInfoButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.__deviceInfoButton.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__deviceInfoButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.__deviceInfoButton.Location = new System.Drawing.Point(580, 260);
			this.__deviceInfoButton.Name = "__deviceInfoButton";
			this.__deviceInfoButton.Size = new System.Drawing.Size(160, 130);
			this.__deviceInfoButton.TabIndex = 20;
			this.__deviceInfoButton.TabStop = false;
			this.__deviceInfoButton.Tag = "MFButton";
			this.__deviceInfoButton.Text = "Device Info";
			// 
			// __dateAndTimeButton
			// 
			this.__dateAndTimeButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.__dateAndTimeButton.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__dateAndTimeButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.__dateAndTimeButton.Location = new System.Drawing.Point(60, 260);
			this.__dateAndTimeButton.Name = "__dateAndTimeButton";
			this.__dateAndTimeButton.Size = new System.Drawing.Size(160, 160);
			this.__dateAndTimeButton.TabIndex = 20;
			this.__dateAndTimeButton.TabStop = false;
			this.__dateAndTimeButton.Tag = "MFButton";
			this.__dateAndTimeButton.Text = "Date and Time";
			// 
			// __communicationButton
			// 
			this.__communicationButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.__communicationButton.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__communicationButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.__communicationButton.Location = new System.Drawing.Point(320, 60);
			this.__communicationButton.Name = "__communicationButton";
			this.__communicationButton.Size = new System.Drawing.Size(160, 160);
			this.__communicationButton.TabIndex = 20;
			this.__communicationButton.TabStop = false;
			this.__communicationButton.Tag = "MFButton";
			this.__communicationButton.Text = "Communication";
			// 
			// DateTimelabel
			// 
			this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular);
			this.DateTimelabel.ForeColor = System.Drawing.Color.White;
			this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
			this.DateTimelabel.Name = "DateTimelabel";
			this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
			this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// SetupWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.ClientSize = new System.Drawing.Size(685, 480);
			this.ControlBox = false;
			this.Controls.Add(this.DateTimelabel);
			this.Controls.Add(this.__backButton);
			this.Controls.Add(this.__communicationButton);
			this.Controls.Add(this.__settingsButton);
			this.Controls.Add(this.__touchScreenCalibrationButton);
			this.Controls.Add(this.__printerSetupButton);
			this.Controls.Add(this.__deviceInfoButton);
			this.Controls.Add(this.__dateAndTimeButton);
			this.Controls.Add(this.activitiesTabLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupWindow";
			this.Text = "MainWindow";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		public SetupWindow()
		{
			InitializeComponent();

			// The cursor is shown as a wait cursor only while the buttons and clock are being set
			// up; it is reset and hidden again at the end of the constructor.
			Cursor.Show();
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Each block wraps one designer button, sets its icon and its localized resource text,
			// and attaches the click handler to the wrapper.
			this.printerSetupButton = new MFButton(this.__printerSetupButton);
			this.printerSetupButton.Image = global::MaskFit.Properties.Resources.MENU_PRNT;
			this.printerSetupButton.Text = global::MaskFit.Properties.Resources.PrinterSetup;
			this.printerSetupButton.KeyColor = MaskFit.Globals.IconKeyColor;
			this.printerSetupButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
			this.printerSetupButton.Click += new System.EventHandler(this.printerSetupButton_Click);

			this.communicationButton = new MFButton(this.__communicationButton);
			this.communicationButton.Image = global::MaskFit.Properties.Resources.MENU_Comunication;
			this.communicationButton.Text = global::MaskFit.Properties.Resources.Communication;
			this.communicationButton.KeyColor = MaskFit.Globals.IconKeyColor;
			this.communicationButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
            this.communicationButton.Click += new System.EventHandler(this.communicationButton_Click);

			this.settingsButton = new MFButton(this.__settingsButton);
			this.settingsButton.Image = global::MaskFit.Properties.Resources.MENU_SET;
			this.settingsButton.Text = global::MaskFit.Properties.Resources.Settings;
			this.settingsButton.KeyColor = MaskFit.Globals.IconKeyColor;
			this.settingsButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
            this.settingsButton.Click += new System.EventHandler(this.globalSettingsButton_Click);

			this.dateAndTimeButton = new MFButton(this.__dateAndTimeButton);
			this.dateAndTimeButton.Image = global::MaskFit.Properties.Resources.MENU_DATE;
			this.dateAndTimeButton.Text = global::MaskFit.Properties.Resources.TEXT_DateAndTime;
			this.dateAndTimeButton.KeyColor = MaskFit.Globals.IconKeyColor;
			this.dateAndTimeButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
            this.dateAndTimeButton.Click += new System.EventHandler(this.dateAndTimeButton_Click);

            this.touchScreenCalibrationButton = new MFButton(this.__touchScreenCalibrationButton);
            this.touchScreenCalibrationButton.Image = global::MaskFit.Properties.Resources.MENU_SCRN;
            this.touchScreenCalibrationButton.Text = global::MaskFit.Properties.Resources.TEXT_TouchScreenCalibration;
            this.touchScreenCalibrationButton.KeyColor = MaskFit.Globals.IconKeyColor;
            this.touchScreenCalibrationButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
            this.touchScreenCalibrationButton.Click += new System.EventHandler(this.touchScreenCalibrationButton_Click);

            this.deviceInfoButton = new MFButton(this.__deviceInfoButton);
            this.deviceInfoButton.Image = global::MaskFit.Properties.Resources.MENU_INFO;
            
            // Only three locale ids change the Device Info font size. The French id sets 14pt, the
            // same size the designer used, and the Spanish and Portuguese ids drop it to 10pt. Any
            // other locale leaves the font as the wrapper has it.
            if (AppStatus.Current.LocalId == "1036")
            {
                // fr
                this.deviceInfoButton.Font = new System.Drawing.Font(this.deviceInfoButton.Font.Name, 14f, System.Drawing.FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")
            {
                // es
                this.deviceInfoButton.Font = new System.Drawing.Font(this.deviceInfoButton.Font.Name, 10f, System.Drawing.FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")
            {
                // pt
                this.deviceInfoButton.Font = new System.Drawing.Font(this.deviceInfoButton.Font.Name, 10f, System.Drawing.FontStyle.Regular);
            }
            this.deviceInfoButton.Text = global::MaskFit.Properties.Resources.DeviceInfo;
            this.deviceInfoButton.KeyColor = MaskFit.Globals.IconKeyColor;
            this.deviceInfoButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
            this.deviceInfoButton.Click += new System.EventHandler(this.deviceInfoButton_Click);

			// Unlike the other wrappers, the back button is given no Text.
			this.backButton = new MFButton(this.__backButton);
			this.backButton.Image = global::MaskFit.Properties.Resources.MENU_Return;
			this.backButton.KeyColor = MaskFit.Globals.IconKeyColor;
			this.backButton.HighlightColor = MaskFit.Globals.MenuHighlightColor;
			this.backButton.Click += new System.EventHandler(this.backButton_Click);

            // The title strip starts with the currently selected database, or with the no-database
            // text when none is selected.
            Models.Database.Database database = AppStatus.Current.SelectedDatabase;
            this.updateDatabaseName(database);

			// Turns the soft input panel off.
			inputPanel1.Enabled = false;

			// The clock task runs for as long as the menu is open and is stopped before
			// each Close.
			this._datetimetask = new DateTimeTask();
			this._datetimetask.DateTimeTick += new DateTimeTickEventHandler(this.datetimetask_DateTimeTick);
			this._datetimetask.Start();

			// Also called from OnClosed, so the display start time is reset both when the menu
			// opens and when it closes.
			FormUtils.setDisplayStartTime();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
			Cursor.Hide();
		}

		/// <summary>
		/// Runs on each DateTimeTick and copies the already formatted time string into the clock
		/// label.
		/// </summary>
		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			DateTimelabel.Text = e.DateTime;
		}

		/// <summary>
		/// Sets the title strip text; a null database shows Resources.NoDatabaseSelected instead of
		/// a name.
		/// </summary>
		private void updateDatabaseName(Models.Database.Database newDatabase)
		{
			string dbName;
			if (newDatabase != null)
			{
				dbName = newDatabase.DatabaseName;
			}
			else
			{
				dbName = Resources.NoDatabaseSelected;
			}

            this.activitiesTabLabel.Text = dbName;
		}


		/// <summary>
		/// Opens printer setup as a modal dialog owned by this menu at (20, 25). Nothing happens if
		/// FormUtils.IsDisableClick returns true.
		/// </summary>
		private void printerSetupButton_Click(object sender, EventArgs e)
		{            
            if (FormUtils.IsDisableClick())
            {
				return;
			}

			MaskFit.Forms.Setup.Printer_Setup window = new MaskFit.Forms.Setup.Printer_Setup();
			window.Owner = this;
			window.Location = new Point(20, 25);
			window.ShowDialog();
		}

		/// <summary>
		/// Opens the PC tool setup dialog with no owner set. Only an OK result closes this menu,
		/// and it stops and releases the clock task before Close, as backButton_Click does; any
		/// other result returns to the menu.
		/// </summary>
		private void communicationButton_Click(object sender, EventArgs e)
		{
            if (FormUtils.IsDisableClick())
            {
				return;
			}

            MaskFit.Forms.Setup.PCToolSetup window = new MaskFit.Forms.Setup.PCToolSetup();
			window.ShowDialog();
			if (window.DialogResult == DialogResult.OK) {
				this._datetimetask.Stop();
				this._datetimetask = null;
				this.Close();
			}
		}

		/// <summary>
		/// The Settings tile opens the global settings dialog modally, owned by this menu at (20,
		/// 25), like printer setup.
		/// </summary>
		private void globalSettingsButton_Click(object sender, EventArgs e)
		{
            if (FormUtils.IsDisableClick())
            {
				return;
			}

			MaskFit.Forms.Setup.Global_Settings window = new MaskFit.Forms.Setup.Global_Settings();
			window.Owner = this;
			window.Location = new Point(20, 25);
			window.ShowDialog();
		}

		/// <summary>
		/// The date and time dialog is owned by this menu but keeps its own location.
		/// </summary>
		private void dateAndTimeButton_Click(object sender, EventArgs e)
		{
            if (FormUtils.IsDisableClick())
            {
				return;
			}
			MaskFit.Forms.Setup.Date_and_Time window = new MaskFit.Forms.Setup.Date_and_Time();
			window.Owner = this;
			window.ShowDialog();
		}

        /// <summary>
        /// Asks for confirmation with No as the default button. Only a Yes result starts
        /// PlatformAPI.TouchCalibrate; any other DialogResult returns without calibrating.
        /// </summary>
        private void touchScreenCalibrationButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }
            string title = MaskFit.Properties.Resources.CAP_BrandName;
            string message = MaskFit.Properties.Resources.MSG_TouchPanel;
            var result = MaskFit.Forms.Common.MessagePanel.Show(message, title, MaskFit.Forms.Common.MessagePanelButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

			if (result != DialogResult.Yes) {
					return;
			}

            PlatformAPI.TouchCalibrate();
        }

        /// <summary>
        /// Device info opens at (200, 25), further right than the other dialogs.
        /// </summary>
        private void deviceInfoButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }
            MaskFit.Forms.Setup.Device_Info window = new MaskFit.Forms.Setup.Device_Info();
            window.Owner = this;
            window.Location = new Point(200, 25);
            window.ShowDialog();
        }

		/// <summary>
		/// Stops the clock task and drops the reference before closing, in the same order as the
		/// communication path.
		/// </summary>
		private void backButton_Click(object sender, EventArgs e)
		{
            if (FormUtils.IsDisableClick())
            {
				return;
			}

			this._datetimetask.Stop();
            this._datetimetask = null;
            this.Close();
		}

		/// <summary>
		/// Resets the display start time on close, as the constructor does when the menu opens.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			FormUtils.setDisplayStartTime();
		}
	}
}
