/*
 * Lets the user pick one fit test of the selected database from a combo box, shows a one-row
 * summary of it in a DataGrid, and opens or prints it. The combo box lists a blank FitTest at
 * index 0 ahead of the database's tests, so index n maps to FitTest_Data[n - 1]. The combo
 * selection handler sets _selectedFitTest, enables the display and print buttons and rebinds the
 * grid; the button handlers then act on _selectedFitTest. A DateTimeTask keeps the clock label
 * updated until the exit button stops it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MaskFit.Common;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.CustomControls;
using MaskFit.Tasks;

namespace MaskFit.Forms.Database
{
    public class Fit_Test_ReportsSelect : Form
    {
        /// <summary>
        /// Built in the constructor from the designer buttons; the handlers enable and disable
        /// these objects, not the designer ones.
        /// </summary>
        private MFRoundedButton displayButton;
        private MFRoundedButton printButton;
        private MFRoundedButton exitButton;
        

        public FitTest SelectedFitTest
        {
            set
            {
                MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
                // Values not in the database are ignored. The +1 skips the blank entry, and
                // setting SelectedIndex raises SelectedIndexChanged when the index changes, which
                // refreshes the buttons and the grid.
                if(database.FitTest_Data.Contains(value))
                {
                    this._selectedFitTest = value;
                    this.fitTestReportsComboBox.SelectedIndex = database.FitTest_Data.IndexOf(value) + 1;
                }
            }
            get { return this._selectedFitTest; }
        }


        private DateTimeTask _datetimetask;
        private FitTest _selectedFitTest;
        public Fit_Test_ReportsSelect()
        {
            InitializeComponent();
            Cursor.Show();
            // The wait cursor shows while the form is set up and is hidden again at the end of the
            // constructor.
            Cursor.Current = Cursors.WaitCursor;
            
            this.titleBarLabel.Text = Properties.Resources.FitTestReports + " | " + AppStatus.Current.SelectedDatabaseName;
            this.infoLabel.Text = Properties.Resources.FIT_TEST_RECORDS_DATABASE;
            this._displayButton.Text = Properties.Resources.Display;
            // These must exist before the combo box is bound below, since binding and selecting
            // fire the selection handler, which uses them.
            this.displayButton = new MFRoundedButton(this._displayButton, true);
            this.displayButton.Click += new EventHandler(displayButton_Click);
            this.displayButton.Visible = true;
            this.displayButton.Enabled = false;
            this.displayButton.Invalidate();
            this._printButton.Text = Properties.Resources.BTN_Print;
            this.printButton = new MFRoundedButton(this._printButton, true);
            this.printButton.Click += new EventHandler(printButton_Click);
            this.printButton.Visible = true;
            this.printButton.Enabled = false;
            this.printButton.Invalidate();

            this._exitButton.Text = Properties.Resources.BTN_Exit;
            this.exitButton = new MFRoundedButton(this._exitButton, true);
            this.exitButton.Click += new EventHandler(exitButton_Click);

            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
            if(database == null)
            {
                // Thrown before any binding, so the handlers never see a null database from
                // construction.
                throw new ArgumentException("SelectedDatabase == null");
            }
            List<FitTest> fitTests = new List<FitTest>(database.FitTest_Data);
            // Placeholder at index 0 so the combo box can show "no selection" and offset every
            // real test by one.
            fitTests.Insert(0, new FitTest());
                
            this.fitTestReportsComboBox.DataSource = fitTests;
            this.fitTestReportsComboBox.DisplayMember = "DisplayName";
            // Selects the last test. With 3 tests the list holds 4 items and index 3 is
            // FitTest_Data[2]; with no tests it is 0, the blank entry, leaving both buttons
            // disabled.
            this.fitTestReportsComboBox.SelectedIndex = database.FitTest_Data.Count;

            DataGridTableStyle style = new DataGridTableStyle();

            
            if(AppStatus.Current.LocalId == "1036" || AppStatus.Current.LocalId == "3082"
                || AppStatus.Current.LocalId == "1046")
            {
                // Widened by 150 and moved left by 75, half the increase, so its horizontal centre
                // stays put for these LocalId values.
                this.fitTestReportGrid.Width = fitTestReportGrid.Width + 150;
                fitTestReportGrid.Left = fitTestReportGrid.Left - 75;
            }

            // typeof(List<FitTest>).Name is the generic name "List`1", the same for any List<T>.
            // The style therefore also carries the name of the List<DisplayFitTest> bound in the
            // selection handler.
            style.MappingName = typeof(List<FitTest>).Name;

            DataGridTextBoxColumn column = new DataGridTextBoxColumn();
            column.HeaderText = Properties.Resources.ResourceManager.GetString("DueDate");
            column.MappingName = "DisplayName";
            column.Width = 0; 
            column.NullText = "";
            style.GridColumnStyles.Add(column);

            column = new DataGridTextBoxColumn();
            column.HeaderText = Properties.Resources.ResourceManager.GetString("FULLNAME");
            // Each MappingName must equal a DisplayFitTest property name for the column to show
            // its value.
            column.MappingName = "FullName";
            column.Width = 200; 
            column.NullText = "";
            style.GridColumnStyles.Add(column);

            column = new DataGridTextBoxColumn();
            column.HeaderText = Properties.Resources.ResourceManager.GetString("ProtocolName");
            column.MappingName = "ProtocolName";
            column.Width = 200; 
            column.NullText = "";
            style.GridColumnStyles.Add(column);

            column = new DataGridTextBoxColumn();
            column.HeaderText = Properties.Resources.ResourceManager.GetString("TestDate");
            column.MappingName = "TestDate";
            column.Width = 100;
            if(AppStatus.Current.LocalId == "1036" || AppStatus.Current.LocalId == "3082"
                || AppStatus.Current.LocalId == "1046")
            {
                column.Width = 150;
            }
            column.NullText = "";
            style.GridColumnStyles.Add(column);

            column = new DataGridTextBoxColumn();
            column.HeaderText = Properties.Resources.ResourceManager.GetString("DueDate");
            column.MappingName = "DueDate";
            column.Width = 100; 
            column.Width = 100;
            if(AppStatus.Current.LocalId == "1036" || AppStatus.Current.LocalId == "3082"
                || AppStatus.Current.LocalId == "1046")
            {
                column.Width = 200;
            }
            column.NullText = "";
            style.GridColumnStyles.Add(column);


            this.fitTestReportGrid.TableStyles.Add(style);

            // datetime 表示
            this._datetimetask = new DateTimeTask();
            this._datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            this._datetimetask.Start();
            
            // Called here on opening and again in OnClosed.
            FormUtils.setDisplayStartTime();
            
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }
        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            // 日時表示更新
            this.DateTimelabel.Text = e.DateTime;
        }
        
        /// <summary>
        /// Returns early when FormUtils.IsDisableClick is true; otherwise it opens the report for
        /// the current selection and blocks until that dialog closes.
        /// </summary>
        private void displayButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;
            Fit_Test_Reports form = new Fit_Test_Reports();
            form.SelectedFitTest = this.SelectedFitTest;
            form.ShowDialog();
        }
        private void printButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;
            // Nothing is printed without a selection.
            if (this._selectedFitTest == null)
                return;

            FormUtils.Print(this._selectedFitTest, false, "Fit Test Report");
        }
        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;
            // The ticker is stopped before Close so no tick updates the label of a closing form.
            this._datetimetask.Stop();
            this._datetimetask = null;
            this.Close();
        }

        private void fitTestReportsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.fitTestReportsComboBox.SelectedIndex;
            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
            // Index 0 is the blank entry and -1 means nothing selected, so both clear the
            // selection. Example: index 2 selects FitTest_Data[1].
            if (index <= 0 || index > database.FitTest_Data.Count)
            {
                this.displayButton.Enabled = false;
                this.displayButton.Invalidate();
                this.printButton.Enabled = false;
                this.printButton.Invalidate();
                this._selectedFitTest = null;
            }
            else
            {
                FitTest result = database.FitTest_Data[index - 1];
                this._selectedFitTest = result;
                this.displayButton.Enabled = true;
                this.displayButton.Invalidate();
                // Display is always enabled for a real test; print only when Printing.IsAvailable
                // is true.
                this.printButton.Enabled = Printing.IsAvailable;
            }

            // The grid always gets a one-item list. With no selection its fields stay null and
            // show empty because every column's NullText is "".
            DisplayFitTest fitTestReportDisplay = new DisplayFitTest();
            if (this._selectedFitTest != null)
            {
                fitTestReportDisplay.FullName = _selectedFitTest.FullName;
                fitTestReportDisplay.ProtocolName = _selectedFitTest.ProtocolName;
                // The test date is formatted with the configured date format plus "HH:mm"; the due
                // date gets the date format only.
                fitTestReportDisplay.TestDate = DateTimeUtil.MFDateTimeToDisplayDateTime(_selectedFitTest.TestDate, Settings.Instance.DateAndTime.DateFormat, "HH:mm"); ;
                fitTestReportDisplay.DueDate = DateTimeUtil.MFDateToDisplayDate(_selectedFitTest.DueDate, Settings.Instance.DateAndTime.DateFormat);
            }
            List<DisplayFitTest> fitTestReportDisplays = new List<DisplayFitTest>();
            fitTestReportDisplays.Add(fitTestReportDisplay);
            fitTestReportGrid.DataSource = fitTestReportDisplays;
            this.fitTestReportGrid.Invalidate();
        }
        /// <summary>
        /// Database index of the selection as found by the grid handler, or -1.
        /// </summary>
        private int _selectedIndex = -1;

        private void fitTestReportGrid_CurrentCellChanged(object sender, EventArgs e)
        {

            DataGrid grid = sender as DataGrid;
            _selectedIndex = -1;
            if (grid != null)
            {
                int index = grid.CurrentRowIndex;
                MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
                if (index >= 0)
                {
                    grid.Select(index);
                    // The grid holds only the summary row, so the button state depends on finding
                    // the combo-box selection in the database, not on which grid row is current.
                    _selectedIndex = database.FitTest_Data.IndexOf(this._selectedFitTest);

                }
            }

            if (_selectedIndex >= 0)
            {
                this.displayButton.Enabled = true;
                this.displayButton.Invalidate();
                this.printButton.Enabled = Printing.IsAvailable;

            }
            else
            {
                this.displayButton.Enabled = false;
                this.displayButton.Invalidate();
                this.printButton.Enabled = false;
                this.printButton.Invalidate();
            }
        }

        /// <summary>
        /// Row model for the summary grid: preformatted strings whose property names the column
        /// styles map to.
        /// </summary>
        public class DisplayFitTest
        {
            public DisplayFitTest()
            {
            }

            public string FullName { get; set; }
            public string ProtocolName { get; set; }
            public string TestDate { get; set; }
            public string DueDate { get; set; }
        }
        protected override void OnClosed(EventArgs e)
        {
            // Repeats the constructor's FormUtils.setDisplayStartTime call when the form closes.
            FormUtils.setDisplayStartTime();
        }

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this._printButton = new System.Windows.Forms.Button();
            this._displayButton = new System.Windows.Forms.Button();
            this.fitTestReportGrid = new System.Windows.Forms.DataGrid();
            this.fitTestReportsComboBox = new System.Windows.Forms.ComboBox();

            this._exitButton = new System.Windows.Forms.Button();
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
            this.titleBarLabel.Text = "fitTestReportsSelect";
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.SteelBlue;
            this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.infoLabel.ForeColor = System.Drawing.Color.White;
            this.infoLabel.Location = new System.Drawing.Point(200, 35);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(400, 25);
            this.infoLabel.Text = "infoLabel";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _printButton
            // 
            this._printButton.Enabled = false;
            this._printButton.Invalidate();
            this._printButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._printButton.Location = new System.Drawing.Point(535, 95);
            this._printButton.Name = "_printButton";
            this._printButton.Size = new System.Drawing.Size(150, 56);
            this._printButton.TabIndex = 42;
            this._printButton.TabStop = false;
            this._printButton.Text = "print";
            this._printButton.Visible = false;
            this._printButton.Click += new System.EventHandler(printButton_Click);
            // 
            // _displayButton
            // 
            this._displayButton.Enabled = false;
            this._displayButton.Invalidate();
            this._displayButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._displayButton.Location = new System.Drawing.Point(125, 95);
            this._displayButton.Name = "_displayButton";
            this._displayButton.Size = new System.Drawing.Size(150, 56);
            this._displayButton.TabIndex = 43;
            this._displayButton.TabStop = false;
            this._displayButton.Text = "display";
            this._displayButton.Visible = false;
            this._displayButton.Click += new System.EventHandler(displayButton_Click);
            // 
            // fitTestReportGrid
            // 
            fitTestReportGrid.BackgroundColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.fitTestReportGrid.Font = new System.Drawing.Font("Segoe UI", 12, System.Drawing.FontStyle.Regular);
            fitTestReportGrid.HeaderBackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            fitTestReportGrid.HeaderForeColor = System.Drawing.Color.White;
            this.fitTestReportGrid.Location = new System.Drawing.Point(100, 217);
            this.fitTestReportGrid.Name = "fitTestReportGrid";
            this.fitTestReportGrid.PreferredRowHeight = 25;
            this.fitTestReportGrid.RowHeadersVisible = false;
            this.fitTestReportGrid.Size = new System.Drawing.Size(625, 55);
            this.fitTestReportGrid.TabIndex = 49;
            this.fitTestReportGrid.CurrentCellChanged += new System.EventHandler(this.fitTestReportGrid_CurrentCellChanged);
            // 
            // fitTestReportsComboBox
            // 
            this.fitTestReportsComboBox.Font = new System.Drawing.Font("Segoe UI", 12, System.Drawing.FontStyle.Regular);
            this.fitTestReportsComboBox.Location = new System.Drawing.Point(75, 165);
            this.fitTestReportsComboBox.Name = "fitTestReportsComboBox";
            this.fitTestReportsComboBox.Size = new System.Drawing.Size(650, 28);
            //受検一覧表示コンボボックス
            this.fitTestReportsComboBox.TabIndex = 109;
            this.fitTestReportsComboBox.SelectedIndexChanged += new System.EventHandler(this.fitTestReportsComboBox_SelectedIndexChanged);

            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(647, 421);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 56);
            //終了ボタン
            this._exitButton.TabIndex = 112;
            this._exitButton.Text = "exit";
            this._exitButton.Click += new System.EventHandler(exitButton_Click);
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
            // Fit_Test_ReportsSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this.fitTestReportsComboBox);
            this.Controls.Add(this.fitTestReportGrid);
            this.Controls.Add(this._displayButton);
            this.Controls.Add(this._printButton);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.titleBarLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Fit_Test_ReportsSelect";
            this.Text = "Fit_Test_ReportsSelect";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;

            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private Label titleBarLabel;
        private Label infoLabel;
        /// <summary>
        /// The designer sets _printButton and _displayButton invisible; the constructor builds the
        /// visible buttons from them.
        /// </summary>
        private Button _printButton;
        private Button _displayButton;
        private DataGrid fitTestReportGrid;
        private ComboBox fitTestReportsComboBox;
        private Button _exitButton;
        private Label DateTimelabel;

    }
}
