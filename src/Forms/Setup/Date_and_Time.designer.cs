using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using MaskFit.Tasks;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.Forms.Setup
{
    partial class Date_and_Time : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Label dateFormatLabel;
        private System.Windows.Forms.ListBox dateFormatListBox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _exitButton;
        private System.Windows.Forms.DateTimePicker timePicker;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.TextBox datePickerText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label DateTimelabel;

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
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateLabel = new System.Windows.Forms.Label();
            this.timeLabel = new System.Windows.Forms.Label();
            this.dateFormatLabel = new System.Windows.Forms.Label();
            this.dateFormatListBox = new System.Windows.Forms.ListBox();
            this._okButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this.timePicker = new System.Windows.Forms.DateTimePicker();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.datePickerText = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            //
            // dateLabel
            //

            this.dateLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.dateLabel.ForeColor = System.Drawing.Color.White;
            this.dateLabel.Location = new System.Drawing.Point(94, 44);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(100, 20);
            this.dateLabel.Text = "label1";

            //
            // timeLabel
            //

            this.timeLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.timeLabel.ForeColor = System.Drawing.Color.White;
            this.timeLabel.Location = new System.Drawing.Point(401, 44);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new System.Drawing.Size(100, 20);
            this.timeLabel.Text = "label2";

            //
            // dateFormatLabel
            //

            this.dateFormatLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.dateFormatLabel.ForeColor = System.Drawing.Color.White;
            this.dateFormatLabel.Location = new System.Drawing.Point(94, 158);
            this.dateFormatLabel.Name = "dateFormatLabel";
            this.dateFormatLabel.Size = new System.Drawing.Size(180, 20);
            this.dateFormatLabel.Text = "label3";

            //
            // dateFormatListBox
            //

            this.dateFormatListBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.dateFormatListBox.Items.Add("MM/DD/YYYY");
            this.dateFormatListBox.Items.Add("DD/MM/YYYY");
            this.dateFormatListBox.Items.Add("YYYY/DD/MM");
            this.dateFormatListBox.Items.Add("YYYY/MM/DD");
            this.dateFormatListBox.Items.Add("MMM DD,YYYY");
            this.dateFormatListBox.Items.Add("DD MMM YYYY");
            this.dateFormatListBox.Location = new System.Drawing.Point(94, 181);
            this.dateFormatListBox.Name = "dateFormatListBox";
            this.dateFormatListBox.Size = new System.Drawing.Size(200, 152);
            this.dateFormatListBox.TabIndex = 2;
            this.dateFormatListBox.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);

            //
            // _okButton
            //

            this._okButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._okButton.Location = new System.Drawing.Point(3, 421);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(150, 56);
            this._okButton.Text = "ok";
            this._okButton.TabStop = false;
            this._okButton.Click += new System.EventHandler(this.OK_button_Click);
            this._okButton.TabIndex = 20;

            //
            // _exitButton
            //

            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(647, 420);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 56);
            this._exitButton.Text = "exit";
            this._exitButton.TabStop = false;
            this._exitButton.Click += new System.EventHandler(this.Exit_button_Click);
            this._exitButton.TabIndex = 20;
            //
            // timePicker
            //

            this.timePicker.CalendarFont = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular); ;
            this.timePicker.CustomFormat = "HH:mm:ss";
            this.timePicker.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular); ;
            this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePicker.Location = new System.Drawing.Point(401, 79);
            this.timePicker.Name = "timePicker";
            this.timePicker.ShowUpDown = true;
            this.timePicker.Size = new System.Drawing.Size(327, 39);
            this.timePicker.TabIndex = 1;

            //
            // titleBarLabel
            //

            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "label1";

            //
            // datePickerText
            //
            this.datePickerText.BackColor = Color.White;
            this.datePickerText.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.datePickerText.ForeColor = Color.Black;
            this.datePickerText.Location = new System.Drawing.Point(94, 79);
            this.datePickerText.Name = "datePickerText";
            this.datePickerText.ReadOnly = true;
            this.datePickerText.Size = new System.Drawing.Size(288, 38);
            this.datePickerText.TabIndex = 0;
            this.datePickerText.Text = "yyyy/MM/dd";
            this.datePickerText.GotFocus += new System.EventHandler(this.datePickerText_GotFocus);
            this.datePickerText.LostFocus += new System.EventHandler(this.datePickerText_LostFocus);
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.panel1.Location = new System.Drawing.Point(94, 121);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 221);
            this.panel1.Visible = false;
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
            // Date_and_Time
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.datePickerText);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.timePicker);
            this.Controls.Add(this.dateFormatListBox);
            this.Controls.Add(this.dateFormatLabel);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Date_and_Time";
            this.Text = "Date_and_Time";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
        #endregion
    }

    public partial class Date_and_Time : Form
    {
        private readonly ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;

        private MFRoundedButton okButton;
        private MFRoundedButton exitButton;

        public Date_and_Time()
        {
            // Required initialization
            InitializeComponent();

            // マウスカーソルを表示して矢印カーソルにする
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            // 文章リソース読み込み
            titleBarLabel.Text = Resources.TEXT_DateAndTime;
            dateLabel.Text = Resources.Date;
            timeLabel.Text = Resources.Time;
            dateFormatLabel.Text = Resources.DateFormat;
            _okButton.Text = Resources.BTN_Save;
            // ボタン生成
            okButton = new MFRoundedButton(_okButton, true);
            okButton.Click += new EventHandler(this.OK_button_Click);

            exitButton = new MFRoundedButton(_exitButton, true);
            exitButton.Click += new EventHandler(this.Exit_button_Click);
            exitButton.Text = Resources.BTN_Exit;
            setDate = DateTime.Now;

            // 現在のシステム日付から設定値を読み込み
            // 補足:UTCは入力操作が複雑になるので使わない
            // 日付
            var settings = Settings.Instance.DateAndTime; 
            string _dateFormat = DateAndTime.ToActualDateFormat(settings.DateFormat);

            dateFormatListBox.SelectedItem = settings.DateFormat;

            // 時刻
            timePicker.Value = setDate;
            custumDateTextBox = new MFDateText(panel1);
            custumDateTextBox.cal.DateChanged += new DateRangeEventHandler(cal_DateChanged);
            custumDateTextBox.cal.LostFocus += new EventHandler(cal_LostFocus); ;
            custumDateTextBox.Size = custumDateTextBox.cal.Size;

            datePickerText.Text = setDate.ToString(_dateFormat);

            _hasInputChanges = false;

            // タスクの起動
            var inputpanel = new InputPanel();
            inputpanel.SetInputPanel(320, 230);
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += datetimetask_DateTimeTick;
            _datetimetask.Start();
            FormUtils.setDisplayStartTime();
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            // 日時を表示
            var Appsetting = Settings.Instance;
            DateTimelabel.Text = e.DateTime;
        }

        private void OK_button_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;

            int year = setDate.Year;
            int month = setDate.Month;
            int day = setDate.Day;
            DateTime pickDate = timePicker.Value;
            int hour = pickDate.Hour;
            int min = pickDate.Minute;
            int sec = pickDate.Second;
            // 西暦変換
            PlatformAPI.SYSTEMTIME st;
            st = new PlatformAPI.SYSTEMTIME();
            st.wYear = (ushort)year;
            st.wMonth = (ushort)month;
            st.wDay = (ushort)day;
            st.wHour = (ushort)hour;
            st.wMinute = (ushort)min;
            st.wSecond = (ushort)sec;
            PlatformAPI.SetLocalTime(ref st);
            String date = year.ToString().Substring(2, 2)+",";
            date = date + month.ToString("00") + ",";
            date = date + day.ToString("00") + ",";
            date = date + hour.ToString("00") + ",";
            date = date + min.ToString("00") + ",";
            date = date + sec.ToString("00");
            MaskFit.Common.SerialCommand.Instance.DateAndTime(date);
            if (dateFormatListBox.SelectedIndex >= 0)
            {
                string _dateFormat = (String)dateFormatListBox.SelectedItem;
                Settings settings = Settings.Instance;
                settings.DateAndTime.DateFormat = _dateFormat;
                FormUtils.Save(settings, true); 

                _hasInputChanges = false;
                _datetimetask.Stop();
                _datetimetask = null;
                this.Close();
            }
        }

        private void Exit_button_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;

            // 入力が更新されていたら確認ダイアログを表示
            if (_hasInputChanges && !FormUtils.ConfirmDisposeChanges())
                return;

            _datetimetask.Stop();
            _datetimetask = null;
            this.Close();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dateFormatListBox.SelectedIndex >= 0)
            {
                String _dateFormat = (String)dateFormatListBox.SelectedItem;
                string _actualDateFormat = DateAndTime.ToActualDateFormat(_dateFormat);
                datePickerText.Text = setDate.ToString(_actualDateFormat);
                _hasInputChanges = true;
            }
        }
        MFDateText custumDateTextBox;
        string curretdate;
        /// <summary>
        /// 日付を選択するときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cal_DateChanged(object sender, DateRangeEventArgs e)
        {
            if (!changeFlg)
            {
                return;
            }

            if (dateFormatListBox.SelectedIndex >= 0)
            {
                String _dateFormat = (String)dateFormatListBox.SelectedItem;
                string _actualDateFormat = DateAndTime.ToActualDateFormat(_dateFormat);

                // 前回の日付。初回は設定中の日付。
                curretdate = curretdate == null ? setDate.ToString("yyyy/MM/dd") : curretdate;
                // 選択した日付。
                string pickDate = custumDateTextBox.cal.SelectionStart.ToString("yyyy/MM/dd");

                // 年月が同じで日が違う場合、
                if ((!curretdate.Substring(8).Equals(pickDate.Substring(8))
                    && curretdate.Substring(5, 2).Equals(pickDate.Substring(5, 2))
                    && curretdate.Substring(0, 4).Equals(pickDate.Substring(0, 4))))
                {

                    //設定した日付を保存。
                    setDate = custumDateTextBox.cal.SelectionStart;
                    datePickerText.Text = setDate.ToString(_actualDateFormat);
                    _hasInputChanges = true;
                    // カレンダーを隠す
                    custumDateTextBox.cal.Visible = false;
                    custumDateTextBox.Visible = false;
                }
                // カレンダーが隠して、同じ日付を保存する為、フラグメントを変更。
                // これで、区別出来る。
                curretdate = pickDate;
            }

        }

        DateTimeTask _datetimetask;

        bool _hasInputChanges;
        /// <summary>
        /// 設定する日時
        /// </summary>
        DateTime setDate;
        bool changeFlg = false;

        /// <summary>
        /// 日付を入力するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datePickerText_GotFocus(object sender, EventArgs e)
        {
            changeFlg = false;
            custumDateTextBox.cal.SelectionStart = setDate;
            custumDateTextBox.cal.SelectionEnd = setDate;
            changeFlg = true;
            custumDateTextBox.Visible = true;
            custumDateTextBox.cal.Visible = true;
            this.custumDateTextBox.BringToFront();
        }

        private void datePickerText_LostFocus(object sender, EventArgs e)
        {
            // 日時テキストから抜ける際は、カレンダーコントロールにフォーカスがあるときはカレンダーコントロールを消さない
            if (custumDateTextBox.cal.Focused) return;
            custumDateTextBox.cal.Visible = false;
            custumDateTextBox.Visible = false;
        }

        private void cal_LostFocus(object sender, EventArgs e)
        {
            // 日時テキストから抜ける際は、カレンダーコントロールにフォーカスがあるときはカレンダーコントロールを消さない
            if (custumDateTextBox.cal.Focused) return;
            custumDateTextBox.cal.Visible = false;
            custumDateTextBox.Visible = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }
    }
}
