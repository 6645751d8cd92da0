/*
 * Lets the user pick a protocol from the database selected in AppStatus and, in fit-test mode,
 * also enter an operator and a due date before going on. The database's protocol list is copied
 * with a blank placeholder at index 0 and bound to the combo box, so combo index i maps back to
 * Protocol_Data[i - 1]. The selection handler then fills the protocol text, derives setDate from
 * the protocol's Period and enables Next and Display. setDate is shared by the DueDate property,
 * the selection handler and the pop-up calendar, while the change flags decide whether Back or
 * Exit must confirm. Next closes with OK, Back with Cancel and Exit with Abort, each stopping the
 * clock task first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using MaskFit.Tasks;
using MaskFit.CustomControls;
using MaskFit.Forms.Common;

namespace MaskFit.Forms.Database
{
    public partial class ProtocolsSelect : MaskFitForm
    {
        /// <summary>
        /// These four initial instances are replaced in the constructor by wrappers around the
        /// designer buttons, and the wrappers are what the handlers enable, hide and invalidate.
        /// </summary>
        private MFRoundedButton newButton = new MFRoundedButton();
        private MFRoundedButton displayButton = new MFRoundedButton();
        private MFRoundedButton nextButton = new MFRoundedButton();
        private MFRoundedButton exitButton = new MFRoundedButton();
        private MFButton backButton;
        /// <summary>
        /// Wraps panel1 and hosts the month calendar that pops up over the due-date box.
        /// </summary>
        private MFDateText custumDateTextBox;
        /// <summary>
        /// Last calendar selection as a "yyyy/MM/dd" string, used by cal_DateChanged to tell a day
        /// pick from a month or year move; null until the first calendar change.
        /// </summary>
        private string curretdate;
        /// <summary>
        /// Due date shared by the DueDate property, the selection handler and the calendar
        /// handlers.
        /// </summary>
        private DateTime setDate;
        /// <summary>
        /// False while the calendar is being seeded in datePickerText_GotFocus, so those
        /// programmatic selection changes are ignored by cal_DateChanged.
        /// </summary>
        private bool changeFlg;
        private DateTimeTask _datetimetask = null;
        private Protocol _selectedProtocol = null;
        /// <summary>
        /// _hasInputChanges and _hasDueDateChange make Back, and Exit in fit-test mode, ask before
        /// discarding; ResetChangeStatus clears both.
        /// </summary>
        private bool _hasInputChanges;
        private bool _hasDueDateChange;
        /// <summary>
        /// Set on the first protocol selection change; from then on each clock tick toggles the
        /// operator label.
        /// </summary>
        private bool _OperaterFlg;
        private bool _FitTestFlg;

        // AF9_Model_Selection
        private ValidationCheckSettings AF9Model = Models.Settings.Settings.Instance.ValidationCheckSettings;

        /// <summary>
        /// isFitTest chooses between the full fit-test layout (operator, dates, Next and Back
        /// shown) and a plain selection layout with only Display, New and Exit.
        /// </summary>
        public ProtocolsSelect(bool isFitTest)
        {
            InitializeComponent();
            this._FitTestFlg = isFitTest;

            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            // For any LocalId other than "1033" the info label is made 45 high instead of the
            // designer's 25.
            if (AppStatus.Current.LocalId != "1033")
            {
                infoLabel.Height = 45;
            }

            // TextBox
            selectListLabel.Text = Resources.Protocols;
            protocolsLabel.Text = Resources.CurrentProtocol;
            operatorLabel.Text = Resources.Operator;
            dueDateLabel.Text = Resources.DueDate;
            testDateLabel.Text = Resources.TestDate;

            AppStatus status = AppStatus.Current;
            if (status.SelectedDatabase == null)
            {
                // The form cannot build its list without a database, so construction fails here
                // before any button or timer is set up.
                throw new ArgumentException("SelectedDatabase == null");
            }
            Models.Settings.Settings setting = Models.Settings.Settings.Instance;
            string dis_DateFormat = DateAndTime.ToActualDateFormat(setting.DateAndTime.DateFormat);
            operatorTextBox.Text = status.Operator;
            operatorTextBox.ReadOnly = false;
            protocolTextBox.ReadOnly = true;
            testDateValue.Text = DateTimeUtil.DateTimeToDisplayDate(DateTime.Today, setting.DateAndTime.DateFormat);
            _nextButton.Text = Resources.BTN_Next;
            // Next starts disabled; in fit-test mode it is enabled again below, and the selection
            // and operator handlers then keep it in step with the inputs.
            nextButton = new MFRoundedButton(_nextButton, true);
            nextButton.Click += new EventHandler(nextButton_Click);
            nextButton.Enabled = false;
            nextButton.Invalidate();

            // ButtonBack
            backButton = new MFButton(_backButton);
            backButton.Image = Resources.MENU_Return;
            backButton.KeyColor = Globals.IconKeyColor;
            backButton.HighlightColor = Globals.MenuHighlightColor;
            backButton.Click += new EventHandler(backButton_Click);

            _displayButton.Text = Resources.Display;
            displayButton = new MFRoundedButton(_displayButton, false);
            displayButton.Click += new EventHandler(displayButton_Click);

            _newButton.Text = Resources.BTN_New_Protocol;
            newButton = new MFRoundedButton(_newButton, true);
            newButton.Click += new EventHandler(newButton_Click);

            _exitButton.Text = Resources.BTN_Exit;
            exitButton = new MFRoundedButton(_exitButton, false);
            exitButton.Click += new EventHandler(exitButton_Click);

            // The initial due date comes from AppStatus, and both the calendar and the due-date
            // box start from that value.
            setDate = DateTimeUtil.MFDateToDateTime(status.DueDate);
            custumDateTextBox = new MFDateText(panel1);
            custumDateTextBox.cal.DateChanged += new DateRangeEventHandler(cal_DateChanged);
            custumDateTextBox.cal.LostFocus += new EventHandler(cal_LostFocus);
            custumDateTextBox.cal.SelectionStart = setDate;
            custumDateTextBox.cal.SelectionEnd = setDate;
            // The panel takes the calendar's size so the pop-up shows the whole calendar.
            panel1.Size = custumDateTextBox.cal.Size;
            dueDateTextBox.ReadOnly = true;
            dueDateTextBox.Text = DateTimeUtil.DateTimeToDisplayDate(setDate, setting.DateAndTime.DateFormat);
            if (isFitTest == true)
            {
                // タイトルバー
                infoLabel.Text = Resources.MSG_FitTestStep3;

                nextButton.Visible = true;
                nextButton.Enabled = true;
                nextButton.Invalidate();
                backButton.Visible = true;
                backButton.Enabled = true;
                backButton.Invalidate();
                displayButton.Visible = true;
                newButton.Visible = true;

                operatorLabel.Visible = true;
                operatorTextBox.Visible = true;
                testDateLabel.Visible = true;
                testDateValue.Visible = true;
                dueDateLabel.Visible = true;
                dueDateTextBox.Visible = true;

                // In fit-test mode Next sits at the bottom right, so Exit moves to the bottom
                // centre; otherwise Exit takes the bottom-right spot in Next's place.
                exitButton.Location = new System.Drawing.Point(340, 421);
                exitButton.Size = new System.Drawing.Size(150, 56);

                label1.Visible = true;
                label2.Visible = true;
            }
            else
            {
                // タイトルバー
                infoLabel.Text = Resources.HEAD_ProtocolSelect;

                nextButton.Visible = false;
                backButton.Visible = false;
                displayButton.Visible = true;
                newButton.Visible = true;

                operatorLabel.Visible = false;
                operatorTextBox.Visible = false;
                testDateLabel.Visible = false;
                testDateValue.Visible = false;
                dueDateLabel.Visible = false;
                dueDateTextBox.Visible = false;

                exitButton.Location = new System.Drawing.Point(645, 421);
                exitButton.Size = new System.Drawing.Size(150, 56);

                label1.Visible = false;
                label2.Visible = false;
            }

            // The soft input panel starts hidden; operatorTextBox_KeyPress hides it again on
            // Enter.
            this.inputPanel1.Enabled = false;

            // Settting Input Panel
            InputPanel model = new InputPanel();

            // サイズを手動設定
            model.SetInputPanel(320, 230);

            // Update Date/Time
            _datetimetask = new DateTimeTask();
            // The task's tick event drives the clock label and the operator label blink.
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            _datetimetask.Start();

            GC.Collect();


            // データ作成
            setItems(status.SelectedDatabase);

            // setItems must already have bound the list, because GetLangListIndex searches the
            // bound data source. Setting SelectedIndex runs the selection handler, which fills the
            // protocol text, due date and buttons. A stored name that is not in the list gives
            // index 0, the placeholder.
            if (isFitTest == true)
            {
                ProtocolSettings protocol = Models.Settings.Settings.Instance.ProtocolSettings;
                String s = (protocol.ProtocolName).ToString();
                protocolListComboBox.SelectedIndex = GetLangListIndex(s.ToString());
            }

            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        /// <summary>
        /// The borderless form shows its caption in the title bar label, so Text reads and writes
        /// that label; the getter returns null while the label does not yet exist.
        /// </summary>
        public override string Text
        {
            get { return titleBarLabel == null ? null : titleBarLabel.Text; }
            set { titleBarLabel.Text = value; }
        }

        public Protocol SelectedProtocol
        {
            get { return _selectedProtocol; }
            // A protocol that is not in the current database's list is ignored and leaves the
            // selection unchanged.
            set
            {
                var db = AppStatus.Current.SelectedDatabase;
                if (db.Protocol_Data.Contains(value))
                {
                    _selectedProtocol = value;
                    // The +1 skips the placeholder at index 0, and setting the index runs the
                    // selection handler, which also recomputes the due date.
                    protocolListComboBox.SelectedIndex = db.Protocol_Data.IndexOf(value) + 1;
                }
            }
        }

        public string Operator
        {
            get { return operatorTextBox.Text; }
            set { operatorTextBox.Text = value; }
        }

        public String DueDate
        {
            // Only setDate is converted; editing the due-date box is not needed, because the
            // calendar and selection handlers keep setDate current.
            get { return DateTimeUtil.DateTimeToMFDate(setDate); }
            set
            {
                // Null or empty falls back to today. Only setDate changes here; dueDateTextBox
                // keeps its text until a selection or calendar change rewrites it.
                if (String.IsNullOrEmpty(value))
                {
                    setDate = DateTime.Today;
                    return;
                }
                setDate = DateTimeUtil.MFDateToDateTime(value);
            }
        }

        #region Private Event Handlers

        private void ProtocolsSelect_Activated(object sender, EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        // Date/Time
        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            Models.Settings.Settings setting = Models.Settings.Settings.Instance;

            DateTimelabel.Text = e.DateTime;

            // Once a protocol has been selected, each tick swaps the operator label between its
            // caption and empty text, so it blinks at the task's tick rate.
            if (_OperaterFlg)
            {
                if (this.operatorLabel.Text == "")
                {
                    this.operatorLabel.Text = Resources.Operator;
                }
                else
                {
                    this.operatorLabel.Text = "";
                }
            }
        }

        private void setItems(Models.Database.Database currDatabase)
        {
            // The placeholder row gives the combo box an empty first entry, so no protocol is
            // selected until the user picks one.
            protocolListComboBox.DataSource = createDataSource(currDatabase.Protocol_Data);
            protocolListComboBox.ValueMember = "ProtocolName";
        }

        private List<Protocol> createDataSource(List<Protocol> list)
        {
            // Copying keeps the inserted placeholder out of the database's own list. With 3
            // protocols the combo box holds 4 items, and index 2 maps to Protocol_Data[1].
            List<Protocol> returnList = new List<Protocol>(list);
            returnList.Insert(0, new Protocol());
            return returnList;
        }

        /// <summary>
        /// Lets a caller mark the current inputs as saved, so Back and Exit close without asking.
        /// </summary>
        public void ResetChangeStatus()
        {
            _hasInputChanges = false;
            _hasDueDateChange = false;
        }

        #endregion

        #region Event Handlers for component
        private void newButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }

            ProtocolsNew pn = new ProtocolsNew();
            DialogResult dr;
            // Cancel in the naming dialog leaves the database and the list untouched.
            dr = pn.ShowDialog();
            if (dr == DialogResult.Cancel)
            {
                return;
            }

            Models.Database.Database db = AppStatus.Current.SelectedDatabase;
            Protocol protocol = pn.CreateProtocol();
            // The new protocol is saved before its details are edited, so the detail form works on
            // a stored entry.
            FormUtils.SaveProtocol(protocol, db, true, false);

            ProtocolsDetail detailForm = new ProtocolsDetail(false);
            detailForm.SelectedProtocol = protocol;
            detailForm.Text = protocol.ProtocolName;

            // If the detail form is not confirmed, the saved protocol is found by name in the
            // current database and the first match is deleted, which undoes the save above.
            if (detailForm.ShowDialog() != DialogResult.OK)
            {
                db = AppStatus.Current.SelectedDatabase;
                protocol = detailForm.SelectedProtocol;
                for (int i = 0; i < db.Protocol_Data.Count; i++)
                {
                    if (db.Protocol_Data[i].ProtocolName == protocol.ProtocolName)
                    {
                        Cursor.Show();
                        Cursor.Current = Cursors.WaitCursor;
                        FormUtils.DeleteProtocol(i, db, false);
                        Cursor.Current = Cursors.Default;
                        Cursor.Hide();
                        break;
                    }
                }
            }

            AppStatus status = AppStatus.Current;
            // Rebinding the list makes any added protocol appear in the combo box.
            setItems(status.SelectedDatabase);
            GC.Collect();
        }

        private void displayButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }

            // Shows the current selection with this form's title; Display is enabled only while a
            // real protocol is selected.
            ProtocolsDetail detailForm = new ProtocolsDetail(true);
            detailForm.SelectedProtocol = SelectedProtocol;
            detailForm.Text = this.Text;
            detailForm.ShowDialog();
            GC.Collect();
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }

            // Back is shown only in fit-test mode and asks before discarding a protocol selection
            // or a due-date edit.
            if (_hasInputChanges || _hasDueDateChange)
            {
                if (!FormUtils.ConfirmDisposeChanges())
                {
                    return;
                }
            }
            // The clock task is stopped before closing, so no tick reaches a closed form.
            _datetimetask.Stop();
            _datetimetask = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }

            // AF9 Model Sel
            if (AF9Model.ModelSel == true)
            {
                if (AppStatus.Current.SelectedRespirator.Class)
                {
                    if (this.protocolListComboBox.Text == "OSHA Fast Full/Half 2019" || this.protocolListComboBox.Text == "CSA Z94.4-2018") // 2-OSHA/CSA判定 
                    {
                        var BrandName = Resources.CAP_BrandName;
                        var TpStr = Resources.MSG_Protocol;
                        MessagePanel.Show(TpStr, BrandName);
                        return;
                    }
                }
                else
                {
                    if (this.protocolListComboBox.Text == "OSHA Fast FFP 2019" || this.protocolListComboBox.Text == "CSA Z94.4-2018(N95)") // 2-OSHA/CSA判定 
                    {
                        var BrandName = Resources.CAP_BrandName;
                        var TpStr = Resources.MSG_Protocol;
                        MessagePanel.Show(TpStr, BrandName);
                        return;
                    }
                }
            }

            // Next is disabled before closing, so a second tap cannot run this handler again.
            nextButton.Enabled = false;
            nextButton.Invalidate();

            GC.Collect();
            _datetimetask.Stop();
            _datetimetask = null;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            // FitTestのみ聞き直し
            if (_FitTestFlg == true)
            {
                if (_hasInputChanges || _hasDueDateChange)
                {
                    if (!FormUtils.ConfirmDisposeChanges())
                    {
                        return;
                    }
                }
            }

            AppStatus status = AppStatus.Current;
            // Clearing the selected person means any later step has to choose one again.
            status.SelectedPeople = null;

            _datetimetask.Stop();
            _datetimetask = null;
            // Abort marks leaving the whole flow, unlike Back, which returns Cancel.
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void currentProtocolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // AF9_Model_Selection Add
            if (AF9Model.ModelSel == true && _FitTestFlg == true)
            {
                if (AppStatus.Current.SelectedRespirator.Class)
                {
                    if (this.protocolListComboBox.Text == "OSHA Fast Full/Half 2019" || this.protocolListComboBox.Text == "CSA Z94.4-2018") // 2-OSHA/CSA判定 
                    {
                        var BrandName = Resources.CAP_BrandName;
                        var TpStr = Resources.MSG_Protocol;
                        MessagePanel.Show(TpStr, BrandName);
                        return;
                    }
                }
                else
                {
                    if (this.protocolListComboBox.Text == "OSHA Fast FFP 2019" || this.protocolListComboBox.Text == "CSA Z94.4-2018(N95)") // 2-OSHA/CSA判定 
                    {
                        var BrandName = Resources.CAP_BrandName;
                        var TpStr = Resources.MSG_Protocol;
                        MessagePanel.Show(TpStr, BrandName);
                        return;
                    }
                }
            }

            int idx = protocolListComboBox.SelectedIndex;
            Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
            // Index 0 is the placeholder and -1 means no item, so both clear the selection and
            // disable Next and Display.
            if (idx <= 0 || idx > currDatabase.Protocol_Data.Count)
            {
                nextButton.Enabled = false;
                nextButton.Invalidate();
                displayButton.Enabled = false;
                displayButton.Invalidate();
                _selectedProtocol = null;
                protocolTextBox.Text = null;
            }
            else
            {
                // The -1 undoes the placeholder offset added in createDataSource.
                Protocol selectedData = currDatabase.Protocol_Data[idx - 1];
                int dueDateLimit = selectedData.Period;

                protocolTextBox.Text = selectedData.ProtocolName;
                Models.Settings.Settings setting = Models.Settings.Settings.Instance;
                string dis_DateFormat = DateAndTime.ToActualDateFormat(setting.DateAndTime.DateFormat);
                // The due date is today plus the protocol's Period in months; a Period of 12 puts
                // it one year ahead. Any earlier calendar pick is overwritten.
                setDate = DateTime.Today.AddMonths(dueDateLimit);
                dueDateTextBox.Text = DateTimeUtil.DateTimeToDisplayDate(setDate, setting.DateAndTime.DateFormat);
                // Next also needs an operator name; operatorTextBox_TextChanged covers the
                // opposite order of input.
                if (!String.IsNullOrEmpty(operatorTextBox.Text))
                {
                    nextButton.Enabled = true;
                    nextButton.Invalidate();
                }
                displayButton.Enabled = true;
                displayButton.Invalidate();
                _selectedProtocol = selectedData;
            }

            // Each selection change, including one made in code, marks the form as changed and
            // drops any earlier due-date edit.
            _hasDueDateChange = false;
            _hasInputChanges = true;

            _OperaterFlg = true;

            GC.Collect();
        }

        private void operatorTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enterキー押下時にSIPを非表示にする
            if (e.KeyChar == '\r')
            {
                this.inputPanel1.Enabled = false;
            }

        }

        /// <summary>
        /// Enables Next only when both an operator name and a real protocol are present. The same
        /// index range as the selection handler is used, so the placeholder never counts.
        /// </summary>
        private void operatorTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(operatorTextBox.Text))
            {
                int idx = protocolListComboBox.SelectedIndex;
                Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
                if (idx > 0 && idx <= currDatabase.Protocol_Data.Count)
                {
                    nextButton.Enabled = true;
                    nextButton.Invalidate();
                }
            }
            else
            {
                nextButton.Enabled = false;
                nextButton.Invalidate();
            }
            GC.Collect();
        }
        private void cal_DateChanged(object sender, DateRangeEventArgs e)
        {
            // Ignores the selection changes made while datePickerText_GotFocus seeds the calendar.
            if (!changeFlg)
            {
                return;
            }
            Models.Settings.Settings setting = Models.Settings.Settings.Instance;
            string dis_DateFormat = DateAndTime.ToActualDateFormat(setting.DateAndTime.DateFormat);

            // With the "yyyy/MM/dd" layout, Substring(0, 4) is the year, Substring(5, 2) the month
            // and Substring(8) the day.
            curretdate = curretdate == null ? setDate.ToString("yyyy/MM/dd") : curretdate;
            String fDate = custumDateTextBox.cal.SelectionStart.ToString("yyyy/MM/dd");
            // A date is committed only when year and month match the last calendar selection and
            // the day differs. A move to another month or year just updates curretdate and keeps
            // the calendar open, and the next day picked in that month commits.
            if (!curretdate.Substring(8).Equals(fDate.Substring(8)) && curretdate.Substring(5, 2).Equals(fDate.Substring(5, 2)) && curretdate.Substring(0, 4).Equals(fDate.Substring(0, 4)))
            {
                setDate = custumDateTextBox.cal.SelectionStart;
                dueDateTextBox.Text = DateTimeUtil.DateTimeToDisplayDate(setDate, setting.DateAndTime.DateFormat);
                //操作者の前に、締め切りを変更した場合は、入力有りのFlagを失う
                _hasInputChanges = true;
                // Picking a day closes the pop-up.
                custumDateTextBox.cal.Visible = false;
                custumDateTextBox.Visible = false;
            }

            // Updated on every change, committed or not, so the next change is compared with what
            // the calendar last showed.
            curretdate = fDate;
            GC.Collect();
        }
        /// <summary>
        /// Focusing the read-only due-date box opens the calendar, seeded with setDate. changeFlg
        /// stays false during seeding so those changes are not treated as user picks.
        /// </summary>
        private void datePickerText_GotFocus(object sender, EventArgs e)
        {
            changeFlg = false;
            custumDateTextBox.cal.SelectionStart = setDate;
            custumDateTextBox.cal.SelectionEnd = setDate;

            changeFlg = true;
            custumDateTextBox.Visible = true;
            custumDateTextBox.cal.Visible = true;
            // The calendar panel overlaps the operator and date controls, so it is brought to the
            // front.
            custumDateTextBox.BringToFront();
        }
        private void datePickerText_LostFocus(object sender, EventArgs e)
        {
            // Focus moving from the box into the calendar must not close the pop-up.
            if (custumDateTextBox.cal.Focused)
            {
                return;
            }
            custumDateTextBox.cal.Visible = false;
            custumDateTextBox.Visible = false;
        }
        private void cal_LostFocus(object sender, EventArgs e)
        {
            // Same rule as for the due-date box, so the pop-up closes only when focus leaves both.
            if (custumDateTextBox.cal.Focused)
            {
                return;
            }
            custumDateTextBox.cal.Visible = false;
            custumDateTextBox.Visible = false;
        }
        #endregion

        protected override void OnClosed(EventArgs e)
        {
            // The display start time is recorded on close as well as on activation.
            FormUtils.setDisplayStartTime();
        }

        // ListIndexを再取得する
        private int GetLangListIndex(string ProtocolName)
        {
            // Returns the index of the first item whose ProtocolName equals the argument. Index 0
            // is returned when nothing matches or the data source is not a protocol list. The
            // argument must not be null, because Equals is called on it.
            int ind = 0;

            // The names are read from the data source, so the selection handler does not run
            // while searching.
            List<Protocol> items = protocolListComboBox.DataSource as List<Protocol>;
            for (int i = 0; items != null && i < items.Count; i++)
            {
                if (ProtocolName.Equals(items[i].ProtocolName))
                {
                    return i;
                }
                ind++;
            }
            return 0;
        }
    }
}
