/*
 * Lists the people stored in the selected database in a combo box and shows the chosen person's
 * details in read-only fields. The next button is enabled only while a person is selected. The
 * combo box lists a blank entry followed by every person sorted by display name, so its indices do
 * not match People_Data. Selection is therefore resolved by display name, and _selectedIndex keeps
 * the resulting People_Data index, which SelectedPeople reads back. The new button adds a person
 * through PeopleEdit and selects it, while next and exit end the form with OK or Cancel and stop
 * the clock task that updates DateTimelabel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;

using MaskFit.Tasks;

using MaskFit.CustomControls;

namespace MaskFit.Forms.Database
{
    /// <summary>
    /// 試験実施者選択画面
    /// </summary>
    public partial class PeopleSelect : Form
    {
        /// <summary>
        /// Set by the combo box handler to the matched record, or to null when the blank entry is
        /// chosen.
        /// </summary>
        private People _selectedPeople = null;
        /// <summary>
        /// One DisplayPeople per People_Data record, in database order, each carrying its position
        /// as OriginalIndex; rebuilt on every selection and after a new person is added.
        /// </summary>
        private List<DisplayPeople> _peopleList;
        /// <summary>
        /// Subset of _peopleList whose DisplayName equals the combo box text; filter guarantees at
        /// least one element, so element 0 can always be read.
        /// </summary>
        private List<DisplayPeople> _matchingPeopleList;

        /// <summary>
        /// Redirects the form title to the custom title bar label, because the form has no border
        /// or control box.
        /// </summary>
        public override string Text
        {
            // The getter tolerates being read before InitializeComponent has created the label;
            // the setter does not.
            get { return titleBarLabel == null ? null : titleBarLabel.Text; }
            set { titleBarLabel.Text = value; }
        }

        public People SelectedPeople 
        { 
            // Reads through _selectedIndex rather than _selectedPeople, so it returns null when
            // the index is -1 or out of range for People_Data.
            get { return GetSelectedPeople(); }
            set { SetSelectedPeople(value); }
        }

        /// <summary>
        /// Index into People_Data, not into the combo box; -1 means no person is selected and keeps
        /// next disabled.
        /// </summary>
        private int _selectedIndex = -1;

        DateTimeTask _datetimetask;

        /// <summary>
        /// These placeholder instances are replaced in the constructor by buttons wrapping the
        /// designer buttons, and only the replacements get click handlers.
        /// </summary>
        MFRoundedButton exitButton = new MFRoundedButton();
        MFRoundedButton newButton = new MFRoundedButton();
        MFRoundedButton nextButton = new MFRoundedButton();

        /// <summary>
        /// Throws ArgumentException when no database is selected, so
        /// AppStatus.Current.SelectedDatabase must be set before the form is created.
        /// </summary>
        public PeopleSelect(bool isFitTest)
        {
            InitializeComponent();

            // カーソル表示
            Cursor.Show();
            // The wait cursor stays up until the end of the constructor, where the cursor is
            // hidden again.
            Cursor.Current = Cursors.WaitCursor;

            //英語以外はINFOラベルを倍の高さで表示
            if (AppStatus.Current.LocalId != "1033")
            {
                // The existing comment treats "1033" as English; every other locale gets a taller
                // label so longer messages can wrap.
                infoLabel.Height = 45;
            }

            // ディスプレイ言語に合わせてcontrolを整形
            if (AppStatus.Current.LocalId == "1036")
            {
                //idNumberとmedicalClearanceLabelのフォントを小さくする
                idNumberLabel.Font = new Font(idNumberLabel.Font.Name, 12, FontStyle.Regular);
                // The designer already uses 12 pt here, so for this locale the font is only
                // rebuilt at the same size; only "3082" shrinks to 10 pt.
                medicalClearanceLabel.Font = new Font(medicalClearanceLabel.Font.Name, 12, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")
            {
                //idNumberとmedicalClearanceLabelのフォントを小さくする
                idNumberLabel.Font = new Font(idNumberLabel.Font.Name, 10, FontStyle.Regular);
                medicalClearanceLabel.Font = new Font(medicalClearanceLabel.Font.Name, 10, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")
            {
                idNumberLabel.Font = new Font(idNumberLabel.Font.Name, 12, FontStyle.Regular);
                medicalClearanceLabel.Font = new Font(medicalClearanceLabel.Font.Name, 12, FontStyle.Regular);
            }

            // 部品初期化
            selectListLabel.Text = MaskFit.Properties.Resources.PeopleList;
            firstNameLabel.Text = MaskFit.Properties.Resources.TTL_FirstName;
            middleNameLabel.Text = MaskFit.Properties.Resources.TTL_MiddleName;
            lastNameLabel.Text = MaskFit.Properties.Resources.TTL_LastName;
            idNumberLabel.Text = MaskFit.Properties.Resources.TTL_IdNumber;
            companyLabel.Text = MaskFit.Properties.Resources.TTL_Company;
            medicalClearanceLabel.Text = MaskFit.Properties.Resources.TTL_DisplayMedicalClearance;
            testDatelabel.Text = MaskFit.Properties.Resources.TTL_TestDate;
            dueDateLabel.Text = MaskFit.Properties.Resources.TTL_DueDate;
            noteLabel.Text = MaskFit.Properties.Resources.TTL_PeopleNote;

            // All detail fields are display-only; the values come from the selected person, and
            // changes are made in PeopleEdit.
            firstNameTextBox.ReadOnly = true;
            middleNameTextBox.ReadOnly = true;
            lastNameTextBox.ReadOnly = true;
            idNumberTextBox.ReadOnly = true;
            companyTextBox.ReadOnly = true;
            medicalClearanceCheckBox.Enabled = false;
            testDateTextBox.ReadOnly = true;
            dueDateTextBox.ReadOnly = true;
            noteTextBox.ReadOnly = true;

            // データベースを取得
            MaskFit.Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
            // Checked before the buttons are built, so a missing database aborts construction with
            // no timer started.
            if (currDatabase == null) throw new ArgumentException("SelectedDatabase == null");

            _nextButton.Text = MaskFit.Properties.Resources.BTN_Next;
            // The rounded button wraps the designer button, and its own Click handler is attached
            // separately on the next line.
            nextButton = new MFRoundedButton(_nextButton, true);
            nextButton.Click += new EventHandler(nextButton_Click);
            nextButton.Enabled = false;
            nextButton.Invalidate();

            _newButton.Text = MaskFit.Properties.Resources.BTN_New_People;
            newButton = new MFRoundedButton(_newButton, true);
            newButton.Click += new EventHandler(New_button_Click);
            // Adding people is refused once the database holds 1,000,000 or more records.
            newButton.Enabled = currDatabase.People_Data.Count < 1000000; // 空ボタンが存在するので注意

            _exitButton.Text = MaskFit.Properties.Resources.BTN_Exit;
            exitButton = new MFRoundedButton(_exitButton, false);
            exitButton.Click += new EventHandler(Exit_button_Click);

            // In fit-test mode next is shown and exit moves to the left (340, 421); otherwise exit
            // takes next's usual spot at (645, 421).
            if (isFitTest == true)
            {
                nextButton.Visible = true;
                nextButton.Enabled = false;
                nextButton.Invalidate();

                infoLabel.Text = MaskFit.Properties.Resources.MSG_FitTestStep1;
                exitButton.Location = new Point(340, 421);
                exitButton.Size = new Size(150, 56);
            }
            else
            {
                nextButton.Visible = false;

                infoLabel.Text = MaskFit.Properties.Resources.HEAD_PeopleSelect;
                exitButton.Location = new Point(645, 421);
                exitButton.Size = new Size(150, 56);
            }

            // Keeps the Windows CE soft input panel off, since every text box on this form is
            // read-only.
            inputPanel1.Enabled = false;

            //時刻更新処理用Taskを作成する
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            // From here each tick writes the formatted time into DateTimelabel; next and exit stop
            // and drop the task.
            _datetimetask.Start();

            FormUtils.setDisplayStartTime();

            System.GC.Collect();

            setItems(currDatabase);
            // With _selectedIndex still -1, this leaves next disabled until a person is chosen.
            updateSelectedState();

            // カーソル非表示
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        private void PeopleSelect_Activated(object sender, System.EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            DateTimelabel.Text = e.DateTime;
        }

        private void setItems(MaskFit.Models.Database.Database currDatabase)
        {
            // ValueMember is set after DataSource here; New_button_Click later replaces only the
            // DataSource.
            peopleComboBox.DataSource = CreateDataSource(currDatabase.People_Data);
            peopleComboBox.ValueMember = "DisplayName";
        }

        /// <summary>
        /// peopleListからデータソースを作成
        /// </summary>
        /// <param name="peopleData"></param>
        /// <returns></returns>
        private List<People> CreateDataSource(List<People> peopleData)
        {
            // Sorts with the default string ordering of DisplayName, so the combo box order is
            // alphabetical regardless of insertion order.
            var peopleList = from rec in peopleData
                             orderby rec.DisplayName
                             select rec;

            List<People> newPeopleData = new List<People>(peopleList);

            // The blank People at index 0 shifts every real entry up by one; the selection handler
            // treats index 0 as 'no selection'.
            newPeopleData.Insert(0, new People());

            return newPeopleData;
        }

        // 試験者作成
        private void New_button_Click(object sender, EventArgs e)
        {
            // Shares the FormUtils click guard with the other buttons, so a rejected click does
            // nothing.
            if (FormUtils.IsDisableClick()) return;

            var dlg = new PeopleEdit(true);
            dlg.Text = this.Text; // 多言語
            var result = dlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                MaskFit.Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
                if (currDatabase == null) throw new ArgumentException("SelectedDatabase == null");

                // Rebuilds _peopleList so it includes the new record before the combo box is
                // refilled.
                prepareDisplayList(currDatabase);

                peopleComboBox.DataSource = CreateDataSource(currDatabase.People_Data);
                // The dialog hands out the person it added; that very record is selected in the
                // rebuilt list.
                peopleComboBox.SelectedIndex = ((List<People>)peopleComboBox.DataSource).IndexOf(dlg.NewEntry);

                // Called directly so the detail fields, _selectedIndex and next are refreshed even
                // when the index assignment fires no change event.
                peopleComboBox_SelectedIndexChanged(peopleComboBox, EventArgs.Empty);
            }

            System.GC.Collect();
        }

        // 試験開始（遷移）
        private void nextButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;

            // Disabled first so a second tap cannot be handled while the form is closing.
            nextButton.Enabled = false;
            nextButton.Invalidate();

            System.GC.Collect();

            // Setting DialogResult on a modal form closes it; the caller reads SelectedPeople
            // afterwards.
            DialogResult = DialogResult.OK;
            _datetimetask.Stop();
            _datetimetask = null;

        }

        /// <summary>
        /// 終了ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Exit_button_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;

            // Cancelling also clears the application-wide selection.
            AppStatus.Current.SelectedPeople = null;
            _datetimetask.Stop();
            _datetimetask = null;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private People GetSelectedPeople()
        {
            MaskFit.Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
            if (currDatabase == null) return null;
            else if (_selectedIndex < 0 || _selectedIndex >= currDatabase.People_Data.Count) return null;

            return currDatabase.People_Data[_selectedIndex];
        }

        private void SetSelectedPeople(People value)
        {
            MaskFit.Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
            if (currDatabase == null) return;

            // Only records that are in People_Data can be selected; anything else is ignored
            // without a change.
            int index = currDatabase.People_Data.IndexOf(value);
            if (index <= -1) return;

            string str = value.DisplayName;

            // The combo box is searched by display name because its indices are shifted and sorted
            // relative to People_Data.
            peopleComboBox.SelectedIndex = GetLangListIndex(str);
        }

        private void peopleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: People_Data [Smith, Adams] gives combo items [blank, Adams, Smith];
            // choosing index 2 matches "Smith" to People_Data[0], so _selectedIndex becomes 0.
            int selectedindex = peopleComboBox.SelectedIndex;

            MaskFit.Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
            if (currDatabase == null)
            {
                throw new ArgumentException("SelectedDatabase == null");
            }

            // Index 0 is the blank entry and -1 means nothing is selected; both clear the
            // selection and disable next.
            if (selectedindex <= 0 || currDatabase.Respirator_Data.Count < selectedindex)
            {
                nextButton.Enabled = false;
                nextButton.Invalidate();
                _selectedPeople = null;
            }
            else
            {
                // Falls back to the first record if no name matches; with duplicate names the loop
                // stops at the lowest People_Data index.
                People selectedPeople = currDatabase.People_Data[0];
                for (int i = 0; i < currDatabase.People_Data.Count; i++)
                {
                    if (peopleComboBox.Text == currDatabase.People_Data[i].DisplayName)
                    {
                        selectedPeople = currDatabase.People_Data[i];
                        break;
                    }
                }

                nextButton.Enabled = true;
                nextButton.Invalidate();
                _selectedPeople = selectedPeople;
            }

            prepareDisplayList(currDatabase);
            // Exact name match; when nothing matches, the single empty DisplayPeople supplies the
            // values for the fields below.
            _matchingPeopleList = filter();

            firstNameTextBox.Text = _matchingPeopleList[0].FirstName;
            middleNameTextBox.Text = _matchingPeopleList[0].MiddleName;
            lastNameTextBox.Text = _matchingPeopleList[0].LastName;
            idNumberTextBox.Text = _matchingPeopleList[0].IdNumber;
            companyTextBox.Text = _matchingPeopleList[0].Company;
            // The checkbox is ticked only when the displayed clearance text equals this exact
            // string.
            if (_matchingPeopleList[0].DisplayMedicalClearance.Equals("    v")) medicalClearanceCheckBox.Checked = true;
            else medicalClearanceCheckBox.Checked = false;
            testDateTextBox.Text = _matchingPeopleList[0].TestDate;
            dueDateTextBox.Text = _matchingPeopleList[0].DueDate;
            noteTextBox.Text = _matchingPeopleList[0].PeopleNote;
            // Taken from the first match, which is the lowest People_Data index among people
            // sharing the name, the same record the loop above picks.
            _selectedIndex = _matchingPeopleList[0].OriginalIndex;

            // Runs last, so next follows _selectedIndex and overrides the enabling done above.
            updateSelectedState();

            System.GC.Collect();
        }

        private void clearSearchConditions()
        {
            peopleComboBox.Text = "";
        }

        private bool contains(string whole, string part)
        {
            // Case-insensitive substring test; a null whole string counts as no match.
            return whole != null && whole.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void peopleGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGrid grid = sender as DataGrid;
            // Reset first so that no current row, or a sender that is not a DataGrid, leaves no
            // selection.
            _selectedIndex = -1;

            if (grid != null)
            {
                int selectedRow = grid.CurrentRowIndex;
                if (0 <= selectedRow)
                {
                    grid.Select(selectedRow);

                    // Grid rows line up with _matchingPeopleList, so the row number maps back to a
                    // People_Data index through OriginalIndex.
                    DisplayPeople selectedPeople = _matchingPeopleList[selectedRow];
                    _selectedIndex = selectedPeople.OriginalIndex;
                }
            }

            updateSelectedState();
        }


        /// <summary>
        /// searchConditionsに一致したらTrue
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool matches(DisplayPeople p)
        {
            // An empty combo box text matches nobody, so filter falls back to its single empty
            // entry.
            if (string.IsNullOrEmpty(this.peopleComboBox.Text))
            {
                return false;
            }

            string search = this.peopleComboBox.Text;

            // Exact, case-sensitive comparison; "smith" does not match "Smith".
            return Object.Equals(p.DisplayName, search);
        }

        private List<DisplayPeople> filter()
        {
            List<DisplayPeople> filterd = _peopleList.Where(p => this.matches(p)).ToList();

            if (filterd.Count == 0)
            {
                // Ensures callers can always read element 0 without checking Count.
                filterd.Add(new DisplayPeople());
            }

            return filterd;
        }

        private void prepareDisplayList(MaskFit.Models.Database.Database currDatabase)
        {
            _peopleList = new List<DisplayPeople>();
            // Records keep their database order, and i becomes OriginalIndex, the value later
            // stored in _selectedIndex.
            for (int i = 0; i < currDatabase.People_Data.Count; i++)
            {
                _peopleList.Add(
                    new DisplayPeople(i, currDatabase.People_Data[i], currDatabase.FitTest_Data)
                    );
            }

            _matchingPeopleList = this.filter();
        }

        /// <summary>
        /// _selectedIndexをもとに、人物情報パネルを更新する
        /// </summary>
        private void updateSelectedState()
        {
            // Next is enabled only for a non-negative index; range checking is left to
            // GetSelectedPeople.
            if (0 <= _selectedIndex)
            {
                nextButton.Enabled = true;
                nextButton.Invalidate();
            }
            else
            {
                nextButton.Enabled = false;
                nextButton.Invalidate();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        private int GetLangListIndex(string PeopleName)
        {
            int langlistindex = 0;

            for (int i = 0; i < peopleComboBox.Items.Count; i++)
            {
                // Each step changes SelectedIndex and so can raise SelectedIndexChanged; the loop
                // stops on the first item whose text equals the name.
                peopleComboBox.SelectedIndex = i;
                if (PeopleName.Equals(peopleComboBox.Text))
                {
                    return i;
                }
                langlistindex++;
            }

            // No match selects the blank entry at index 0, which clears the selection.
            return 0;
        }
    }
}
