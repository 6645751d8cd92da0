/*
 * Full-screen form that loads Settings.Instance.PrinterSetup into a printer-type list, two margin
 * spinners and two report-format radio buttons, prints a test page and writes edits back on save.
 * After InitializeComponent, the designer buttons and spinners are wrapped in MFRoundedButton and
 * MFDecimalUpDown, and save reads the wrappers' values. Margins are stored as integers, 100 per
 * displayed inch. For two LocalId values they are shown through mmChg and saved back through
 * inchChg. Every edit handler sets a dirty flag that gates the exit confirmation, and a
 * DateTimeTask updates the header clock until exit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MaskFit.Common;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Models;
using MaskFit.Models.Configuration;
using MaskFit.Tasks;

namespace MaskFit.Forms.Setup
{
	public class Printer_Setup : Form
	{
		/// <summary>
		/// Applied on save for the two converting locales: 0.3 becomes 0.3 * 100 * 3.9370 = 118.11,
		/// stored as 118.
		/// </summary>
		private const decimal inchChg = 3.9370m;

		/// <summary>
		/// Applied on load for the same locales, after dividing the stored value by 100.
		/// </summary>
		private const decimal mmChg = 0.254m;

		private IContainer components;

		private Label printerTypeLabel;

		private ComboBox printerTypeComboBox;

		private System.Windows.Forms.NumericUpDown __topMarginUpDown;

		private System.Windows.Forms.NumericUpDown __leftMarginUpDown;

		private Label topMarginLabel;

		private Label leftMarginLabel;

		private Label reportFormatLabel;

		private RadioButton normalReportRadioButton;

		private RadioButton reportWithCardRadioButton;

		private Button _printTestButton;

		private Button _saveButton;

		private Button _exitButton;

		private Label topMarginUnitLabel;

		private Label leftMrginUnitLabel;

		private Label titleBarLabel;

		private Label DateTimelabel;

		private CustomControls.MFRoundedButton printTestButton;

		private CustomControls.MFRoundedButton saveButton;

		private CustomControls.MFRoundedButton exitButton;

		private CustomControls.MFDecimalUpDown topMarginUpDown;

		private CustomControls.MFDecimalUpDown leftMarginUpDown;

		private DateTimeTask _datetimetask;

		/// <summary>
		/// True after any edit since load or the last save; Exit asks before discarding when it is
		/// set.
		/// </summary>
		private bool _hasInputChanges;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The combo box holds one item and starts hidden with its label, the spinners are
		/// read-only with a 0.01 step, and the constructor replaces most texts with resource
		/// strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.printerTypeLabel = new Label();
			this.printerTypeComboBox = new ComboBox();
			this.__topMarginUpDown = new System.Windows.Forms.NumericUpDown();
			this.__leftMarginUpDown = new System.Windows.Forms.NumericUpDown();
			this.topMarginLabel = new Label();
			this.leftMarginLabel = new Label();
			this.reportFormatLabel = new Label();
			this.normalReportRadioButton = new RadioButton();
			this.reportWithCardRadioButton = new RadioButton();
			this._printTestButton = new Button();
			this._saveButton = new Button();
			this._exitButton = new Button();
			this.topMarginUnitLabel = new Label();
			this.leftMrginUnitLabel = new Label();
			this.titleBarLabel = new Label();
			this.DateTimelabel = new Label();
			base.SuspendLayout();
			//
			// printerTypeLabel
			//
			this.printerTypeLabel.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.printerTypeLabel.Location = new System.Drawing.Point(64, 27);
			this.printerTypeLabel.Name = "printerTypeLabel";
			this.printerTypeLabel.Size = new System.Drawing.Size(238, 29);
			this.printerTypeLabel.Text = "Printer_Type";
			this.printerTypeLabel.Visible = false;
			//
			// printerTypeComboBox
			//
			this.printerTypeComboBox.Font = new System.Drawing.Font("Tahoma", 14f, System.Drawing.FontStyle.Regular);
			this.printerTypeComboBox.Items.Add("HP PCL 3");
			this.printerTypeComboBox.Location = new System.Drawing.Point(319, 27);
			this.printerTypeComboBox.Name = "printerTypeComboBox";
			this.printerTypeComboBox.Size = new System.Drawing.Size(406, 29);
			this.printerTypeComboBox.TabIndex = 0;
			this.printerTypeComboBox.Visible = false;
			this.printerTypeComboBox.SelectedIndexChanged += new System.EventHandler(printerTypeComboBox_SelectedIndexChanged);
			//
			// __topMarginUpDown
			//
			this.__topMarginUpDown.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__topMarginUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
			this.__topMarginUpDown.Location = new System.Drawing.Point(319, 82);
			this.__topMarginUpDown.Name = "__topMarginUpDown";
			this.__topMarginUpDown.ReadOnly = true;
			this.__topMarginUpDown.Size = new System.Drawing.Size(179, 32);
			this.__topMarginUpDown.TabIndex = 1;
			this.__topMarginUpDown.TabStop = false;
			//
			// __leftMarginUpDown
			//
			this.__leftMarginUpDown.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.__leftMarginUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
			this.__leftMarginUpDown.Location = new System.Drawing.Point(319, 134);
			this.__leftMarginUpDown.Name = "__leftMarginUpDown";
			this.__leftMarginUpDown.ReadOnly = true;
			this.__leftMarginUpDown.Size = new System.Drawing.Size(179, 32);
			this.__leftMarginUpDown.TabIndex = 2;
			this.__leftMarginUpDown.TabStop = false;
			//
			// TopMarginLabel
			//
			this.topMarginLabel.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.topMarginLabel.ForeColor = System.Drawing.Color.White;
			this.topMarginLabel.Location = new System.Drawing.Point(64, 82);
			this.topMarginLabel.Name = "topMarginLabel";
			this.topMarginLabel.Size = new System.Drawing.Size(238, 24);
			this.topMarginLabel.Text = "Top_Margin";
			//
			// LeftMarginLabel
			//
			this.leftMarginLabel.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.leftMarginLabel.ForeColor = System.Drawing.Color.White;
			this.leftMarginLabel.Location = new System.Drawing.Point(64, 134);
			this.leftMarginLabel.Name = "leftMarginLabel";
			this.leftMarginLabel.Size = new System.Drawing.Size(238, 24);
			this.leftMarginLabel.Text = "Left_Margin";
			//
			// ReportFormatLabel
			//
			this.reportFormatLabel.Font = new System.Drawing.Font("Segoe UI", 15f, System.Drawing.FontStyle.Regular);
			this.reportFormatLabel.ForeColor = System.Drawing.Color.White;
			this.reportFormatLabel.Location = new System.Drawing.Point(64, 205);
			this.reportFormatLabel.Name = "reportFormatLabel";
			this.reportFormatLabel.Size = new System.Drawing.Size(238, 24);
			this.reportFormatLabel.Text = "Report_Format";
			//
			// NormalReportRadioButton
			//
			this.normalReportRadioButton.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular);
			this.normalReportRadioButton.ForeColor = System.Drawing.Color.White;
			this.normalReportRadioButton.Location = new System.Drawing.Point(64, 241);
			this.normalReportRadioButton.Name = "normalReportRadioButton";
			this.normalReportRadioButton.Size = new System.Drawing.Size(238, 20);
			this.normalReportRadioButton.TabIndex = 3;
			this.normalReportRadioButton.Text = "Normal_report";
			this.normalReportRadioButton.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
			//
			// ReportWithCardRadioButton
			//
			this.reportWithCardRadioButton.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular);
			this.reportWithCardRadioButton.ForeColor = System.Drawing.Color.White;
			this.reportWithCardRadioButton.Location = new System.Drawing.Point(64, 277);
			this.reportWithCardRadioButton.Name = "reportWithCardRadioButton";
			this.reportWithCardRadioButton.Size = new System.Drawing.Size(238, 20);
			this.reportWithCardRadioButton.TabIndex = 4;
			this.reportWithCardRadioButton.Text = "Report_with_card";
			this.reportWithCardRadioButton.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
			//
			// _printTestButton
			//
			this._printTestButton.Font = new System.Drawing.Font("Segoe UI", 18f, System.Drawing.FontStyle.Regular);
			this._printTestButton.Location = new System.Drawing.Point(647, 279);
			this._printTestButton.Name = "_printTestButton";
			this._printTestButton.Size = new System.Drawing.Size(150, 56);
			this._printTestButton.TabIndex = 30;
			this._printTestButton.TabStop = false;
			this._printTestButton.Text = "printtest";
			this._printTestButton.Click += new System.EventHandler(PrintTest_button_Click);
			//
			// _saveButton
			//
			this._saveButton.Font = new System.Drawing.Font("Segoe UI", 18f, System.Drawing.FontStyle.Regular);
			this._saveButton.Location = new System.Drawing.Point(647, 351);
			this._saveButton.Name = "_saveButton";
			this._saveButton.Size = new System.Drawing.Size(150, 56);
			this._saveButton.TabIndex = 30;
			this._saveButton.TabStop = false;
			this._saveButton.Text = "save";
			this._saveButton.Click += new System.EventHandler(Save_button_Click);
			//
			// _exitButton
			//
			this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18f, System.Drawing.FontStyle.Regular);
			this._exitButton.Location = new System.Drawing.Point(647, 420);
			this._exitButton.Name = "_exitButton";
			this._exitButton.Size = new System.Drawing.Size(150, 56);
			this._exitButton.TabIndex = 30;
			this._exitButton.TabStop = false;
			this._exitButton.Text = "exit";
			this._exitButton.Click += new System.EventHandler(Exit_button_Click);
			//
			// TopMarginUnitLabel
			//
			this.topMarginUnitLabel.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.topMarginUnitLabel.ForeColor = System.Drawing.Color.White;
			this.topMarginUnitLabel.Location = new System.Drawing.Point(525, 82);
			this.topMarginUnitLabel.Name = "topMarginUnitLabel";
			this.topMarginUnitLabel.Size = new System.Drawing.Size(100, 30);
			this.topMarginUnitLabel.Text = "inches";
			//
			// LeftMarginUnitLabel
			//
			this.leftMrginUnitLabel.Font = new System.Drawing.Font("Segoe UI", 14f, System.Drawing.FontStyle.Regular);
			this.leftMrginUnitLabel.ForeColor = System.Drawing.Color.White;
			this.leftMrginUnitLabel.Location = new System.Drawing.Point(525, 134);
			this.leftMrginUnitLabel.Name = "leftMrginUnitLabel";
			this.leftMrginUnitLabel.Size = new System.Drawing.Size(100, 30);
			this.leftMrginUnitLabel.Text = "inches";
			//
			// titleBarLabel
			//
			this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular);
			this.titleBarLabel.ForeColor = System.Drawing.Color.White;
			this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
			this.titleBarLabel.Name = "titleBarLabel";
			this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
			this.titleBarLabel.Text = "printerSetup";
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
			// Printer_Setup
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.DateTimelabel);
			this.Controls.Add(this.titleBarLabel);
			this.Controls.Add(this.leftMrginUnitLabel);
			this.Controls.Add(this.topMarginUnitLabel);
			this.Controls.Add(this.reportWithCardRadioButton);
			this.Controls.Add(this.normalReportRadioButton);
			this.Controls.Add(this.reportFormatLabel);
			this.Controls.Add(this.leftMarginLabel);
			this.Controls.Add(this.topMarginLabel);
			this.Controls.Add(this.__leftMarginUpDown);
			this.Controls.Add(this.__topMarginUpDown);
			this.Controls.Add(this.printerTypeComboBox);
			this.Controls.Add(this.printerTypeLabel);
			this.Controls.Add(this._printTestButton);
			this.Controls.Add(this._saveButton);
			this.Controls.Add(this._exitButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Printer_Setup";
			this.Text = "Printer_Setup";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			base.ResumeLayout(false);
		}

		public Printer_Setup()
		{
			this.InitializeComponent();
			Cursor.Show();
			// A wait cursor is shown while the settings load, then the cursor is hidden again at
			// the end.
			Cursor.Current = Cursors.WaitCursor;
			this.titleBarLabel.Text = global::MaskFit.Properties.Resources.PrinterSetup;
			this.printerTypeLabel.Text = global::MaskFit.Properties.Resources.printerType;
			this.topMarginLabel.Text = global::MaskFit.Properties.Resources.TopMargin;
			this.leftMarginLabel.Text = global::MaskFit.Properties.Resources.LeftMargin;
			this.reportFormatLabel.Text = global::MaskFit.Properties.Resources.ReportFormat;
			this._printTestButton.Text = global::MaskFit.Properties.Resources.BTN_PrintTest;
			this.printTestButton = new CustomControls.MFRoundedButton(this._printTestButton, true);
			this.printTestButton.Click += new EventHandler(this.PrintTest_button_Click);
			// Test printing depends on LPT1: opening at construction time and is not rechecked
			// later.
			this.printTestButton.Enabled = Printing.IsAvailable;
			this._saveButton.Text = global::MaskFit.Properties.Resources.BTN_Save;
			this.saveButton = new CustomControls.MFRoundedButton(this._saveButton, true);
			this.saveButton.Click += new EventHandler(this.Save_button_Click);
			this._exitButton.Text = global::MaskFit.Properties.Resources.BTN_Exit;
			this.exitButton = new CustomControls.MFRoundedButton(this._exitButton, true);
			this.exitButton.Click += new EventHandler(this.Exit_button_Click);
			// These three LocalId values shrink the test button font to 14 or 12 points.
			if (AppStatus.Current.LocalId == "1036")
			{
				this.printTestButton.Font = new System.Drawing.Font(this.printTestButton.Font.Name, 14f, System.Drawing.FontStyle.Regular);
			}
			else if (AppStatus.Current.LocalId == "3082")
			{
				this.printTestButton.Font = new System.Drawing.Font(this.printTestButton.Font.Name, 12f, System.Drawing.FontStyle.Regular);
			}
			else if (AppStatus.Current.LocalId == "1046")
			{
				this.printTestButton.Font = new System.Drawing.Font(this.printTestButton.Font.Name, 12f, System.Drawing.FontStyle.Regular);
			}
			this.normalReportRadioButton.Text = global::MaskFit.Properties.Resources.NormalReport;
			this.reportWithCardRadioButton.Text = global::MaskFit.Properties.Resources.reporWithCard;
			PrinterSetup ps = Settings.Instance.PrinterSetup;
			// A stored type that is not in the list leaves nothing selected, and Save then writes
			// null.
			this.printerTypeComboBox.SelectedItem = ps.PrinterType;
			// Any other index leaves both radios unchecked, so Save keeps the stored ReportFormat.
			if (ps.ReportFormatIndex == 0)
			{
				this.normalReportRadioButton.Checked = true;
			}
			else if (ps.ReportFormatIndex == 1)
			{
				this.reportWithCardRadioButton.Checked = true;
			}
			if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
			{
				this.topMarginUnitLabel.Text = global::MaskFit.Properties.Resources.PrinterMargin;
				this.leftMrginUnitLabel.Text = global::MaskFit.Properties.Resources.PrinterMargin;
			}
			this.topMarginUpDown = new CustomControls.MFDecimalUpDown(this.__topMarginUpDown);
			if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
			{
				// A zero margin is set directly.
				if (ps.TopMargin == 0)
				{
					this.topMarginUpDown.Value = 0m;
				}
				else
				{
					// Example: 50 gives 0.5 * 0.254 = 0.127, formatted as "0.1" in the current
					// culture and parsed back as 0.1.
					this.topMarginUpDown.Value = Decimal.Parse(((decimal)ps.TopMargin / 100m * mmChg).ToString("##0.#"));
				}
				this.topMarginUpDown.DecimalPlaces = 1;
				this.topMarginUpDown.Increment = new decimal(1, 0, 0, false, 1);
			}
			else
			{
				// Example: a stored 75 shows as 0.75 with a 0.01 step.
				this.topMarginUpDown.Value = (decimal)ps.TopMargin / 100m;
				this.topMarginUpDown.Increment = new decimal(1, 0, 0, false, 2);
			}
			// Subscribed only after the initial value is set, so loading does not mark the form
			// dirty.
			this.topMarginUpDown.ValueChanged += new CustomControls.ValueChangedEvent(this.upDown_ValueChanged);
			this.leftMarginUpDown = new CustomControls.MFDecimalUpDown(this.__leftMarginUpDown);
			if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
			{
				if (ps.LeftMargin == 0)
				{
					this.leftMarginUpDown.Value = 0m;
				}
				else
				{
					this.leftMarginUpDown.Value = Decimal.Parse(((decimal)ps.LeftMargin / 100m * mmChg).ToString("##0.#"));
				}
				this.leftMarginUpDown.DecimalPlaces = 1;
				this.leftMarginUpDown.Increment = new decimal(1, 0, 0, false, 1);
			}
			else
			{
				this.leftMarginUpDown.Value = (decimal)ps.LeftMargin / 100m;
				this.leftMarginUpDown.Increment = new decimal(1, 0, 0, false, 2);
			}
			this.leftMarginUpDown.ValueChanged += new CustomControls.ValueChangedEvent(this.upDown_ValueChanged);
			// Reset because setting Checked and SelectedItem above can raise the designer-wired
			// change handlers.
			this._hasInputChanges = false;
			this._datetimetask = new DateTimeTask();
			this._datetimetask.DateTimeTick += new DateTimeTickEventHandler(this.datetimetask_DateTimeTick);
			this._datetimetask.Start();
			FormUtils.setDisplayStartTime();
			Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}

		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			Settings settings = Settings.Instance;
			this.DateTimelabel.Text = e.DateTime;
		}

		/// <summary>
		/// Builds a FitTest from the "PrintTestData" object in Config. A failed print disables the
		/// button for the rest of this form's life.
		/// </summary>
		private void PrintTest_button_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}
			MaskFit.Models.Json.Object test = Config.Instance.JsonObject["PrintTestData"].ObjectValue;
			FitTest fitTest = new FitTest(test);
			if (!FormUtils.Print(fitTest, true, "Print Test"))
			{
				this.printTestButton.Enabled = false;
				this.printTestButton.Invalidate();
			}
		}

		/// <summary>
		/// Writes into the shared Settings.Instance, then persists it through FormUtils.Save.
		/// </summary>
		private void Save_button_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}
			Settings settings = Settings.Instance;
			if (this.printerTypeComboBox.SelectedIndex >= 0)
			{
				settings.PrinterSetup.PrinterType = (string)this.printerTypeComboBox.SelectedItem;
			}
			else
			{
				settings.PrinterSetup.PrinterType = null;
			}
			if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
			{
				// Rounded to the nearest integer: 0.1 gives 39.37, stored as 39.
				settings.PrinterSetup.TopMargin = (int)Math.Round(this.topMarginUpDown.Value * 100m * inchChg);
				settings.PrinterSetup.LeftMargin = (int)Math.Round(this.leftMarginUpDown.Value * 100m * inchChg);
			}
			else
			{
				// The cast truncates toward zero: 0.75 gives 75.
				settings.PrinterSetup.TopMargin = (int)(this.topMarginUpDown.Value * 100m);
				settings.PrinterSetup.LeftMargin = (int)(this.leftMarginUpDown.Value * 100m);
			}
			if (this.normalReportRadioButton.Checked)
			{
				settings.PrinterSetup.ReportFormat = "Normal report";
			}
			else if (this.reportWithCardRadioButton.Checked)
			{
				settings.PrinterSetup.ReportFormat = "Report with card";
			}
			FormUtils.Save(settings, true);
			this._hasInputChanges = false;
		}

		private void Exit_button_Click(object sender, EventArgs e)
		{
			// Closes only when the click is allowed and either nothing changed or the user
			// confirms discarding the changes; the clock task is stopped first.
			if (!FormUtils.IsDisableClick() && (!(this._hasInputChanges && !FormUtils.ConfirmDisposeChanges())))
			{
				this._datetimetask.Stop();
				this._datetimetask = null;
				this.Close();
			}
		}

		private void printerTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._hasInputChanges = true;
		}

		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			this._hasInputChanges = true;
		}

		private void upDown_ValueChanged(object sender, EventArgs e)
		{
			this._hasInputChanges = true;
		}

		protected override void OnClosed(System.EventArgs e)
		{
			// Resets the display start time on close, as the constructor does on open.
			FormUtils.setDisplayStartTime();
		}
	}
}
