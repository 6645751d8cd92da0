/*
 * Shows one finished fit test as a table: a header row of exercise names, then ambient sample,
 * mask sample and fit factor rows with one column per exercise, and the overall fit factor below
 * the table. The constructor only stores the result record, the fit test and the protocol, and all
 * table building happens in the Load handler. Load first builds the header cells. It then calls
 * Datachg, which stamps the fit test with the current time and parses its comma-separated sample
 * data into the Result arrays, and only after that fills the value cells from those arrays. A
 * DateTimeTask keeps the clock label current until the back button stops it and closes the form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MaskFit.Models.Database;
using MaskFit.Common;
using MaskFit.Tasks;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.CustomControls;
using MaskFit.Models.Settings;

namespace MaskFit.Forms.Activities
{
    public class Result_s : MaskFitForm
    {
        /// <summary>
        /// Wrapper built around the designer's __backButton in the Load handler; its Click closes
        /// the form.
        /// </summary>
        MFButton_S backButton;
        MFLabelCell[] labelCells;
        MFLabelGrid labelGrid;
        /// <summary>
        /// Created and started at the end of Load; the back button stops it and clears the
        /// reference.
        /// </summary>
        private DateTimeTask _datetimetask;
        /// <summary>
        /// The constructor replaces this initializer with its argument, so the array lengths that
        /// Datachg and Load index into are those of the caller's Result.
        /// </summary>
        private Result TestResult = new Result() { TestDate = "", TestTime = "", Name="", Division="", Mask="", ASample = new double[11],
                                                    MSample = new double[11], FitFactor = new double[11], Leak = new double[11], PFactor = new double[11] };
        /// <summary>
        /// Source of the exercise names, overall fit factor, exclusion flags and comma-separated
        /// sample data; Datachg also writes the current date and time into it.
        /// </summary>
        FitTest _lastestFitTestResult;
        /// <summary>
        /// Its ValidExerciseCount sets the number of table columns and the font sizes.
        /// </summary>
        Protocol _selectProtocol;

        private ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;

        /// <summary>
        /// Designer container that owns inputPanel1; Dispose disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label DateTimelabel;
        private Label activitiesTabLabel;
        private Button __backButton;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private Panel __labelGridPanel;
        private Label label5;
        private Label label10;

        /// <summary>
        /// InitializeComponent runs before the arguments are stored; nothing that reads them runs
        /// until the Load event.
        /// </summary>
        public Result_s(Result result, FitTest fitTest , Protocol protocol)
        {
            labelGrid = new MFLabelGrid();
            InitializeComponent();

            TestResult = result;
            _lastestFitTestResult = fitTest;
            _selectProtocol = protocol;
        }

        /// <summary>
        /// Reads the fit test and protocol passed to the constructor, so a null argument throws
        /// here rather than at construction.
        /// </summary>
        private void Result_s_Load(object sender, EventArgs e)
        {
            backButton = new MFButton_S(__backButton);
            backButton.Image = global::MaskFit.Properties.Resources.MENU_Return;
            backButton.Text = "";
            backButton.KeyColor = Globals.IconKeyColor;
            backButton.HighlightColor = Globals.MenuHighlightColor;
            backButton.Click += new EventHandler(__backButton_Click);

            activitiesTabLabel.Text = "";

            label5.Text = Properties.Resources.OverallFitFactor;
            label10.Text = "";

            // Format ###0.0# keeps one or two decimals: 123.456 shows as 123.46 and 5 as 5.0.
            label10.Text = _lastestFitTestResult.OverallFitFactor.ToString("###0.0#");

            // These match the 700×275 __labelGridPanel, and every cell size below is derived from
            // them.
            const int LabelWidth = 700;
            const int LabelHeight = 275;

            // add labels for first and last fit test results
            MFLabelGrid collab = new MFLabelGrid(__labelGridPanel);
            // The grid has one leading column for the row titles plus one column per exercise, and
            // four rows: the header row and three value rows. With 5 exercises each cell is 700/6
            // = 116 pixels wide.
            collab.ColumnCount = (_selectProtocol.ValidExerciseCount + 1);
            collab.RowCount = 4;
            collab.ColorFlg = false;

            MFLabelCell[] labelCls = new MFLabelCell[(_selectProtocol.ValidExerciseCount + 1) * 4];

            int _p = 0;

            // Header row 0: column 0 is the blank corner, and column j shows the name of exercise
            // j.
            for (int j = 0; j < collab.ColumnCount; j++)
            {
                _p = 0;

                MFLabelCell tlCell = new MFLabelCell();
                // Header cells are LabelHeight/5 = 55 pixels tall, while the value cells below use
                // LabelHeight/RowCount = 68.
                tlCell.Size = new Size(LabelWidth / collab.ColumnCount, LabelHeight / 5);
                tlCell.BackColor = Globals.TitleBackColor;
                tlCell.ForeColor = Globals.TextForeColor;
                tlCell.TopMargin = 2;
                tlCell.BottomMargin = 2;
                tlCell.AddLabel(5, LabelWidth / collab.ColumnCount - 5);
                // More than five exercises means narrower columns, so the names drop from 11 to 8
                // point.
                if (_selectProtocol.ValidExerciseCount <= 5)
                {
                    tlCell.GetLabel(0).Font = new Font("Segoe UI", 11, FontStyle.Bold);
                }
                else
                {
                    tlCell.GetLabel(0).Font = new Font("Segoe UI", 8, FontStyle.Bold);
                }

                int tlCellIndex = 0;
                if (j == (_selectProtocol.ValidExerciseCount + 1))
                {
                    tlCellIndex = 9;
                }
                else
                {
                    tlCellIndex = j;
                }

                // The column index picks the exercise; each name comes from DisplayNameForExercise
                // and is passed to Utils.StrCut with a limit of 30.
                switch (tlCellIndex)
                {
                    case 0:
                        tlCell.GetLabel(0).Text = "";
                        break;

                    case 1:
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise1), 30);
                        break;

                    case 2:
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise2), 30);
                        break;

                    case 3:
                        // For LocalId "1041" the third and fourth exercise names get their own
                        // sizes: 10 point with at most five exercises, 8 point otherwise.
                        if (AppStatus.Current.LocalId == "1041")
                        {
                            if (_selectProtocol.ValidExerciseCount <= 5)
                            {
                                tlCell.GetLabel(0).Font = new Font("Segoe UI", 10, FontStyle.Bold);
                            }
                            else
                            {
                                tlCell.GetLabel(0).Font = new Font("Segoe UI", 8, FontStyle.Bold);
                            }
                        }
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise3), 30);
                        break;

                    case 4:
                        if (AppStatus.Current.LocalId == "1041")
                        {
                            if (_selectProtocol.ValidExerciseCount <= 5)
                            {
                                tlCell.GetLabel(0).Font = new Font("Segoe UI", 10, FontStyle.Bold);
                            }
                            else
                            {
                                tlCell.GetLabel(0).Font = new Font("Segoe UI", 8, FontStyle.Bold);
                            }
                        }
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise4), 30);
                        break;

                    case 5:
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise5), 30);
                        break;

                    case 6:
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise6), 30);
                        break;

                    case 7:
                        // The length test is on the raw Exercise7 value, not on its display name;
                        // more than 20 characters drops the font to 7 point.
                        if (_lastestFitTestResult.Exercise7.Length > 20)
                        {
                            tlCell.GetLabel(0).Font = new Font("Segoe UI", 7, FontStyle.Bold);
                        }
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise7), 30);
                        break;

                    case 8:
                        tlCell.GetLabel(0).Text = MaskFit.Common.Utils.StrCut(Tasks.Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise8), 30);
                        break;

                    case 9:
                        tlCell.GetLabel(0).Font = new Font("Segoe UI", 11, FontStyle.Bold);
                        break;
                }

                tlCell.GetLabel(0).BackColor = Globals.TitleBackColor;
                tlCell.GetLabel(0).ForeColor = Globals.TextForeColor;

                // _p is reset to 0 on each pass, so every header cell goes into row 0 at column j.
                collab.SetCell(_p, j, tlCell);
            }

            // Row titles fill rows 1 to 3; the case numbers match the value rows filled further
            // down.
            for (int i = 1; i < collab.RowCount; i++)
            {
                int iRow = 0;
                MFLabelCell trCell = new MFLabelCell();
                trCell.Size = new Size(LabelWidth / collab.ColumnCount, LabelHeight / 5);
                trCell.BackColor = Globals.TitleBackColor;
                trCell.ForeColor = Globals.TextForeColor;
                trCell.TopMargin = 2;
                trCell.BottomMargin = 2;
                trCell.AddLabel(5, LabelWidth / collab.ColumnCount - 5);
                if (_selectProtocol.ValidExerciseCount <= 5)
                {
                    trCell.GetLabel(0).Font = new Font("Segoe UI", 11, FontStyle.Bold);
                }
                else
                {
                    trCell.GetLabel(0).Font = new Font("Segoe UI", 9, FontStyle.Bold);
                }

                switch (i)
                {
                    case 1:
                        trCell.GetLabel(0).Text = Properties.Resources.AmbientSample;
                        break;

                    case 2:
                        trCell.GetLabel(0).Text = Properties.Resources.MaskSample;
                        break;

                    case 3:
                        trCell.GetLabel(0).Text = Properties.Resources.FitFactor;
                        break;
                }

                trCell.GetLabel(0).BackColor = Globals.TitleBackColor;
                trCell.GetLabel(0).ForeColor = Globals.TextForeColor;

                // iRow stays 0, which puts each title in column 0 of row i.
                collab.SetCell(i, iRow, trCell);
            }

            // Datachg must run here, before the font check and the value cells, because both read
            // the TestResult arrays it fills.
            Datachg();

            double d1 = 0;
            double d2 = 0;

            float _labelFontSize = 12;

            // With more than four exercises the values start at 12 point and drop to 11 as soon as
            // any ambient, mask or fit factor value exceeds 9999. The loop runs over ASample's
            // length, so MSample and FitFactor must be at least as long. With four or fewer
            // exercises the wider columns allow 15 point.
            if (_selectProtocol.ValidExerciseCount > 4)
            {
                for (int j = 0; j < TestResult.ASample.Count(); j++)
                {
                    if (TestResult.ASample[j] > 9999)
                    {
                        _labelFontSize = 11;
                        break;
                    }
                    else if (TestResult.MSample[j] > 9999)
                    {
                        _labelFontSize = 11;
                        break;
                    }
                    else if (TestResult.FitFactor[j] > 9999)
                    {
                        _labelFontSize = 11;
                        break;
                    }
                }
            }
            else
            {
                _labelFontSize = 15;
            }

            // add labels for amb,mask, and ff 
            for (int j = 1; j < collab.ColumnCount; j++)
            {
                for (int i = 1; i < collab.RowCount; i++)
                {
                    MFLabelCell lCell = new MFLabelCell();
                    lCell.Size = new Size(LabelWidth / collab.ColumnCount, LabelHeight / collab.RowCount);
                    lCell.BackColor = Globals.BelvoliaBlue;
                    lCell.ForeColor = Globals.TextForeColor;
                    lCell.TopMargin = 2;
                    lCell.BottomMargin = 2;
                    lCell.AddLabel(5, LabelWidth / collab.ColumnCount - 5);

                    lCell.GetLabel(0).Font = new Font("Segoe UI", _labelFontSize, FontStyle.Bold);
                    lCell.GetLabel(0).TextAlign = System.Drawing.ContentAlignment.TopRight;

                    switch (i)
                    {
                        case 1:
                            lCell.GetLabel(0).Text = TestResult.ASample[j - 1].ToString("#####0.0#");
                            break;

                        case 2:
                            lCell.GetLabel(0).Text = TestResult.MSample[j - 1].ToString("#####0.0#");
                            break;

                        case 3:
                            // A fit factor above 9999 is shown as the fixed text >9999.00 instead
                            // of the number; others use ##0.0#, so 250.456 shows as 250.46.
                            if (TestResult.FitFactor[j - 1] > 9999)
                            {
                                lCell.GetLabel(0).Text = ">9999.00";
                            }
                            else
                            {
                                lCell.GetLabel(0).Text = TestResult.FitFactor[j - 1].ToString("##0.0#");
                            }


                            d1 += TestResult.FitFactor[j - 1];
                            break;

                        case 4:
                            if (TestResult.FitFactor[j - 1] > 9999)
                            {
                                lCell.GetLabel(0).Text = ">9999.00";
                            }
                            else
                            {
                                lCell.GetLabel(0).Text = TestResult.PFactor[j - 1].ToString("##0.0#");

                            }


                            d2 += TestResult.PFactor[j - 1];
                            break;
                    }

                    lCell.GetLabel(0).BackColor = Globals.BelvoliaBlue;
                    lCell.GetLabel(0).ForeColor = Globals.TextBackColor;

                    collab.SetCell(i, j, lCell);

                    // Slots use a stride of 4 per exercise column: column 2, row 3 goes to
                    // (2-1)*4+3-1 = 6. The cell's Tag holds the same index.
                    labelCls[(j - 1) * 4 + i - 1] = lCell;
                    lCell.Tag = (j - 1) * 4 + i - 1;
                }
            }

            for (int i = 0; i < collab.RowCount + 1; i++)
            {
                collab.SetHorizontalGrid(i, true);
            }

            for (int i = 0; i < collab.ColumnCount + 1; i++)
            {
                collab.SetVerticalGrid(i, true);
            }

            Controls.Add(collab);

            // set date/time of this activities
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            _datetimetask.Start();

            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Copies the fit test into TestResult. It stamps both with the current time, parses
        /// Custom1Data as ambient and mask pairs, takes each fit factor (or 0 for an excluded
        /// exercise), and parses Custom2Data into Leak. It loops over the fit test's own
        /// ValidExerciseCount, while the grid's columns come from the protocol's count.
        /// </summary>
        private void Datachg()
        {

            DateTime currentDateTime = DateTime.Now;

            // DB データ上書き
            _lastestFitTestResult.TestDate = currentDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            // TestDate carries both date and time; TestTime holds the time alone.
            _lastestFitTestResult.TestTime = currentDateTime.ToString("HH:mm:ss");

            TestResult.TestDate = _lastestFitTestResult.TestDate;
            TestResult.TestTime = _lastestFitTestResult.TestTime;

            // Custom1Data holds two values per exercise, ambient then mask: "1200.5,3.2,1180,2.9"
            // gives ASample[0]=1200.5, MSample[0]=3.2, ASample[1]=1180 and MSample[1]=2.9. Fewer
            // than 2×ValidExerciseCount entries throws IndexOutOfRangeException. double.Parse
            // throws FormatException on non-numeric text and uses the current culture's decimal
            // separator.
            string[] strAry = _lastestFitTestResult.Custom1Data.Split(',');
            int iPoint = 0;

            for (int i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                TestResult.ASample[i] = double.Parse(strAry[iPoint + 0]);
                TestResult.MSample[i] = double.Parse(strAry[iPoint + 1]);
                iPoint += 2;
            }

            // Exercise i maps to FitFactor(i+1) and Exclude(i+1); an excluded exercise stores 0,
            // so its fit factor cell shows 0.0.
            for (int i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                switch (i)
                {
                    case 0:
                        if (!_lastestFitTestResult.Exclude1)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor1;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 1:
                        if (!_lastestFitTestResult.Exclude2)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor2;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 2:
                        if (!_lastestFitTestResult.Exclude3)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor3;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 3:
                        if (!_lastestFitTestResult.Exclude4)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor4;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 4:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude5)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor5;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 5:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude6)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor6;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 6:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude7)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor7;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 7:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude8)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor8;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 8:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude9)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor9;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 9:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude10)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor10;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 10:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude11)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor11;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;

                    case 11:
                        //保留エクササイズ対応
                        if (!_lastestFitTestResult.Exclude12)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor12;
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                }
            }

            // Custom2Data holds one leak value per exercise, indexed the same way; too few entries
            // throws as above.
            strAry = _lastestFitTestResult.Custom2Data.Split(',');

            for (int i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                TestResult.Leak[i] = double.Parse(strAry[i]);
            }

            strAry = _lastestFitTestResult.Custom3Data.Split(',');
        }

        /// <summary>
        /// Back button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void __backButton_Click(object sender, EventArgs e)
        {
            // Stops the clock task before the form closes, so no further ticks update its label.
            _datetimetask.Stop();
            _datetimetask = null;

            Close();
        }

        /// <summary>
        /// Timer updating date/time in this dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            // The date uses the current culture's short format, while the time is always 24-hour
            // HH:mm.
            DateTimelabel.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString("HH:mm");
        }

        /// <summary>
        /// Disposing components also disposes inputPanel1, which was created with that container.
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
        /// Designer layout: a blue title strip and clock along the top, the 700×275 grid panel at
        /// (21,53), the overall fit factor caption and value at y 358, and a 60×60 back button at
        /// (727,415). The controls span 800 pixels across, and the form opens maximized and
        /// borderless with AutoScroll on. Load is wired last, so Result_s_Load runs when the form
        /// is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DateTimelabel = new Label();
            this.activitiesTabLabel = new Label();
            this.__backButton = new Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.__labelGridPanel = new Panel();
            this.label5 = new Label();
            this.label10 = new Label();
            this.SuspendLayout();
            // 
            // DateTimelabel
            // 
            this.DateTimelabel.BackColor = Color.FromArgb(9, 147, 219);
            this.DateTimelabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.DateTimelabel.ForeColor = Color.White;
            this.DateTimelabel.Location = new Point(628, 0);
            this.DateTimelabel.Name = "DateTimelabel";
            this.DateTimelabel.Size = new Size(172, 24);
            this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // activitiesTabLabel
            // 
            this.activitiesTabLabel.BackColor = Color.FromArgb(9, 147, 219);
            this.activitiesTabLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.activitiesTabLabel.ForeColor = Color.White;
            this.activitiesTabLabel.Location = new Point(0, 0);
            this.activitiesTabLabel.Name = "activitiesTabLabel";
            this.activitiesTabLabel.Size = new Size(800, 24);
            this.activitiesTabLabel.Text = "Measurement result";
            this.activitiesTabLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // __backButton
            // 
            this.__backButton.BackColor = Color.FromArgb(0, 21, 58);
            this.__backButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.__backButton.ForeColor = SystemColors.ActiveCaptionText;
            this.__backButton.Location = new Point(727, 415);
            this.__backButton.Name = "__backButton";
            this.__backButton.Size = new Size(60, 60);
            this.__backButton.TabIndex = 51;
            this.__backButton.TabStop = false;
            this.__backButton.Tag = "MFButton_S";
            this.__backButton.Text = "BACK";
            // 
            // __labelGridPanel
            // 
            this.__labelGridPanel.Location = new Point(21, 53);
            this.__labelGridPanel.Name = "__labelGridPanel";
            this.__labelGridPanel.Size = new Size(700, 275);
            // 
            // label5
            // 
            this.label5.Font = new Font("Segoe UI", 20F, FontStyle.Regular);
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(112, 358);
            this.label5.Name = "label5";
            this.label5.Size = new Size(344, 38);
            this.label5.Text = "Over All Fit Factor";
            // 
            // label10
            // 
            this.label10.Font = new Font("Segoe UI", 20F, FontStyle.Regular);
            this.label10.ForeColor = Color.White;
            this.label10.Location = new Point(481, 358);
            this.label10.Name = "label10";
            this.label10.Size = new Size(168, 38);
            this.label10.Text = "100.00";
            // 
            // Result_s
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(0, 21, 58);
            this.ClientSize = new Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.__labelGridPanel);
            this.Controls.Add(this.__backButton);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.activitiesTabLabel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Result_s";
            this.Text = "Result_s";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Result_s_Load);
            this.ResumeLayout(false);
        }
    }
}
