/*
 * Shows the device information screen. On load it reads the manufacturer, manufacturing date,
 * serial number, last calibration date and PIC version from the SerialCommand singleton and
 * formats the dates with the configured display format. Dates saved in
 * Settings.Instance.DeviceInfo replace the device's calibration dates. Tapping the
 * calibration-date or due-date value label repeatedly opens a calendar, and each confirmed
 * selection is saved to settings at once, gated by changeFlg. A DateTimeTask started in Load
 * updates the clock label until Return stops it. Mode_Value must be set before the form loads,
 * because Load reads it once to choose the row layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Tasks;
using MaskFit.Common;
using MaskFit.Models.Settings;
using System.Globalization;

namespace MaskFit.Forms.Setup
{
    /// <summary>
    /// Device_Info form
    /// </summary>
    public class Device_Info : Form
    {
        /// <summary>
        /// Wraps the designer's __returnButton; Load creates it and gives it the return image and
        /// the Click handler.
        /// </summary>
        private MFButton returnButton;

        /// <summary>
        /// Calendar hosts built in Load inside panel1 and panel2. This one edits the calibration
        /// due date, and the next one edits the last calibration date.
        /// </summary>
        private MFDateText custumDateTextBox;
        private MFDateText custumCalibDateTextBox;
        /// <summary>
        /// Read once when the form is constructed; its ModelSel picks the logo in Load.
        /// </summary>
        private ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;
        /// <summary>
        /// Last date picked in the due-date calendar, as yyyy/MM/dd. It stays null until the first
        /// saved change.
        /// </summary>
        private string curretdate;
        /// <summary>
        /// Current due date: the device calibration date plus 365 days, the saved setting, or now.
        /// It seeds the calendar on the fifth tap.
        /// </summary>
        private DateTime setDate;
        /// <summary>
        /// Defaults to false, so DateChanged events raised before a calendar is opened are not
        /// saved. The tap handlers clear it while they set the selection in code and set it again
        /// afterwards, so every later user selection is saved.
        /// </summary>
        private bool changeFlg;
        private string Calibcurretdate;
        /// <summary>
        /// Current last calibration date, seeded like setDate and used to preselect the calibration
        /// calendar.
        /// </summary>
        private DateTime CalibsetDate;
        private DateTimeTask _datetimetask;
        /// <summary>
        /// Taps on the due-date label since it last closed: 5 opens the calendar and 6 closes it
        /// and resets the count.
        /// </summary>
        int TapCnt;
        /// <summary>
        /// Taps on the calibration-date label: 10 opens its calendar and 11 closes it and resets
        /// the count.
        /// </summary>
        int CalibTapCnt;

        private bool MaintenanceMode = false;   //true:管理者モード表示　false:一般

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button __returnButton;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label manufacturerLabel;
        private System.Windows.Forms.Label manufacturerValueLabel;
        private System.Windows.Forms.Label manufacturingDateValueLabel;
        private System.Windows.Forms.Label manufacturingDateLabel;
        private System.Windows.Forms.Label serialNumberValueLabel;
        private System.Windows.Forms.Label serialNumberLabel;
        private System.Windows.Forms.Label calibrationDateValueLabel;
        private System.Windows.Forms.Label calibrationDateLabel;
        private System.Windows.Forms.Label calibrationDueValueLabel_Old;
        private System.Windows.Forms.Label calibrationDueLabel;
        private System.Windows.Forms.Label firmVersionValueLabel;
        private System.Windows.Forms.Label firmVersionLabel;
        private System.Windows.Forms.Label picVersionValueLabel;
        private System.Windows.Forms.Label picVersionLabel;
        private System.Windows.Forms.Label learnLabel;
        private System.Windows.Forms.Label DateTimelabel;
        private LabelControl calibrationDueValueLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private LabelControl calibrationValueLabel;

        /// <summary>
        /// Only Load reads MaintenanceMode, so setting this after the form has loaded does not
        /// change the layout.
        /// </summary>
        public bool Mode_Value
        {
            get
            {
                return this.MaintenanceMode;
            }
            set
            {
                this.MaintenanceMode = value;

            }
        }

        public  Device_Info()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Device_Info_Load(object sender, EventArgs e)
        {
            // Set title
            this.titleBarLabel.Text = Properties.Resources.DeviceInfo;
            // Set picture box
            if (AF9Model.ModelSel == true)
            {
                this.pictureBox.Image = Properties.Resources.Logo_N95;
            }
            else {
                this.pictureBox.Image = Properties.Resources.Logo;
            }

            this.manufacturerLabel.Text = Properties.Resources.Manufacturer;
            this.manufacturingDateLabel.Text = Properties.Resources.HEAD_MfgDate;
            this.serialNumberLabel.Text = Properties.Resources.SerialNumber;
            this.calibrationDateLabel.Text = Properties.Resources.HEAD_LastCalibrationDate;
            this.calibrationDueLabel.Text = Properties.Resources.HEAD_CalibrationDueDate;
            this.firmVersionLabel.Text = Properties.Resources.HEAD_AppRev;
            this.picVersionLabel.Text = Properties.Resources.PICVersion;
            // Set return button
            this.returnButton = new MFButton(this.__returnButton);
            this.returnButton.Image = Properties.Resources.MENU_Return;
            this.returnButton.Click += new System.EventHandler(this.Return_button_Click);

            this.learnLabel.Text = Properties.Resources.MSG_LearnMore;
            // Customize DateTimePicker
            this.custumDateTextBox = new MFDateText(panel1);
            // DateChanged saves the picked date, and LostFocus hides the calendar.
            custumDateTextBox.cal.DateChanged += new System.Windows.Forms.DateRangeEventHandler(cal_DateChanged);
            this.custumDateTextBox.cal.LostFocus += new EventHandler(cal_LostFocus);
            // Each date control is sized to the calendar it hosts.
            this.custumDateTextBox.Size = this.custumDateTextBox.cal.Size;
            this.custumCalibDateTextBox = new MFDateText(panel2);
            this.custumCalibDateTextBox.cal.DateChanged += new System.Windows.Forms.DateRangeEventHandler(cal_CalibDateChanged);
            this.custumCalibDateTextBox.cal.LostFocus += new EventHandler(cal_CalibLostFocus);
            this.custumCalibDateTextBox.Size = this.custumCalibDateTextBox.cal.Size;
            // Set contents
            SerialCommand serialcommand = SerialCommand.Instance;
            DeviceInfo deviceinfo = Settings.Instance.DeviceInfo;
            // Device dates are first rewritten with slashes, which matches the yyyy/MM/dd entry.
            // InvariantInfo makes '/' a literal slash regardless of the current culture.
            string[] strformot = {"MM/dd/yyyy","dd/MM/yyyy","yyyy/MM/dd",
                                     "MMM dd,yyyy", "dd MMM yyyy", "dd-MM-yyyy","MM-dd-yyyy","M/d/yyyy","d/M/yyyy","d-M-yyyy","M-d-yyyy","yyyy/M/d","yyyy/d/M"
                                  };
            // Manufacturere
            this.manufacturerValueLabel.Text = serialcommand.GetManufacturere();

            // Manufacturing date
            string manfacturerdate = serialcommand.GetManufacturingDate();
            // The device is expected to return eight digits in yyyyMMdd order, cut here into
            // yyyy/MM/dd. Any other length leaves the label blank instead of parsing.
            if (manfacturerdate.Length == 8)
            {
                manfacturerdate = manfacturerdate.Substring(0, 4) + "/" + manfacturerdate.Substring(4, 2) + "/" + manfacturerdate.Substring(6, 2);

                this.manufacturingDateValueLabel.Text = DateTime.ParseExact(manfacturerdate, strformot, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault).Date.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));
            }
            else
            {
                this.manufacturingDateValueLabel.Text = "";
            }

            // Serial number
            string serialnumber = serialcommand.GetSerialNumber();
            try
            {
                // Parsing as a number and formatting with # digits drops leading zeros and rounds
                // away any fraction, so "0012345" shows as "12345". Text that is not a number
                // lands in the catch and is shown as received.
                this.serialNumberValueLabel.Text = Double.Parse(serialnumber).ToString("#######");
            }
            catch
            {
                this.serialNumberValueLabel.Text = serialnumber;
            }

            // Calibration date
            string calidate = serialcommand.GetLastCalibrationDate();
            if (calidate.Length == 8)
            {
                calidate = calidate.Substring(0, 4) + "/" + calidate.Substring(4, 2) + "/" + calidate.Substring(6, 2);

                this.calibrationValueLabel.Label_Value = DateTime.ParseExact(calidate, strformot, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault).Date.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));

                // DateTime.Parse reads the slashed string with the current culture, unlike the
                // ParseExact call above.
                CalibsetDate = DateTime.Parse(calidate);
                try
                {
                    // A saved calibration date replaces the device value. It was written with
                    // DateTime.ToString(), which puts the time after the first space, so only the
                    // text before that space is parsed with the format Utils.DateFormat reports. A
                    // missing space or a parse failure ends in the empty catch.
                    if (deviceinfo.CalibrationDate != "")
                    {
                        //取得した日付からフォーマットを取得
                        string dtformat = Utils.DateFormat(deviceinfo.CalibrationDate);
                        this.calibrationValueLabel.Label_Value = DateTime.ParseExact(deviceinfo.CalibrationDate.Substring(0, deviceinfo.CalibrationDate.IndexOf(" ")), dtformat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault).Date.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));
                        CalibsetDate = DateTime.Parse(deviceinfo.CalibrationDate);

 
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Without a device calibration date, the calendar opens on today.
                this.calibrationDateValueLabel.Text = "";
                CalibsetDate = DateTime.Now;
            }


            // Calibration due
            string dueDateFormat;

            // calibrationDateValueLabel is cleared only in the else branch above and otherwise
            // keeps its designer text. This branch therefore runs exactly when the device gave an
            // eight-character date, and calidate then holds its slashed form.
            if (this.calibrationDateValueLabel.Text != "")
            {

                // Adds 365 days rather than a calendar year, so a span containing 29 February ends
                // one day before the anniversary.
                this.calibrationDueValueLabel.Label_Value = DateTime.ParseExact(calidate, strformot, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault).AddDays(365).Date.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));

                setDate = DateTime.Parse(calidate).AddDays(365);

                
                try
                {
                    // A due date saved by cal_DateChanged replaces the computed one. It is parsed
                    // the same way, cutting at the first space, and on failure the computed value
                    // remains.
                    if (deviceinfo.CalibrationDueDate != "")
                    {
                        //日付型を取得
                        dueDateFormat = Utils.DateFormat(deviceinfo.CalibrationDueDate);

                        this.calibrationDueValueLabel.Label_Value = DateTime.ParseExact(deviceinfo.CalibrationDueDate.Substring(0, deviceinfo.CalibrationDueDate.IndexOf(" ")), dueDateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault).Date.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));

                        setDate = DateTime.ParseExact(deviceinfo.CalibrationDueDate.Substring(0, deviceinfo.CalibrationDueDate.IndexOf(" ")), dueDateFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault);
                    }
                }
                catch
                {
                }

            }
            else
            {
                this.calibrationDueValueLabel.Label_Value = "";
                // With no calibration date there is no due date, so the calendar opens on now.
                setDate = DateTime.Now;
            }

            // Firm version
            if(AF9Model.ModelSel == true)
            {
                this.firmVersionValueLabel.Text = "Version 2.1.0";
            }
            else
            {
                this.firmVersionValueLabel.Text = "Version 2.1.0";
            }
            // PIC version
            this.picVersionValueLabel.Text = serialcommand.GetPicVersion();
			// In general mode the rows shift up by one slot: serial number onto the
			// manufacturing-date row, due date onto the serial row, app revision onto the
			// calibration-date row and PIC version onto the due row. BringToFront draws them over
			// the labels still placed there.
			if(!MaintenanceMode)
			{
                this.serialNumberLabel.Location = new Point(121,226);
                this.serialNumberValueLabel.Location = new Point(283, 226);
                this.serialNumberLabel.BringToFront();
                this.serialNumberValueLabel.BringToFront();
                this.calibrationDueLabel.Location = new Point(17, 260);
                this.calibrationDueValueLabel.Location = new Point(283, 260);
                this.calibrationDueLabel.BringToFront();
                this.calibrationDueValueLabel.BringToFront();
                this.firmVersionLabel.Location = new Point(67, 294);
                this.firmVersionValueLabel.Location = new Point(283, 294);
                this.firmVersionLabel.BringToFront();
                this.firmVersionValueLabel.BringToFront();
                this.picVersionLabel.Location = new Point(121, 328);
                this.picVersionValueLabel.Location = new Point(283, 328);
                this.picVersionLabel.BringToFront();
                this.picVersionValueLabel.BringToFront();
                this.custumDateTextBox.Location = new Point(286, 35);              
            }
            // Each tick writes the formatted time into the title bar. Return_button_Click stops
            // the task.
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            _datetimetask.Start();
            FormUtils.setDisplayStartTime();
            // Counters start at zero, so the first calendar needs the full number of taps.
            TapCnt = 0;
            CalibTapCnt = 0;
        }

        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            this.DateTimelabel.Text = e.DateTime;
        }

           
        /// <summary>
        /// Return button's click event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Return_button_Click(object sender, EventArgs e)
        {
            // While FormUtils reports clicks disabled, the form stays open and the clock keeps
            // running.
            if (FormUtils.IsDisableClick())
            {
                return;
            }
            // Stopped before Close so no further tick writes to a closing form's label.
            _datetimetask.Stop();
            _datetimetask = null;
            this.Close();
        }
        /// <summary>
        /// Hides the due-date host and calendar together, and resets TapCnt so reopening needs five
        /// taps again.
        /// </summary>
        private void cal_LostFocus(object sender, EventArgs e)
        {
             //すでにカレンダーがフォーカスを取得している場合は何もしない。
            if (this.custumDateTextBox.cal.Focused){return;}
            this.custumDateTextBox.cal.Visible = false;
            this.custumDateTextBox.Visible = false;
            this.TapCnt = 0;
        }
        /// <summary>
        /// Same as cal_LostFocus for the calibration calendar, resetting CalibTapCnt so ten taps
        /// are needed again.
        /// </summary>
        private void cal_CalibLostFocus(object sender, EventArgs e)
        {
            //すでにカレンダーがフォーカスを取得している場合は何もしない。
            if (this.custumCalibDateTextBox.cal.Focused) { return; }
            this.custumCalibDateTextBox.cal.Visible = false;
            this.custumCalibDateTextBox.Visible = false;
            this.CalibTapCnt = 0;
        }
        /// <summary>
        /// Runs on every selection change while changeFlg is true and persists immediately.
        /// CalibrationDueDate is stored with DateTime.ToString() in the current culture, which Load
        /// later cuts at the first space. CalibrationDateFlg is cleared on each save.
        /// </summary>
        private void cal_DateChanged(object sender, DateRangeEventArgs e)
        {
            if (!changeFlg) { return; }

            curretdate = curretdate == null ? setDate.ToString("yyyy/MM/dd") : curretdate;

            string wDate = this.custumDateTextBox.cal.SelectionStart.ToString("yyyy/MM/dd");


            setDate = this.custumDateTextBox.cal.SelectionStart;
            this.calibrationDueValueLabel.Label_Value = setDate.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));

            Settings setting = Settings.Instance;
            DeviceInfo deviceinfo = setting.DeviceInfo;

            //date event
            deviceinfo.CalibrationDueDate = setDate.ToString();
            deviceinfo.CalibrationDateFlg = false;
            FormUtils.Save(setting,false);

            curretdate = wDate;
        }

        /// <summary>
        /// Mirrors cal_DateChanged for the last calibration date: it updates CalibsetDate and the
        /// label, then saves CalibrationDate through FormUtils.Save.
        /// </summary>
        private void cal_CalibDateChanged(object sender, DateRangeEventArgs e)
        {

            if (!changeFlg) { return; }

            Calibcurretdate = Calibcurretdate == null ? setDate.ToString("yyyy/MM/dd") : Calibcurretdate;

            string wDate = this.custumCalibDateTextBox.cal.SelectionStart.ToString("yyyy/MM/dd");

            CalibsetDate = this.custumCalibDateTextBox.cal.SelectionStart;

            this.calibrationValueLabel.Label_Value = CalibsetDate.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));

            Settings setting = Settings.Instance;
            DeviceInfo deviceinfo = setting.DeviceInfo;

            //date event
            deviceinfo.CalibrationDate = CalibsetDate.ToString();
            deviceinfo.CalibrationDateFlg = false;
            FormUtils.Save(setting,false);

            Calibcurretdate = wDate;
        }

        /// <summary>
        /// Resets the display start time on close, as Load does when the form opens.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Wired to calibrationDueValueLabel in InitializeComponent. Taps 1 to 4 only hide the
        /// calibration calendar. Tap 5 preselects setDate and shows this calendar. Tap 6 hides it
        /// and sets the count back to 0, so the next tap counts as 1 again.
        /// </summary>
        private void labelControl1_Click_1(object sender, EventArgs e)
        {
            TapCnt += 1;
            if (TapCnt == 5)
            {
                // setDate is formatted with the pattern Utils.DateFormat reports for its own text
                // and parsed back. changeFlg is false during the assignments so the resulting
                // DateChanged does not save.
                string dtformat = Utils.DateFormat(setDate.ToString());

                changeFlg = false;
                this.custumDateTextBox.cal.SelectionStart = DateTime.Parse(setDate.ToString(dtformat));
                this.custumDateTextBox.cal.SelectionEnd = DateTime.Parse(setDate.ToString(dtformat));
                changeFlg = true;
                this.custumDateTextBox.Visible = true;
                this.custumDateTextBox.cal.Visible = true;
                this.custumDateTextBox.BringToFront();
            }
            else if (TapCnt == 6)
            {
                this.custumDateTextBox.Visible = false;
                this.custumDateTextBox.cal.Visible = false;
                TapCnt = 0;
            }
            else
            {
                this.custumCalibDateTextBox.Visible = false;
                this.custumCalibDateTextBox.cal.Visible = false;
            }

        }
        /// <summary>
        /// Same scheme as labelControl1_Click_1, but tap 10 opens the calibration calendar
        /// preselected with CalibsetDate and tap 11 closes it. Taps 1 to 9 hide the due-date
        /// calendar.
        /// </summary>
        private void calibrationValueLabel_Click(object sender, EventArgs e)
        {
            CalibTapCnt += 1;
            if (CalibTapCnt == 10)
            {
                string dtformat = Utils.DateFormat(CalibsetDate.ToString());

                changeFlg = false;
                this.custumCalibDateTextBox.cal.SelectionStart = DateTime.Parse(CalibsetDate.ToString(dtformat));
                this.custumCalibDateTextBox.cal.SelectionEnd = DateTime.Parse(CalibsetDate.ToString(dtformat));
                changeFlg = true;
                this.custumCalibDateTextBox.Visible = true;
                this.custumCalibDateTextBox.cal.Visible = true;
                this.custumCalibDateTextBox.BringToFront();
            }
            else if (CalibTapCnt == 11)
            {
                this.custumCalibDateTextBox.Visible = false;
                this.custumCalibDateTextBox.cal.Visible = false;
                CalibTapCnt = 0;
            }
            else
            {
                this.custumDateTextBox.Visible = false;
                this.custumDateTextBox.cal.Visible = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null here and only
            // base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. calibrationValueLabel and calibrationDueValueLabel sit at the
        /// same positions as calibrationDateValueLabel and the hidden calibrationDueValueLabel_Old,
        /// and they carry the tap handlers. Both calendar panels start hidden. Load relabels the
        /// controls from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.__returnButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.manufacturerLabel = new System.Windows.Forms.Label();
            this.manufacturerValueLabel = new System.Windows.Forms.Label();
            this.manufacturingDateValueLabel = new System.Windows.Forms.Label();
            this.manufacturingDateLabel = new System.Windows.Forms.Label();
            this.serialNumberValueLabel = new System.Windows.Forms.Label();
            this.serialNumberLabel = new System.Windows.Forms.Label();
            this.calibrationDateValueLabel = new System.Windows.Forms.Label();
            this.calibrationDateLabel = new System.Windows.Forms.Label();
            this.calibrationDueValueLabel_Old = new System.Windows.Forms.Label();
            this.calibrationDueLabel = new System.Windows.Forms.Label();
            this.firmVersionValueLabel = new System.Windows.Forms.Label();
            this.firmVersionLabel = new System.Windows.Forms.Label();
            this.picVersionValueLabel = new System.Windows.Forms.Label();
            this.picVersionLabel = new System.Windows.Forms.Label();
            this.learnLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.calibrationValueLabel = new LabelControl();
            this.calibrationDueValueLabel = new LabelControl();
            this.SuspendLayout();
            // 
            // __returnButton
            // 
            this.__returnButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.__returnButton.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.__returnButton.Location = new System.Drawing.Point(720, 400);
            this.__returnButton.Name = "__returnButton";
            this.__returnButton.Size = new System.Drawing.Size(80, 80);
            this.__returnButton.TabIndex = 20;
            this.__returnButton.TabStop = false;
            this.__returnButton.Text = "return";
            this.__returnButton.Click += new System.EventHandler(this.Return_button_Click);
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
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(95, 30);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(600, 150);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // manufacturerLabel
            // 
            this.manufacturerLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.manufacturerLabel.ForeColor = System.Drawing.Color.White;
            this.manufacturerLabel.Location = new System.Drawing.Point(121, 192);
            this.manufacturerLabel.Name = "manufacturerLabel";
            this.manufacturerLabel.Size = new System.Drawing.Size(156, 25);
            this.manufacturerLabel.Text = "manufacturer";
            this.manufacturerLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // manufacturerValueLabel
            // 
            this.manufacturerValueLabel.BackColor = System.Drawing.Color.White;
            this.manufacturerValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.manufacturerValueLabel.Location = new System.Drawing.Point(283, 192);
            this.manufacturerValueLabel.Name = "manufacturerValueLabel";
            this.manufacturerValueLabel.Size = new System.Drawing.Size(411, 25);
            this.manufacturerValueLabel.Text = "label2";
            // 
            // manufacturingDateValueLabel
            // 
            this.manufacturingDateValueLabel.BackColor = System.Drawing.Color.White;
            this.manufacturingDateValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.manufacturingDateValueLabel.Location = new System.Drawing.Point(283, 226);
            this.manufacturingDateValueLabel.Name = "manufacturingDateValueLabel";
            this.manufacturingDateValueLabel.Size = new System.Drawing.Size(411, 25);
            this.manufacturingDateValueLabel.Text = "label3";
            // 
            // manufacturingDateLabel
            // 
            this.manufacturingDateLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.manufacturingDateLabel.ForeColor = System.Drawing.Color.White;
            this.manufacturingDateLabel.Location = new System.Drawing.Point(121, 226);
            this.manufacturingDateLabel.Name = "manufacturingDateLabel";
            this.manufacturingDateLabel.Size = new System.Drawing.Size(156, 25);
            this.manufacturingDateLabel.Text = "manufacturingDate";
            this.manufacturingDateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // serialNumberValueLabel
            // 
            this.serialNumberValueLabel.BackColor = System.Drawing.Color.White;
            this.serialNumberValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.serialNumberValueLabel.Location = new System.Drawing.Point(283, 260);
            this.serialNumberValueLabel.Name = "serialNumberValueLabel";
            this.serialNumberValueLabel.Size = new System.Drawing.Size(411, 25);
            this.serialNumberValueLabel.Text = "label5";
            // 
            // serialNumberLabel
            // 
            this.serialNumberLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.serialNumberLabel.ForeColor = System.Drawing.Color.White;
            this.serialNumberLabel.Location = new System.Drawing.Point(121, 260);
            this.serialNumberLabel.Name = "serialNumberLabel";
            this.serialNumberLabel.Size = new System.Drawing.Size(156, 25);
            this.serialNumberLabel.Text = "serialNumber";
            this.serialNumberLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // calibrationDateValueLabel
            // 
            this.calibrationDateValueLabel.BackColor = System.Drawing.Color.White;
            this.calibrationDateValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.calibrationDateValueLabel.Location = new System.Drawing.Point(283, 294);
            this.calibrationDateValueLabel.Name = "calibrationDateValueLabel";
            this.calibrationDateValueLabel.Size = new System.Drawing.Size(411, 25);
            this.calibrationDateValueLabel.Text = "label7";
            // 
            // calibrationDateLabel
            // 
            this.calibrationDateLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.calibrationDateLabel.ForeColor = System.Drawing.Color.White;
            this.calibrationDateLabel.Location = new System.Drawing.Point(57, 294);
            this.calibrationDateLabel.Name = "calibrationDateLabel";
            this.calibrationDateLabel.Size = new System.Drawing.Size(220, 25);
            this.calibrationDateLabel.Text = "calibrationDate";
            this.calibrationDateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // calibrationDueValueLabel_Old
            // 
            this.calibrationDueValueLabel_Old.BackColor = System.Drawing.Color.White;
            this.calibrationDueValueLabel_Old.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.calibrationDueValueLabel_Old.Location = new System.Drawing.Point(283, 328);
            this.calibrationDueValueLabel_Old.Name = "calibrationDueValueLabel_Old";
            this.calibrationDueValueLabel_Old.Size = new System.Drawing.Size(411, 25);
            this.calibrationDueValueLabel_Old.Text = "label9";
            this.calibrationDueValueLabel_Old.Visible = false;
            // 
            // calibrationDueLabel
            // 
            this.calibrationDueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.calibrationDueLabel.ForeColor = System.Drawing.Color.White;
            this.calibrationDueLabel.Location = new System.Drawing.Point(17, 328);
            this.calibrationDueLabel.Name = "calibrationDueLabel";
            this.calibrationDueLabel.Size = new System.Drawing.Size(260, 25);
            this.calibrationDueLabel.Text = "calibrationDue";
            this.calibrationDueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // firmVersionValueLabel
            // 
            this.firmVersionValueLabel.BackColor = System.Drawing.Color.White;
            this.firmVersionValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.firmVersionValueLabel.Location = new System.Drawing.Point(283, 362);
            this.firmVersionValueLabel.Name = "firmVersionValueLabel";
            this.firmVersionValueLabel.Size = new System.Drawing.Size(411, 25);
            this.firmVersionValueLabel.Text = "label11";
            // 
            // firmVersionLabel
            // 
            this.firmVersionLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.firmVersionLabel.ForeColor = System.Drawing.Color.White;
            this.firmVersionLabel.Location = new System.Drawing.Point(67, 362);
            this.firmVersionLabel.Name = "firmVersionLabel";
            this.firmVersionLabel.Size = new System.Drawing.Size(210, 25);
            this.firmVersionLabel.Text = "Revisión de la aplicación";
            this.firmVersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // picVersionValueLabel
            // 
            this.picVersionValueLabel.BackColor = System.Drawing.Color.White;
            this.picVersionValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.picVersionValueLabel.Location = new System.Drawing.Point(283, 395);
            this.picVersionValueLabel.Name = "picVersionValueLabel";
            this.picVersionValueLabel.Size = new System.Drawing.Size(411, 25);
            this.picVersionValueLabel.Text = "label13";
            // 
            // picVersionLabel
            // 
            this.picVersionLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.picVersionLabel.ForeColor = System.Drawing.Color.White;
            this.picVersionLabel.Location = new System.Drawing.Point(121, 395);
            this.picVersionLabel.Name = "picVersionLabel";
            this.picVersionLabel.Size = new System.Drawing.Size(156, 25);
            this.picVersionLabel.Text = "picVersion";
            this.picVersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // learnLabel
            // 
            this.learnLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.learnLabel.ForeColor = System.Drawing.Color.White;
            this.learnLabel.Location = new System.Drawing.Point(95, 435);
            this.learnLabel.Name = "learnLabel";
            this.learnLabel.Size = new System.Drawing.Size(600, 25);
            this.learnLabel.Text = "label15";
            this.learnLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.panel1.Location = new System.Drawing.Point(286, 102);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 221);
            this.panel1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.panel2.Location = new System.Drawing.Point(286, 67);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(147, 218);
            this.panel2.Visible = false;
            // 
            // calibrationValueLabel
            // 
            this.calibrationValueLabel.BackColor = System.Drawing.Color.White;
            this.calibrationValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.calibrationValueLabel.Location = new System.Drawing.Point(283, 294);
            this.calibrationValueLabel.Name = "calibrationValueLabel";
            this.calibrationValueLabel.Size = new System.Drawing.Size(411, 28);
            this.calibrationValueLabel.TabIndex = 38;
            this.calibrationValueLabel.Click += new System.EventHandler(this.calibrationValueLabel_Click);
            // 
            // calibrationDueValueLabel
            // 
            this.calibrationDueValueLabel.BackColor = System.Drawing.Color.White;
            this.calibrationDueValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.calibrationDueValueLabel.Location = new System.Drawing.Point(283, 328);
            this.calibrationDueValueLabel.Name = "calibrationDueValueLabel";
            this.calibrationDueValueLabel.Size = new System.Drawing.Size(411, 28);
            this.calibrationDueValueLabel.TabIndex = 19;
            this.calibrationDueValueLabel.Click += new System.EventHandler(this.labelControl1_Click_1);
            // 
            // Device_Info
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(640, 497);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.calibrationValueLabel);
            this.Controls.Add(this.calibrationDueValueLabel);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.learnLabel);
            this.Controls.Add(this.picVersionValueLabel);
            this.Controls.Add(this.picVersionLabel);
            this.Controls.Add(this.firmVersionValueLabel);
            this.Controls.Add(this.firmVersionLabel);
            this.Controls.Add(this.calibrationDueValueLabel_Old);
            this.Controls.Add(this.calibrationDueLabel);
            this.Controls.Add(this.calibrationDateValueLabel);
            this.Controls.Add(this.calibrationDateLabel);
            this.Controls.Add(this.serialNumberValueLabel);
            this.Controls.Add(this.serialNumberLabel);
            this.Controls.Add(this.manufacturingDateValueLabel);
            this.Controls.Add(this.manufacturingDateLabel);
            this.Controls.Add(this.manufacturerValueLabel);
            this.Controls.Add(this.manufacturerLabel);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.__returnButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Device_Info";
            this.Text = "deviceInfo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Device_Info_Load);
            this.ResumeLayout(false);

        }

    }
}
