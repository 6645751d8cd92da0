/*
 * Runs the final fit-test screen: a borderless WinForms form that shows the selected person,
 * respirator and protocol, starts a ProtocolTask when Start is pressed, and fills a two-column
 * grid of up to twelve exercise results as the task raises its events. Exercise index i is placed
 * in labelCells by parity: even indices go to the left column and odd ones to the right, so each
 * pair shares a row. Progress, fit-factor and abort events pass through evaluate, which colours
 * each cell and may end the run early. ProtocolDidFinish computes the overall result, saves it to
 * the selected database and keeps it for printing, the result dialog and CSV export. Back, New
 * Test and Exit release the nebulizer if this form reset it, stop the clock task and close with
 * Cancel, Retry or Abort for the caller to act on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using MaskFit.Common;
using MaskFit.CustomControls;
using MaskFit.Forms.Common;
using MaskFit.Models;
using MaskFit.Models.Settings;
using MaskFit.Models.Database;
using MaskFit.Tasks;
using MaskFit.Properties;

namespace MaskFit.Forms.Activities
{
    /// <summary>
    /// 「mark3 Verify required Employee and Respirator Infomation」画面のフォームです。
    /// </summary>
    public class Verify_Employee_and_Respirator_Infomation : Form, IStopFormOwner
    {
        //--------------------------------------
        // Private Constants
        //--------------------------------------
		private const string NoData = "-";

        //--------------------------------------
        // Private Immutable Fields
        //--------------------------------------
		private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Shows progress through the current phase; its range and value come from the ProgressTask
	    /// events, and it is hidden once a run finishes.
	    /// </summary>
	    private ProgressBar progressBar1;
	    private Label progressLabel;
		/// <summary>
		/// Plain buttons placed by InitializeComponent; the constructor wraps each one in an
		/// MFRoundedButton, and the rest of the form works through those wrappers.
		/// </summary>
		private Button _backButton;
		private Button _startButton;
		private Button _exitButton;
		private Button _newTestButton;
		private Button _printButton;

        //--------------------------------------
        // Private Fields
        //--------------------------------------
        private double FFDelta;
        /// <summary>
        /// Read once in the constructor. Its ModelSel flag decides whether fit-factor text is
        /// formatted with the task's N95 mode (or the respirator class) or with false.
        /// </summary>
        private ValidationCheckSettings AF9Model;
		/// <summary>
		/// True from the point where a test start calls NebulizerTask.Instance.Reset(true) until a
		/// back, new-test, exit, stop or finish path calls Set(); each of those paths checks it
		/// first, so Set runs once per reset.
		/// </summary>
		private bool TaskStop;

		private Label infoLabel;
		/// <summary>
		/// Ten rows by two columns: row 0 holds the column headers, rows 1 to 6 the exercises, row
		/// 7 the section titles, and rows 8 and 9 the summary values.
		/// </summary>
		private MFLabelGrid labelGrid;
		/// <summary>
		/// Exercise cells in display order: slots 0 to 5 are rows 1 to 6 of the left column, and
		/// slots 6 to 11 are the same rows of the right column. The even/odd index mapping in the
		/// handlers below points into this array.
		/// </summary>
		private MFLabelCell[] labelCells;
		/// <summary>
		/// Direct references to summary cells, taken from the grid after it is built: overall fit
		/// factor (8,0), ambient (8,1), pass value (9,0) and mask concentration (9,1).
		/// </summary>
		private MFLabelCell overallFitFactorCell;
		private MFLabelCell ambientCell;
		private MFLabelCell passValueCell;
		private MFLabelCell maskCell;
		/// <summary>
		/// Host panel whose area the MFLabelGrid is built over in the constructor.
		/// </summary>
		private Panel __labelGridPanel;
		private Label messageLabel;
		private Label titleBarLabel;
		private Label warningsLabel;
		private MFRoundedButton exitButton;
		private MFRoundedButton backButton;
		private MFRoundedButton resultButton;
		private MFRoundedButton printButton;
		private MFRoundedButton newTestButton;
		private MFRoundedButton startButton;

		/// <summary>
		/// Non-null only while the stop confirmation is open. Every path that closes it sets it
		/// back to null, so the null check before Close is enough to avoid closing it twice.
		/// </summary>
		private TestStop			_stopForm;

		/// <summary>
		/// The current run. A new one is created on each Start press and set to null at the end of
		/// ProtocolDidFinish, but it is left in place after a stop or an abort.
		/// </summary>
		private ProtocolTask		_protocolTask;
		/// <summary>
		/// The last buzzer pattern started; buzz waits on it before it starts a new one.
		/// </summary>
		private BuzzerTask			_buzzerTask;
		private DateTimeTask		_datetimetask;
		/// <summary>
		/// Set true when a run starts and false by setupForTestFinished. ProtocolDidFinish reads it
		/// to tell a run that ended normally from one already ended by stop, abort or early
		/// termination.
		/// </summary>
		private bool				_isTesting;
		private Label DateTimelabel;
		/// <summary>
		/// Most recent finished result, used by Print, Result and CSV export. It is null until a
		/// run finishes with _isTesting still true, and the stop button clears it.
		/// </summary>
		private FitTest				_lastestFitTestResult;
        private CheckBox LeakOn_checkBox;
        private Button _ResultButton;
        private Button _switchPanelButton;
        private MFRoundedButton switchPanelButton;
        private PictureBox pictureBox1;
        /// <summary>
        /// Phase number from the last progress tick. The leak-rate checkbox handler reads it to
        /// choose between CalcFitFactor and RecalcFitFactor.
        /// </summary>
        private int _lastProgressPhase;
        /// <summary>
        /// Copy of the result used for export. Datachg fills it from _lastestFitTestResult, and the
        /// constructor sizes its per-exercise arrays to 11.
        /// </summary>
        private Result TestResult;
        /// <summary>
        /// Position in currentExerciseFrames of the next animation frame to show;
        /// GetNewExerciseImage wraps it back to 0.
        /// </summary>
        private int currentExerciseFrameIndex;
        private Image[] currentExerciseFrames;

        /// <summary>
        /// Disposes the components container only on an explicit Dispose, then lets Form release
        /// the controls.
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
        /// Creates the fixed controls at absolute pixel positions and wires the plain buttons'
        /// Click events. AutoScaleMode is None, so nothing is rescaled. The grid itself is built
        /// later in the constructor over __labelGridPanel. Controls added earlier sit above later
        /// ones in z-order, so the panel, added last, lies beneath the labels and the picture box.
        /// The assignment to this.Text runs through the Text override, which is why titleBarLabel
        /// must already exist at that point.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Verify_Employee_and_Respirator_Infomation));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressLabel = new System.Windows.Forms.Label();
            this._backButton = new System.Windows.Forms.Button();
            this._startButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this._newTestButton = new System.Windows.Forms.Button();
            this._printButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.__labelGridPanel = new System.Windows.Forms.Panel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.warningsLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.LeakOn_checkBox = new System.Windows.Forms.CheckBox();
            this._ResultButton = new System.Windows.Forms.Button();
            this._switchPanelButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(159, 458);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(481, 10);
            // 
            // progressLabel
            // 
            this.progressLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.Location = new System.Drawing.Point(160, 425);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(479, 25);
            this.progressLabel.Text = "progressLabel";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _backButton
            // 
            this._backButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._backButton.Location = new System.Drawing.Point(5, 421);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(150, 52);
            this._backButton.TabIndex = 2;
            this._backButton.TabStop = false;
            this._backButton.Text = "back";
            this._backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // _startButton
            // 
            this._startButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._startButton.Location = new System.Drawing.Point(645, 421);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(150, 56);
            this._startButton.TabIndex = 3;
            this._startButton.Text = "start";
            this._startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(645, 28);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 44);
            this._exitButton.TabIndex = 4;
            this._exitButton.Text = "exit";
            this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // _newTestButton
            // 
            this._newTestButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._newTestButton.Location = new System.Drawing.Point(489, 421);
            this._newTestButton.Name = "_newTestButton";
            this._newTestButton.Size = new System.Drawing.Size(150, 56);
            this._newTestButton.TabIndex = 0;
            this._newTestButton.TabStop = false;
            this._newTestButton.Text = "newTest";
            this._newTestButton.Visible = false;
            this._newTestButton.Click += new System.EventHandler(this.newTestButton_Click);
            // 
            // _printButton
            // 
            this._printButton.Enabled = false;
            this._printButton.Invalidate();
            this._printButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._printButton.Location = new System.Drawing.Point(333, 421);
            this._printButton.Name = "_printButton";
            this._printButton.Size = new System.Drawing.Size(150, 56);
            this._printButton.TabIndex = 1;
            this._printButton.TabStop = false;
            this._printButton.Text = "print";
            this._printButton.Visible = false;
            this._printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.infoLabel.ForeColor = System.Drawing.Color.White;
            this.infoLabel.Location = new System.Drawing.Point(160, 37);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(480, 95);
            this.infoLabel.Text = "SAMPLE, Person, ID0001\r\n3M 8210 DISPOSABLE [100]\r\nANSI/AIHA Z80.10-2001\r\nMask Size: M, Operator XY";
            // 
            // __labelGridPanel
            // 
            this.__labelGridPanel.Location = new System.Drawing.Point(19, 136);
            this.__labelGridPanel.Name = "__labelGridPanel";
            this.__labelGridPanel.Size = new System.Drawing.Size(761, 254);
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = System.Drawing.Color.FromArgb(0, 36, 73);
            this.messageLabel.Font = new System.Drawing.Font("Segoe UI", 32F, System.Drawing.FontStyle.Bold);
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.Location = new System.Drawing.Point(0, 25);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(800, 71);
            this.messageLabel.Text = "EXCERCISE";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            // warningsLabel
            // 
            this.warningsLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.warningsLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.warningsLabel.ForeColor = System.Drawing.Color.Black;
            this.warningsLabel.Location = new System.Drawing.Point(19, 393);
            this.warningsLabel.Name = "warningsLabel";
            this.warningsLabel.Size = new System.Drawing.Size(761, 25);
            this.warningsLabel.Text = "warnings";
            this.warningsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.warningsLabel.Visible = false;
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
            // LeakOn_checkBox
            // 
            this.LeakOn_checkBox.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.LeakOn_checkBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this.LeakOn_checkBox.ForeColor = System.Drawing.Color.White;
            this.LeakOn_checkBox.Location = new System.Drawing.Point(660, 95);
            this.LeakOn_checkBox.Name = "LeakOn_checkBox";
            this.LeakOn_checkBox.Size = new System.Drawing.Size(135, 25);
            this.LeakOn_checkBox.TabIndex = 8;
            this.LeakOn_checkBox.Text = "漏れ率表示";
            this.LeakOn_checkBox.CheckStateChanged += new System.EventHandler(this.LeakOn_checkBox_CheckStateChanged);
            // 
            // _ResultButton
            // 
            this._ResultButton.Enabled = false;
            this._ResultButton.Invalidate();
            this._ResultButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._ResultButton.Location = new System.Drawing.Point(177, 421);
            this._ResultButton.Name = "_ResultButton";
            this._ResultButton.Size = new System.Drawing.Size(150, 56);
            this._ResultButton.TabIndex = 17;
            this._ResultButton.TabStop = false;
            this._ResultButton.Text = "Result";
            this._ResultButton.Visible = false;
            this._ResultButton.Click += new System.EventHandler(this.ResultButton_Click);
            // 
            // _switchPanelButton
            // 
            this._switchPanelButton.Enabled = false;
            this._switchPanelButton.Invalidate();
            this._switchPanelButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
            this._switchPanelButton.Location = new System.Drawing.Point(333, 102);
            this._switchPanelButton.Name = "_switchPanelButton";
            this._switchPanelButton.Size = new System.Drawing.Size(150, 30);
            this._switchPanelButton.TabIndex = 28;
            this._switchPanelButton.TabStop = false;
            this._switchPanelButton.Text = "Switch View";
            this._switchPanelButton.Visible = false;
            this._switchPanelButton.Click += new System.EventHandler(this.switchPanelButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(253, 253, 253);
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(287, 138);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(250, 250);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.Visible = false;
            // 
            // Verify_Employee_and_Respirator_Infomation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._switchPanelButton);
            this.Controls.Add(this._ResultButton);
            this.Controls.Add(this.LeakOn_checkBox);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this._newTestButton);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.warningsLabel);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this._printButton);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this._startButton);
            this.Controls.Add(this._backButton);
            this.Controls.Add(this.__labelGridPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Verify_Employee_and_Respirator_Infomation";
            this.Text = "Fit Test: Step 4 of 4 | Demo-Training Mode";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.Verify_Employee_and_Respirator_Infomation_Activated);
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Redirects the form title to titleBarLabel, because the form has no border or caption of
		/// its own.
		/// </summary>
		public override string Text
		{
			get
			{
				// Returns null while titleBarLabel has not been created yet, rather than
				// dereferencing it.
				return titleBarLabel == null ? null : titleBarLabel.Text;
			}
			set
			{
				// Requires titleBarLabel to exist; InitializeComponent creates it before it sets
				// Text.
				titleBarLabel.Text = value;
			}
		}

        /// <summary>
        /// Text of the yellow warning strip. An empty value hides the strip, and a hidden strip
        /// reads back as an empty string.
        /// </summary>
        public string Warning
		{
			get
			{
				// A hidden label still keeps its text, so visibility rather than Text decides what
				// the getter returns.
				if(warningsLabel.Visible == false) return "";
				return warningsLabel.Text;
			}
			set
			{
                // null and "" are treated the same way: the strip is hidden and cleared.
                if (string.IsNullOrEmpty(value))
                {
                    this.warningsLabel.Visible = false;
                    this.warningsLabel.Text = "";
				}
				else
				{
				    this.warningsLabel.Visible = true;
				    this.warningsLabel.Text = value;
				}
			}
		}

        //--------------------------------------
        // Constructors & Destructor
        //--------------------------------------
        public Verify_Employee_and_Respirator_Infomation()
        {

            this.AF9Model = Settings.Instance.ValidationCheckSettings;		// モデルワーク波形解析用の取得
            // The test date and time start empty, and each per-exercise array holds 11 entries
            // until Datachg fills them.
            TestResult = new Result();
            TestResult.TestDate = "";
            TestResult.TestTime = "";
            TestResult.ASample = new double[11];
            TestResult.MSample = new double[11];
            TestResult.FitFactor = new double[11];
            TestResult.Leak = new double[11];
            TestResult.PFactor = new double[11];
            // Sized from Protocol.MaxExerciseCount. The grid loops below fill slots 0 to 11 and
            // setupForTesting reads every slot, so that count and the twelve cells built here must
            // match.
            labelCells = new MFLabelCell[Protocol.MaxExerciseCount];
            // Must run after labelCells exists and before the wrapper and grid code below, all of
            // which read the controls it creates.
            this.InitializeComponent();

            // The form stays disabled under a wait cursor for the rest of construction and is
            // enabled again at the end.
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;
            this.Enabled = false;
            this.Refresh();


            // hand-made inits
            //
            _backButton.Text = Resources.BTN_Back;
            // Each wrapper subscribes its own Click handler alongside the one InitializeComponent
            // attached to the plain button; FormUtils.IsDisableClick at the top of the handlers
            // gates the clicks.
            backButton = new MFRoundedButton(_backButton, true);
            backButton.Click += new EventHandler(backButton_Click);

            startButton = new MFRoundedButton(_startButton, true);
            startButton.Click += new EventHandler(startButton_Click);

            printButton = new MFRoundedButton(_printButton, true);
            printButton.Click += new EventHandler(printButton_Click);

            exitButton = new MFRoundedButton(_exitButton, true);
            exitButton.Click += new EventHandler(exitButton_Click);

            newTestButton = new MFRoundedButton(_newTestButton, true);
            newTestButton.Click += new EventHandler(newTestButton_Click);

            resultButton = new MFRoundedButton(_ResultButton, true);
            resultButton.Click += new EventHandler(ResultButton_Click);

            // The switch-view wrapper is the only one built with false as its second argument.
            switchPanelButton = new MFRoundedButton(_switchPanelButton, false);
            switchPanelButton.Click += new EventHandler(switchPanelButton_Click);

            printButton.Text = Resources.BTN_Print;
            // Print starts enabled only when a printer is available; the clock tick re-reads
            // Printing.IsAvailable every time it fires.
            printButton.Enabled = Printing.IsAvailable;
            newTestButton.Text = Resources.BTN_NewTest;
            exitButton.Text = Resources.BTN_Exit;

            //発注対応フィットファクター　追加2018/06/14　---------------
            LeakOn_checkBox.Text = Resources.DispLeakrate;
            LeakOn_checkBox.BackColor = Color.FromArgb(0, 21, 58);
            LeakOn_checkBox.ForeColor = Color.White;

            // The leak-rate checkbox is visible only when LocalId is "1041". Elsewhere it stays
            // hidden and unchecked, so every format call receives false for leak display.
            if (AppStatus.Current.LocalId == "1041")
            {
                LeakOn_checkBox.Visible = true;
            }
            else
            {
                LeakOn_checkBox.Visible = false;
            }
            //------------------------------------

            resultButton.Visible = false;
            // Caption of the Result button, which is created hidden and stays hidden here.
            resultButton.Text = Resources.PRNT_Results;        //発注対応フィットファクター 追加2018/06/14

            // Per-LocalId font size for the New Test caption: 16 for "1036" and "3082", 18 for
            // "1046", and the designer size otherwise.
            if (AppStatus.Current.LocalId == "1036")
            {
                newTestButton.Font = new Font(newTestButton.Font.Name, 16, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")
            {
                newTestButton.Font = new Font(newTestButton.Font.Name, 16, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")
            {
                newTestButton.Font = new Font(newTestButton.Font.Name, 18, FontStyle.Regular);
            }

            //----------------------
            //
            // LabelGrid
            //
            this.labelGrid = new MFLabelGrid(this.__labelGridPanel);
            // Two columns by ten rows; cells are placed with SetCell(row, column, cell).
            this.labelGrid.ColumnCount = 2;
            this.labelGrid.RowCount = 10;

            // Row 0 of both columns: bold header cells.
            for (var column = 0; column < 2; column++)
            {
                var row = 0;
                var cell = new MFLabelCell();
                cell.Size = new Size(380, 24);
                cell.BackColor = Globals.BelvoliaBlue;
                cell.ForeColor = Globals.StandardTextColor;
                cell.TopMargin = 2;
                cell.BottomMargin = 2;
                // Every cell carries two labels: label 0 is the name column and label 1 the value
                // column. The numbers passed to AddLabel are used as given.
                cell.AddLabel(10, 230);
                cell.AddLabel(20, 110);
                cell.GetLabel(0).Font = new Font("Segoe UI", 12, FontStyle.Bold);
                cell.GetLabel(0).Text = Resources.ExercizeName;
                cell.GetLabel(0).BackColor = Globals.BelvoliaBlue;
                cell.GetLabel(0).ForeColor = Globals.StandardTextColor;
                cell.GetLabel(1).Font = new Font("Segoe UI", 12, FontStyle.Bold);
                cell.GetLabel(1).Text = Resources.TTL_Excl;
                cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                cell.GetLabel(1).BackColor = Globals.BelvoliaBlue;
                cell.GetLabel(1).ForeColor = Globals.StandardTextColor;
                this.labelGrid.SetCell(row, column, cell);
            }

            // Rows 1 to 6 of both columns: the twelve exercise cells, also recorded in labelCells.
            for (var column = 0; column < 2; column++)
            {
                for (var row = 1; row < 7; row++)
                {
                    var cell = new MFLabelCell();
                    cell.Size = new Size(380, 24);
                    cell.BackColor = Globals.BelvoliaBlue;
                    cell.ForeColor = Globals.StandardTextColor;
                    cell.TopMargin = 2;
                    cell.BottomMargin = 2;
                    cell.AddLabel(10, 230);
                    cell.AddLabel(20, 110);
                    cell.GetLabel(0).Text = "";
                    cell.GetLabel(0).BackColor = Globals.BelvoliaBlue;
                    cell.GetLabel(0).ForeColor = Globals.StandardTextColor;
                    cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                    cell.GetLabel(1).BackColor = Globals.BelvoliaBlue;
                    cell.GetLabel(1).ForeColor = Globals.StandardTextColor;
                    this.labelGrid.SetCell(row, column, cell);
                    // Example: column 1, row 3 gives 1*6 + 3 - 1 = 8, so labelCells[8] is the
                    // third row of the right column; the Tag holds the same slot number.
                    this.labelCells[column*6 + row - 1] = cell;
                    cell.Tag = column*6 + row - 1;
                }
            }

            // Row 7 of both columns: bold section titles whose value label stays empty.
            for (var column = 0; column < 2; column++)
            {
                var row = 7;
                var cell = new MFLabelCell();
                cell.Size = new Size(380, 24);
                cell.BackColor = Globals.BelvoliaBlue;
                cell.ForeColor = Globals.StandardTextColor;
                cell.TopMargin = 2;
                cell.BottomMargin = 2;
                cell.AddLabel(10, 230);
                cell.AddLabel(20, 110);
                cell.GetLabel(0).Font = new Font("Segoe UI", 12, FontStyle.Bold);
                cell.GetLabel(0).BackColor = Globals.BelvoliaBlue;
                cell.GetLabel(0).ForeColor = Globals.StandardTextColor;
                cell.GetLabel(1).Font = new Font("Segoe UI", 12, FontStyle.Bold);
                cell.GetLabel(1).Text = "";
                cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                cell.GetLabel(1).BackColor = Globals.BelvoliaBlue;
                cell.GetLabel(1).ForeColor = Globals.StandardTextColor;
                this.labelGrid.SetCell(row, column, cell);
            }

            // Rows 8 and 9 of both columns: summary values, which show NoData until a run writes
            // to them.
            for (var column = 0; column < 2; column++)
            {
                for (var row = 8; row < 10; row++)
                {
                    var cell = new MFLabelCell();
                    cell.Size = new Size(380, 24);
                    cell.BackColor = Globals.BelvoliaBlue;
                    cell.ForeColor = Globals.StandardTextColor;
                    cell.TopMargin = 2;
                    cell.BottomMargin = 2;
                    cell.AddLabel(10, 230);
                    cell.AddLabel(20, 110);
                    cell.GetLabel(0).BackColor = Globals.BelvoliaBlue;
                    cell.GetLabel(0).ForeColor = Globals.StandardTextColor;
                    cell.GetLabel(1).Text = NoData;
                    cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                    cell.GetLabel(1).BackColor = Globals.BelvoliaBlue;
                    cell.GetLabel(1).ForeColor = Globals.StandardTextColor;
                    this.labelGrid.SetCell(row, column, cell);
                }
            }

            // These four references are taken after SetCell, so later writes go straight to the
            // displayed cells.
            this.overallFitFactorCell = this.labelGrid.GetCell(8, 0);
            this.ambientCell = this.labelGrid.GetCell(8, 1);
            this.passValueCell = this.labelGrid.GetCell(9, 0);
            this.maskCell = this.labelGrid.GetCell(9, 1);

            // Horizontal lines under rows 0, 1, 7 and 8, and a vertical divider at column 1,
            // separate headers, exercises and summary.
            this.labelGrid.SetHorizontalGrid(0, true);
            this.labelGrid.SetHorizontalGrid(1, true);
            this.labelGrid.SetHorizontalGrid(7, true);
            this.labelGrid.SetHorizontalGrid(8, true);
            this.labelGrid.SetVerticalGrid(1, true);

            // Chained assignment: both columns get the same header text.
            this.labelGrid.GetCell(0, 0).GetLabel(0).Text = this.labelGrid.GetCell(0, 1).GetLabel(0).Text = Resources.ExercizeName;
            this.labelGrid.GetCell(0, 0).GetLabel(1).Text = this.labelGrid.GetCell(0, 1).GetLabel(1).Text = Resources.FitFactor;
            this.labelGrid.GetCell(7, 0).GetLabel(0).Text = Resources.FitFactor;
            this.labelGrid.GetCell(7, 1).GetLabel(0).Text = Resources.ConcentrationValues;
            this.labelGrid.GetCell(8, 0).GetLabel(0).Text = Resources.OverallFitFactor;
            this.labelGrid.GetCell(8, 1).GetLabel(0).Text = Resources.Ambient;
            this.labelGrid.GetCell(9, 0).GetLabel(0).Text = Resources.PassValue;
            this.labelGrid.GetCell(9, 1).GetLabel(0).Text = Resources.Mask;

            // Smaller header font for some LocalId values: 9 for "1036" and "3082", 12 for "1046".
            // The font name is taken from the New Test button.
            if (AppStatus.Current.LocalId == "1036")
            {
                this.labelGrid.GetCell(0, 0).GetLabel(1).Font = new Font(newTestButton.Font.Name, 9, FontStyle.Regular);
                this.labelGrid.GetCell(0, 1).GetLabel(1).Font = new Font(newTestButton.Font.Name, 9, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")
            {
                this.labelGrid.GetCell(0, 0).GetLabel(1).Font = new Font(newTestButton.Font.Name, 9, FontStyle.Regular);
                this.labelGrid.GetCell(0, 1).GetLabel(1).Font = new Font(newTestButton.Font.Name, 9, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")
            {
                this.labelGrid.GetCell(0, 0).GetLabel(1).Font = new Font(newTestButton.Font.Name, 12, FontStyle.Regular);
                this.labelGrid.GetCell(0, 1).GetLabel(1).Font = new Font(newTestButton.Font.Name, 12, FontStyle.Regular);
            }

            // The grid becomes a child of the form.
            this.Controls.Add(this.labelGrid);



            var status = AppStatus.Current;
            // Exercise names, exclusion marks and the pass level are filled before
            // setupForTestStart, so the idle screen already shows them.
            this.fillProtocolInfo(status.SelectedProtocol);
            this.fillRespiratorInfo(status.SelectedRespirator);
            // The info block is replaced with the live person, respirator and protocol summary
            // from AppStatus.
            this.infoLabel.Text = status.GetTestInfo();

            this.warningsLabel.Visible = false;
            this.warningsLabel.Text = "";
            this.messageLabel.Text = "";


            // Per-LocalId size for the large exercise/status message; other values keep the
            // 32-point designer font.
            if (AppStatus.Current.LocalId == "1036")
            {
                this.messageLabel.Font = new Font("Segoe UI", 38, FontStyle.Bold);
            }
            else if (AppStatus.Current.LocalId == "3082")
            {
                this.messageLabel.Font = new Font("Segoe UI", 38, FontStyle.Bold);
            }
            else if (AppStatus.Current.LocalId == "1046")
            {
                this.messageLabel.Font = new Font("Segoe UI", 28, FontStyle.Bold);
            }
            else if (AppStatus.Current.LocalId == "1041")
            {
                this.messageLabel.Font = new Font("Segoe UI", 36, FontStyle.Bold);
            }
            this.progressLabel.Text = Resources.TEXT_ClickStartToBegin;

            newTestButton.Focus();

            // The clock task runs for the life of the form and is stopped only by the back,
            // new-test and exit handlers.
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(this.datetimetask_DateTimeTick);
            _datetimetask.Start();

            // Puts the buttons and labels into the idle, pre-test layout.
            setupForTestStart();


            GC.Collect();

            Cursor.Current = Cursors.Default;
            Cursor.Hide();

            // The form is enabled only after layout, clock and idle state are all in place, and
            // each wrapper is then enabled and repainted.
            this.Enabled = true;

            backButton.Enabled = true;
            backButton.Invalidate();
            exitButton.Enabled = true;
            exitButton.Invalidate();
            startButton.Enabled = true;
            startButton.Invalidate();
            newTestButton.Enabled = true;
            newTestButton.Invalidate();
            resultButton.Enabled = true;
            resultButton.Invalidate();
            switchPanelButton.Enabled = true;
            switchPanelButton.Invalidate();
        }


        //--------------------------------------
        // Private Event Handlers
        //--------------------------------------


	    private void Verify_Employee_and_Respirator_Infomation_Activated(object sender, EventArgs e)
	    {
	        // Records the moment the screen became active; OnClosed records it again.
	        FormUtils.setDisplayStartTime();
	    }

		/// <summary>
		/// Fires on each DateTimeTask tick; it updates the clock text and re-applies printer
		/// availability to the Print button.
		/// </summary>
		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			var settings = Models.Settings.Settings.Instance;
			this.DateTimelabel.Text = e.DateTime;
			this.printButton.Enabled = Printing.IsAvailable;
		}

		/// <summary>
		/// Resets each exercise value cell to the exclusion text or NoData. The first loop sends
		/// even steps 0, 2, ..., 10 to left slots 0 to 5. The second sends step 11-2r to slot 11-r;
		/// for example r = 2 puts step 7 in slot 9, which is row 4 of the right column.
		/// </summary>
		private void setupFitFactorValues(Protocol protocol)
		{
			for(var row = 0; row < 6; row++)
			{
				// Reads Step[0] to Step[11], so the protocol must expose at least twelve steps.
				var excludeString = protocol.Step[row*2].Exclude ? Resources.TEXT_excl : NoData;
				var label = labelCells[row].GetLabel(1);
				label.Text = excludeString;
			}
			
			for(var row = 0; row < 6; row++)
			{
				var excludeString = protocol.Step[11-row*2].Exclude ? Resources.TEXT_excl : NoData;
				var label = labelCells[11-row].GetLabel(1);
				label.Text = excludeString;
			}
		}
		
		/// <summary>
		/// Writes numbered exercise names into the name labels, using the same slot mapping as
		/// setupFitFactorValues, then resets the value labels. Steps with an empty exercise name
		/// keep whatever text the label already had.
		/// </summary>
		private void fillProtocolInfo(Protocol protocol)
		{
			for(var row = 0; row < 6; row++)
			{
				if(string.IsNullOrEmpty(protocol.Step[row*2].Exercise) == false)
				{
					var label = labelCells[row].GetLabel(0);
					// ToString("##") gives 1-based numbers without a leading zero; for example
					// step index 4 shows "5:". Display names are cut to 30 characters.
					label.Text = (row*2+1).ToString("##") + ":"
						+ Utils.StrCut(Exercise.DisplayNameForExercise(protocol.Step[row*2].Exercise), 30);
				}
			}
			
			for(var row = 0; row < 6; row++)
			{
				if(string.IsNullOrEmpty(protocol.Step[11-row*2].Exercise) == false)
				{
					var label = labelCells[11-row].GetLabel(0);
					// The mirrored loop numbers step 11-2r as 12-2r; r = 0 puts step 11 in slot 11
					// labelled "12".
					label.Text = (12-row*2).ToString("##") + ":"
						+ Utils.StrCut(Exercise.DisplayNameForExercise(protocol.Step[11-row*2].Exercise), 30);
				}
			}
			this.setupFitFactorValues(protocol);
		}
		
		/// <summary>
		/// Shows the respirator's pass level in the pass-value cell. With ModelSel on, the
		/// respirator class is passed as the mode flag; otherwise false is passed.
		/// </summary>
		private void fillRespiratorInfo(Respirator respirator)
		{
			var label = this.passValueCell.GetLabel(1);
			if(this.AF9Model.ModelSel)
			{
				label.Text = FitFactor.SimpleFormat(respirator.FitFactorPassLevel, respirator.Class, this.LeakOn_checkBox.Checked);
			}
			else
			{
				label.Text = FitFactor.SimpleFormat(respirator.FitFactorPassLevel, false, this.LeakOn_checkBox.Checked);
			}
		}	//(*** 02.06 12/22 ***)

		/// <summary>
		/// Plays a buzzer pattern. Wait is called on the previous BuzzerTask first, so a new
		/// pattern starts only after that call returns.
		/// </summary>
		private void buzz(params int[] periods)
		{
			if(_buzzerTask != null)
			{
				_buzzerTask.Wait();
			}
			
			_buzzerTask = new BuzzerTask();
			_buzzerTask.SetPeriods(periods);
			_buzzerTask.Start();
		}

		/// <summary>
		/// Leaves the screen with DialogResult Cancel; clicks gated by FormUtils.IsDisableClick are
		/// ignored.
		/// </summary>
		private void backButton_Click(object sender, EventArgs e)
		{
			if(FormUtils.IsDisableClick() == true)
			{
				return;
			}
			GC.Collect();
            if (this.TaskStop == true)			// Timerタスクが働いたかチェック	(*** 02.06 10/10 ***)
			{
				var stask = NebulizerTask.Instance;
				stask.Set();
                this.TaskStop = false;
			}

			// The clock task is stopped and dropped before Close, so its ticks no longer write to
			// this form's labels.
			_datetimetask.Stop();
			_datetimetask = null;
			this.DialogResult = DialogResult.Cancel;
            this.Close();
		}

		/// <summary>
		/// Toggles behaviour on _isTesting. During a run it opens the stop confirmation instead of
		/// stopping at once. Otherwise it starts a new run.
		/// </summary>
		private void startButton_Click(object sender, EventArgs e)
		{
			if(FormUtils.IsDisableClick() == true)
			{
				return;
			}
			Cursor.Show();
			Cursor.Current = Cursors.WaitCursor;

			if(_isTesting == true)
			{
				// Start stays disabled until the stop form is resolved through
				// stopFormStopButton_Click or stopFormCancelButton_Click, or until an exercise
				// ends and closes it.
				this.startButton.Enabled = false;
				this.startButton.Invalidate();
				// The form passes itself as the IStopFormOwner whose public handlers the
				// confirmation's buttons call.
				_stopForm = new TestStop(this);
				_stopForm.InfoText = AppStatus.Current.GetTestInfo();
				_stopForm.Show();
			}
			else
			{
				FFDelta = 0;	// (*** 03.01 ***)
				
				// The layout and cell values are reset before the task exists, so no event can
				// write into cells from a previous run.
				setupForTesting();
				_isTesting = true;

				// All handlers are subscribed before Start, so no exercise or progress event is
				// missed.
				_protocolTask = new ProtocolTask(AppStatus.Current);
				_protocolTask.ProtocolWillStart += new ProtocolWillStartEventHandler(protocolTask_ProtocolWillStart);
				_protocolTask.ProtocolDidFinish += new ProtocolDidFinishEventHandler(protocolTask_ProtocolDidFinish);
				_protocolTask.ExerciseWillStart += new ExerciseWillStartEventHandler(protocolTask_ExerciseWillStart);
				_protocolTask.ExerciseDidRecalc += new ExerciseDidRecalcEventHandler(protocolTask_ExerciseDidRecalc);
				_protocolTask.ExerciseDidAbort += new ExerciseDidAbortEventHandler(protocolTask_ExerciseDidAbort);
				_protocolTask.ExerciseDidFinish += new ExerciseDidFinishEventHandler(protocolTask_ExerciseDidFinish);

				_protocolTask.ProgressTask.WillStart += new ProgressWillStartEventHandler(protocolTaskProgress_WillStart);
				_protocolTask.ProgressTask.ProgressTick += new ProgressTickEventHandler(protocolTaskProgress_ProgressTick);
				GC.Collect();

				var settings = Settings.Instance.GlobalSettings;
				if(settings.BuzzerSound)
				{
					this.buzz(Globals.StartingBuzz);
				}

				// When the generator is on, the nebulizer is reset and TaskStop records that this
				// form must release it later.
				if(settings.GeneratorON == true)
				{
					var stask = NebulizerTask.Instance;
					stask.Reset(true);
					this.TaskStop = true;
				}

				_protocolTask.Start();
			}
			Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}

		/// <summary>
		/// Prints the last finished result. Without one it shows a message asking to finish a fit
		/// test and returns.
		/// </summary>
		private void printButton_Click(object sender, EventArgs e)
		{
			if(FormUtils.IsDisableClick() == true)
			{
				return;
			}

			if(_lastestFitTestResult == null)
			{
				var title = Resources.CAP_BrandName;
				var message = Resources.ERR_NoFitTestResult;
				var footer = Resources.TEXT_PleaseFinishFitTest;
				MessagePanel.Show(message, title, footer);
				return;
			}

			// The false argument and the title string are passed unchanged to FormUtils.Print.
			var printFinished = FormUtils.Print(_lastestFitTestResult, false, "Fit Test Result");
			if(printFinished == false)
			{
				// 1回印刷に失敗したらもう印刷ボタンは押せなくする
				this.printButton.Enabled = false;
				this.printButton.Invalidate();
			}
		}

		/// <summary>
		/// Closes with DialogResult Retry so the caller can start another test. Clicks gated by
		/// FormUtils.IsDisableClick are ignored.
		/// </summary>
		private void newTestButton_Click(object sender, EventArgs e)
		{
            if (FormUtils.IsDisableClick() == true)
            {
                return;
            }

            newTestButton.Enabled = false;
            newTestButton.Invalidate();
            GC.Collect();

            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;
            // Blocks the UI thread for one second under a wait cursor, after the button has been
            // disabled and repainted.
            System.Threading.Thread.Sleep(1000);
            Cursor.Current = Cursors.Default;
            Cursor.Hide();

            if (this.TaskStop == true)			// Timerタスクが働いたかチェック	(*** 02.06 10/10 ***)
            {
                var stask = NebulizerTask.Instance;
                stask.Set();
                this.TaskStop = false;
            }

            _datetimetask.Stop();
            _datetimetask = null;
            // Retry here, Cancel for Back and Abort for Exit are the three results this form
            // returns.
            this.DialogResult = DialogResult.Retry;
            this.Close();
		}

        	/// <summary>
        	/// Closes with DialogResult Abort after it clears the selected person from AppStatus.
        	/// </summary>
        	private void exitButton_Click(object sender, EventArgs e)
		{
			if(FormUtils.IsDisableClick() == true)
			{
				return;
			}
			GC.Collect();
            
            // The person selection is cleared before closing, so the next screen starts without
            // one.
            AppStatus.Current.SelectedPeople = null;
            if (this.TaskStop == true)			// Timerタスクが働いたかチェック	(*** 02.06 10/10 ***)
			{
				var stask = NebulizerTask.Instance;
				stask.Set();
                this.TaskStop = false;
			}

			_datetimetask.Stop();
			_datetimetask = null;
			this.DialogResult = DialogResult.Abort;
            this.Close();
		}

		private void protocolTask_ProtocolWillStart(object sender, ProtocolWillStartEventArgs e)
		{
		}
		
		/// <summary>
		/// Runs when the whole protocol ends. If the run was not already ended, it recalculates
		/// results, evaluates them with inProgress false (so nothing is stopped from here), fills
		/// the overall cell, announces pass or fail, saves and optionally prints, and finally
		/// resets the UI, the nebulizer and the valve.
		/// </summary>
		private void protocolTask_ProtocolDidFinish(object sender, ProtocolDidFinishEventArgs e)
		{
		    var status = AppStatus.Current;
		    var protocol = status.SelectedProtocol;
		    var task = sender as ProtocolTask;
		    
		    // With two ambient samples every valid, non-excluded exercise is recalculated;
		    // otherwise only the last one is.
		    if(protocol.Uses2AmbientSamples == true)
		    {
		        for(var i = 0; i < task.ValidExerciseCount; i++)
		        {
		            if(protocol.Step[i].Exclude == false && _isTesting == true)
		            {
		                var ff = task.RecalcFitFactor(i);
		                var index = 0;
		                // Example of the slot mapping: i = 4 gives slot 2 (left column, row 3),
		                // and i = 7 gives 6 + 3 = 9 (right column, row 4).
		                if(i % 2 == 0)
		                {
		                    index = i / 2;
		                }
		                else
		                {
		                    index = 6 + (i-1)/2;
		                }
		                var label = this.labelCells[index].GetLabel(1);
		                // Values are rounded up before formatting; 0.3 is shown as 1 and 45.2 as
		                // 46.
		                if(ff >= 0.01 && ff < 1)
                        {
                            //数値表示の入れ替え　2018/06/14
                            if (this.AF9Model.ModelSel)
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                            }
                            else
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                            }
                        }
		                else
		                {
                            if (this.AF9Model.ModelSel)
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                            }
                            else
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                            }
                        }
                        //-----------------------------------



                        this.evaluate(i, ff, false);
		            }
		        }
		    }
		    else
		    {
		        // Without two ambient samples only the final exercise (ValidExerciseCount - 1)
		        // gets a recalculated value here.
		        var i = task.ValidExerciseCount-1;
		        if(protocol.Step[i].Exclude == false && _isTesting == true)
		        {
		            var ff = task.RecalcFitFactor(i);
		            var index = 0;
		            if(i % 2 == 0)
		            {
		                index = i / 2;
		            }
		            else
		            {
		                index = 6 + (i-1)/2;
		            }
		            var label = this.labelCells[index].GetLabel(1);
		            if(ff >= 0.01 && ff < 1)
                    {
                        //数値表示の入れ替え　2018/06/14
                        if (this.AF9Model.ModelSel)
                        {
                            label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                        }
                        else
                        {
                            label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                        }
                    }
		            else
		            {
                        if (this.AF9Model.ModelSel)
                        {
                            label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                        }
                        else
                        {
                            label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                        }
					}
                    //-----------------------------------

                    this.evaluate(i, ff, false);
                }
            }

            // The overall cell is filled only for a run that ended normally; a stopped or aborted
            // run leaves it at NoData.
            if(this._isTesting == true)
            {
            	// The cell is coloured by DoesPassOverall before the text is written.
            	var overall = task.CalcOverallFitFactor();
            	var label = this.overallFitFactorCell.GetLabel(1);
                bool passesOverall = task.DoesPassOverall(overall);
                if (passesOverall)
                {
                    label.BackColor = Globals.FitTestPassBackColor;
                }
                else
                {
                    label.BackColor = Globals.FitTestFailBackColor;
                }
                //数値表示の入れ替え　2018/06/14
                if (overall >= 0.01 && overall < 1)
                {
                    if (this.AF9Model.ModelSel)
                    {
                        // The overall value is always formatted with leak display false, whatever
                        // the checkbox says.
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(overall), task.GetN95Mode(), false);
                    }
                    else
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(overall), false, false);
                    }
                }
                else
                {
                    if (this.AF9Model.ModelSel)
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(overall), task.GetN95Mode(), false);
                    }
                    else
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(overall), false, false);
                    }
                }
                //------------------------

            }

			// A stop confirmation still open at the end is closed, because there is nothing left
			// to stop.
			if(_stopForm != null)
			{
				_stopForm.Close();
				_stopForm = null;
			}

			// AllPassed chooses the message; the same StartingBuzz pattern plays for pass and for
			// fail.
			var ok = task.AllPassed();
			if(ok == true)
			{
				var settings = Settings.Instance.GlobalSettings;
				if(settings.BuzzerSound)
				{
					this.buzz(Globals.StartingBuzz);
				}
				
				this.messageLabel.Text = Resources.TestPassed;
			}
			else
			{
				var settings = Settings.Instance.GlobalSettings;
				if(settings.BuzzerSound)
				{
					this.buzz(Globals.StartingBuzz);
				}

				this.messageLabel.Text = Resources.TestFAILED;
			}
			GC.Collect();

            FitTest result = task.GetFitTest();
			// Saving runs for a passed run, or for any run when ShouldSaveAllFitTests is set. It
			// runs whatever _isTesting says, so a run that was stopped is saved too.
			if(ok == true || Settings.Instance.GlobalSettings.ShouldSaveAllFitTests == true)
			{
				Cursor.Show();
				Cursor.Current = Cursors.WaitCursor;

				var sw = new Stopwatch();
				sw.Start();

				var database = AppStatus.Current.SelectedDatabase;
                var now = DateTime.Now;
				// The stored date includes seconds while the time is hours and minutes only.
				result.TestDate = now.ToString(@"yyyy-MM-dd HH:mm:ss");
				result.TestTime = now.ToString(@"HH:mm");
				result.AverageAmbient = task.CalcAverageAmbient();
                int tmpIndex = -1;
                // The person on the result must already exist in People_Data with the same id
                // number and all three name parts; only the first match gets the new test and due
                // dates.
                for (int i = 0; i < database.People_Data.Count; i++)
                {
                    if ((database.People_Data[i].IdNumber == result.IdNumber) && (database.People_Data[i].FirstName == result.FirstName) && (database.People_Data[i].LastName == result.LastName) && (database.People_Data[i].MiddleName == result.MiddleName))
                    {
                        tmpIndex = i;
                        break;
                    }
                }
                database.People_Data[tmpIndex].TestDate = now.ToString("yyyy-MM-dd HH:mm:ss");
                database.People_Data[tmpIndex].DueDate = result.DueDate;

                // The result and the updated people list are handed to the database save together.
                FormUtils.SaveFitTest_Thread(result, database);

				sw.Stop();
				
				// Automatic printing needs both the setting and an available printer; a failure
				// disables the Print button just as a manual print does.
				if(Settings.Instance.GlobalSettings.AutomaticallyPrintReportForSavedFitTests == true && Printing.IsAvailable == true)
				{
					var printFinished = FormUtils.Print(result, false, "Fit Test Result");
					if(printFinished == false)
					{
						// 1回印刷に失敗したらもう印刷ボタンは押せなくする
						this.printButton.Enabled = false;
						this.printButton.Invalidate();
					}
				}

				Cursor.Current = Cursors.Default;
				Cursor.Hide();
                database = null;
			}
			// Only a normally finished run is kept for Print, Result and the leak-rate redraw.
			if(_isTesting == true)
			{
				_lastestFitTestResult = result;
			}
			else
			{
				_lastestFitTestResult = null;
			}
			// _protocolTask is cleared only after evaluate and the overall calls above, which read
			// it.
			_protocolTask = null;
			// The bar is filled to its maximum just before setupForTestFinished hides it.
			this.progressBar1.Value = this.progressBar1.Maximum;
			this.setupForTestFinished();

            protocol = null;
            task = null;
			GC.Collect();

            // Turn ValveC to USER.
			if(this.TaskStop == true)			// Timerタスクが働いたかチェック	(*** 02.06 10/10 ***)
			{
                var stask = NebulizerTask.Instance;
				stask.Set();
                this.TaskStop = false;
			}
			// The valve is sent to mask on every protocol end, whether or not the nebulizer was
			// reset.
			SerialCommand.Instance.ValveToMask();

		}
		
		/// <summary>
		/// Marks the start of an exercise: shows its display name, loads its animation frames and
		/// highlights its name cell. An empty name skips the first part.
		/// </summary>
		private void protocolTask_ExerciseWillStart(object sender, ExerciseWillStartEventArgs e)
		{
		    if (string.IsNullOrEmpty(e.ExerciseName) == false)
            {
                var str = Exercise.DisplayNameForExercise(e.ExerciseName);
                messageLabel.Text = str;
                SetFramesForExerciseName(str);
                UpdateExerciseImage();
            }
			// A finishing event changes no highlight. A highlighted cell keeps the button colours
			// until setupForTesting resets every cell at the next start.
			if(e.IsFinishing == false)
			{
				if(e.ExerciseIndex % 2 == 0)
				{
					this.labelCells[e.ExerciseIndex / 2].GetLabel(0).BackColor = Globals.ButtonDefaultBackColor;
					this.labelCells[e.ExerciseIndex / 2].GetLabel(0).ForeColor = Globals.ButtonDefaultForeColor;
				}
				else
				{
					this.labelCells[6+(e.ExerciseIndex-1) / 2].GetLabel(0).BackColor = Globals.ButtonDefaultBackColor;
					this.labelCells[6+(e.ExerciseIndex-1) / 2].GetLabel(0).ForeColor = Globals.ButtonDefaultForeColor;
				}
			}
		}

		/// <summary>
		/// Receives an intermediate fit factor during a run. evaluate runs first with inProgress
		/// true, so it may end the test, and the value is written to the cell afterwards either
		/// way.
		/// </summary>
		private void protocolTask_ExerciseDidRecalc(object sender, ExerciseDidRecalcEventArgs e)
		{
		   var index = e.ExerciseIndex;
            var result = e.FitFactor;
             var task = sender as ProtocolTask;

            this.evaluate(index, result, true);

            if(index % 2 == 0)
			{
				index = index / 2;
			}
			else
			{
				index = 6 + (index-1) / 2;
			}
			var label = this.labelCells[index].GetLabel(1);
            if (result >= 0.01 && result < 1)
            {
                //数値表示の入れ替え　2018/06/14
                if (this.AF9Model.ModelSel)
                {
                    label.Text = FitFactor.NormalFormat(Math.Ceiling(result), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                }
                else
                {
                    label.Text = FitFactor.NormalFormat(Math.Ceiling(result), false, this.LeakOn_checkBox.Checked);
                }
            }
            else 
            { 
                if (this.AF9Model.ModelSel)
                {
                    label.Text = FitFactor.NormalFormat(Math.Ceiling(result), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                }
                else
                {
                    label.Text = FitFactor.NormalFormat(Math.Ceiling(result), false, this.LeakOn_checkBox.Checked);
                }
            }
            //---------------

        }

		/// <summary>
		/// Ends the run on a low-ambient abort: the ambient cell turns to the fail colour, the stop
		/// form closes, the task stops, the buzzer sounds, the layout resets, and a message panel
		/// explains the cause.
		/// </summary>
		private void protocolTask_ExerciseDidAbort(object sender, ExerciseDidAbortEventArgs e)
		{
			var index = e.ExerciseIndex;
			
			if(index % 2 == 0)
			{
				index = index / 2;
			}
			else
			{
				index = 6 + (index-1) / 2;
			}
			// The ambient cell is the one coloured, not the exercise's own cell.
			this.ambientCell.GetLabel(1).BackColor = Globals.FitTestFailBackColor;

			if(_stopForm != null)
			{
				_stopForm.Close();
				_stopForm = null;
			}

			// _protocolTask is stopped but not cleared, so the leak-rate checkbox can still read
			// from it.
			_protocolTask.Stop();

			var settings = Settings.Instance.GlobalSettings;
			if(settings.BuzzerSound)
			{
				this.buzz(Globals.StartingBuzz);
			}
			
			this.setupForTestFinished();

			this.messageLabel.Text = Resources.TestFAILED;
			string title = Resources.CAP_BrandName;
			string message = Resources.Err_lowAmbient;
			MessagePanel.Show(message, title);

			// Start is re-enabled explicitly after the message panel is shown.
			this.startButton.Enabled = true;
			this.startButton.Invalidate();

            settings = null;
            GC.Collect();

		}
		
		/// <summary>
		/// Runs after each exercise. It displays that exercise's fit factor and, while the protocol
		/// has steps left, starts the task again for the next one.
		/// </summary>
		private void protocolTask_ExerciseDidFinish(object sender, ExerciseDidFinishEventArgs e)
		{
			var task = sender as ProtocolTask;

            // Aborted exercises are left to protocolTask_ExerciseDidAbort.
            if (e.ExercizeAborted == true)
            {
                return;
            }

			// A pending stop request is dropped when an exercise ends: the confirmation closes and
			// Start becomes usable again.
			if(_stopForm != null)
			{
				_stopForm.Close();
				_stopForm = null;

				startButton.Enabled = true;
				startButton.Invalidate();
			}

			if(e.Exclude == false)
			{
				var index = e.ExerciseIndex;
				// The exercise cell uses CalcFitFactor here; ProtocolDidFinish later overwrites it
				// with RecalcFitFactor for the exercises it covers.
				var ff = _protocolTask.CalcFitFactor(index);
				if(index % 2 == 0)
				{
					index = index / 2;
				}
				else
				{
					index = 6 + (index-1) / 2;
				}
				var label = this.labelCells[index].GetLabel(1);
                if (ff >= 0.01 && ff < 1)
                {
                    //数値表示の入れ替え　2018/06/14
                    if (this.AF9Model.ModelSel)
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                    }
                    else
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                    }
                }
                else
                {
                    if (this.AF9Model.ModelSel)
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), task.GetN95Mode(), this.LeakOn_checkBox.Checked);
                    }
                    else
                    {
                        label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                    }
                }
                //--------------------
            }
			// Each Start call is followed by this handler, and the next exercise begins only from
			// here, after the buzzer.
			if(_protocolTask.HasFinished == false)
			{
				GC.Collect();
				var settings = Settings.Instance.GlobalSettings;
				if(settings.BuzzerSound)
				{
					this.buzz(Globals.StartingBuzz);
				}

				settings = null;
				GC.Collect();
				_protocolTask.Start();
			}
		}

		/// <summary>
		/// Colours exercise index's value cell by DoesPass. A fail also adds that exercise's share
		/// to FFDelta and decides whether the run must end. The test is stopped only when
		/// inProgress is true; calls from ProtocolDidFinish just colour and accumulate.
		/// </summary>
		private void evaluate(int index, double fitFactor, bool inProgress)	// (*** 02.05 ***)
		{
			// The raw exercise index is kept for DoesPass, because index is turned into a cell
			// slot below.
			var ei = index;
			if(index % 2 == 0)
			{
				index = index / 2;
			}
			else
			{
				index = 6 + (index-1) / 2;
			}
			var label = this.labelCells[index].GetLabel(1);

			// Uses _protocolTask, so callers must run before it is cleared.
			if(_protocolTask.DoesPass(ei, fitFactor) == true)
			{
				label.BackColor = Globals.FitTestPassBackColor;
			}
			else
			{
				label.BackColor = Globals.FitTestFailBackColor;

				var overallOK = true;
				var stop = false;
				
				{
					FFDelta += _protocolTask.CalcOverallFitFactor_Ex(fitFactor);	// 計算したフィットファクターを積算する	(*** 03.01 ***)

					overallOK = true;
					// overallOK becomes false when DoesPassOverall_Ex(FFDelta) returns true; that
					// value is what allows the early stop below.
					if(_protocolTask.DoesPassOverall_Ex(FFDelta) == true)
					{
						overallOK = false;
					}
					// The protocol's own EndOnExFitFactorFail stops the run on any single failure.
					// Otherwise the global TerminateFitTestEarly setting stops it only when
					// overallOK is false.
					stop = AppStatus.Current.SelectedProtocol.EndOnExFitFactorFail;
					if(stop == false)
					{
						var settings = Settings.Instance.GlobalSettings;
						if(settings.TerminateFitTestEarly == true)
						{
							if(overallOK == false)
							{
								stop = true;
							}
						}
					}
				}
				// When stopping, the stop form is closed before Stop, and setupForTestFinished
				// sets _isTesting false, which keeps ProtocolDidFinish from filling results
				// afterwards.
				if(inProgress == true)
				{
					if(stop == true)
					{
						if(_stopForm != null)
						{
							_stopForm.Close();
							_stopForm = null;
							
							startButton.Enabled = true;
							startButton.Invalidate();
						}
						_protocolTask.Stop();
						var settings = Settings.Instance.GlobalSettings;
						if(settings.BuzzerSound)
						{
							this.buzz(Globals.StartingBuzz);
						}

						this.setupForTestFinished();
						this.messageLabel.Text = Resources.TestFAILED;
					}
				}
			}
		}

		/// <summary>
		/// Prepares the bar for a new phase and shows the phase label with its counter, for example
		/// "label (0/120)" for a 120-step phase.
		/// </summary>
		private void protocolTaskProgress_WillStart(object sender, ProgressWillStartEventArgs e)
		{
			// Each phase start and each tick advance the exercise animation by one frame.
			this.UpdateExerciseImage();
			this.progressBar1.Minimum = 0;
			this.progressBar1.Maximum = e.Maximum;
			this.progressBar1.Value = 0;
			var label = CommandTask.GetPhaseLabel(e.Phase);
			this.progressLabel.Text = string.Format("{0} ({1}/{2})", label, e.Value, e.Maximum);
		}

		/// <summary>
		/// Moves the bar, refreshes the label, remembers the phase and updates the warning strip on
		/// every tick.
		/// </summary>
		private void protocolTaskProgress_ProgressTick(object sender, ProgressTickEventArgs e)
		{
			this.UpdateExerciseImage();
			this.progressBar1.Value = e.Value;
			var label = CommandTask.GetPhaseLabel(e.Phase);
			this.progressLabel.Text = string.Format("{0} ({1}/{2})", label, e.Value, e.Maximum);
            _lastProgressPhase = e.Phase;

			// Phase 2 ticks update the ambient concentration and phase 4 ticks the mask
			// concentration; both are rounded up for display.
			if(e.Phase == 2)
			{
				this.ambientCell.GetLabel(1).Text = Concentration.NormalFormat_RoundUp(e.Concentration);
			}
			else if(e.Phase == 4)
			{
				this.maskCell.GetLabel(1).Text = Concentration.NormalFormat_RoundUp(e.Concentration);
			}
			// The warning strip is rebuilt from scratch on every tick, so a cleared condition
			// disappears on the next tick.
			this.setupForWarning(e.WarnsHighAmbientConcentration, e.IsSerialComanndErrors);
		}

		/// <summary>
		/// Stop button of the confirmation form. It stops the task and waits for it, resets the
		/// layout, releases the nebulizer and discards any result kept from the last run.
		/// </summary>
		public void stopFormStopButton_Click(object sender, EventArgs e)
		{
			if(FormUtils.IsDisableClick() == true)
			{
				return;
			}
            _protocolTask.Stop();
            // Wait follows Stop so that the task has finished before the UI is reset.
            _protocolTask.Wait();
			this.setupForTestFinished();


            if (this.TaskStop == true)			// Timerタスクが働いたかチェック	(*** 02.06 10/10 ***)
			{
                var stask = NebulizerTask.Instance;
                stask.Set();
                this.TaskStop = false;
			}

			this.messageLabel.Text = Resources.TEXT_TestCancelled;
			this.startButton.Enabled = true;
			this.startButton.Invalidate();
			// Clearing the kept result makes Print report that no result is available.
			_lastestFitTestResult = null;
			
			if(_stopForm != null)
			{
				_stopForm.Close();
				_stopForm = null;
			}
		}
		
		/// <summary>
		/// Cancel button of the confirmation: the run goes on, and only Start is re-enabled and the
		/// form closed.
		/// </summary>
		public void stopFormCancelButton_Click(object sender, EventArgs e)
		{
			if(FormUtils.IsDisableClick() == true)
			{
				return;
			}
			this.startButton.Enabled = true;
			this.startButton.Invalidate();
			if(_stopForm != null)
			{
				_stopForm.Close();
				_stopForm = null;
			}
		}
		
		/// <summary>
		/// Idle layout: message hidden, info shown, Back visible, and Print, New Test and Result
		/// hidden.
		/// </summary>
		private void setupForTestStart()
		{
			this.messageLabel.Visible = false;

			printButton.Visible = false;
			newTestButton.Visible = false;

            resultButton.Visible = false;

			backButton.Visible = true;

			this.infoLabel.Visible = true;

			this.startButton.Text = Resources.BTN_Start;
		}


		/// <summary>
		/// Running layout: Start becomes a red Stop, Back is hidden, Exit is disabled and moved to
		/// the bottom-left, and all exercise and summary cells are reset.
		/// </summary>
		private void setupForTesting()
		{
			this.startButton.Text = Resources.BTN_Stop;
			this.startButton.ForeColor = Globals.FitTestStopColor;

			backButton.Visible = false;

			printButton.Visible = false;
			newTestButton.Visible = false;

			exitButton.Enabled = false;
			exitButton.Invalidate();

            resultButton.Visible = false;

			// Exit keeps this bottom-left position and size after the run; setupForTestFinished
			// does not move it back.
			exitButton.Location = new Point(3, 421);
			exitButton.Size = new Size(150, 56);

			startButton.Location = new Point(645, 421);

			this.infoLabel.Visible = false;
			this.messageLabel.Visible = true;

            // The leak checkbox takes the warning strip's colours while a run is active.
            LeakOn_checkBox.BackColor = Color.LemonChiffon;
            LeakOn_checkBox.ForeColor = Color.Black;

            this.Warning = "";
			this.progressLabel.Text = "";
			this.progressLabel.Visible = true;
			this.progressBar1.Visible = true;
			// The exclusion marks come from the currently selected protocol, so they follow any
			// protocol change made before Start.
			this.setupFitFactorValues(AppStatus.Current.SelectedProtocol);
			
			// Every slot up to MaxExerciseCount is dereferenced, so each one must hold a cell.
			for(var i = 0; i < Protocol.MaxExerciseCount; i++)
			{
				this.labelCells[i].GetLabel(0).BackColor = Globals.BelvoliaBlue;
				this.labelCells[i].GetLabel(1).BackColor = Globals.BelvoliaBlue;
			}
			
			this.overallFitFactorCell.GetLabel(1).Text = NoData;
			this.overallFitFactorCell.GetLabel(1).BackColor = Globals.BelvoliaBlue;
			this.ambientCell.GetLabel(1).Text = NoData;
			this.ambientCell.GetLabel(1).BackColor = Globals.BelvoliaBlue;
			this.maskCell.GetLabel(1).Text = NoData;
		}
		
		/// <summary>
		/// Shared end state for normal finish, stop, abort and early termination: _isTesting
		/// becomes false, Start is usable again, Print and New Test appear, and progress and
		/// warnings are hidden.
		/// </summary>
		private void setupForTestFinished()
		{
			_isTesting = false;
			
			this.startButton.Text = Resources.BTN_Start;
			this.startButton.ForeColor = Globals.FitTestStartColor;
			this.startButton.Enabled = true;
			this.startButton.Invalidate();

			printButton.Visible = true;
            newTestButton.Visible = true;
			exitButton.Enabled = true;
			exitButton.Invalidate();

			// New Test takes Start's old bottom-right position and Start moves one slot left to
			// 489.
			newTestButton.Location = new Point(645, 421);

			startButton.Location = new Point(489, 421);

			this.progressBar1.Visible = false;
			this.progressLabel.Visible = false;

			this.warningsLabel.Visible = false;
		}
		
		/// <summary>
		/// Builds the warning text from the high-concentration flag and the serial command flags.
		/// Each set flag i adds FCommandWarnsMessage[i] followed by "; ". With the high flag and
		/// flag 1 set, the text is the high-concentration text, "; ", message 1 and "; ".
		/// </summary>
		private void setupForWarning(bool isHighConcWarning, bool[] isSerialCommandWarns)
		{
			this.warningsLabel.Text = "";

			if(isHighConcWarning)
			{
				this.warningsLabel.Text = Resources.TEXT_HighConcWarningLevel + "; ";
			}

			// The flags array must not be longer than FCommandWarnsMessage, because the same index
			// reads both.
			for (int i = 0; i < isSerialCommandWarns.Length; i++)
			{
			    if (isSerialCommandWarns[i])
			    {
			        this.warningsLabel.Text = this.warningsLabel.Text +
			                                  SerialCommandWarnsMessage.FCommandWarnsMessage[i] + "; ";
			    }
			}
            // The strip is shown only when at least one message was added.
            if (string.IsNullOrEmpty(this.warningsLabel.Text) == false)
            {
                this.warningsLabel.Visible = true;
            }
            else
            {
                this.warningsLabel.Visible = false;
            }
        }


        /// <summary>
        /// Records the display start time when the form closes, as Activated does when it opens.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Switches the exercise column header between leak rate and fit factor, then redraws every
        /// non-excluded exercise value with the new leak flag. Rows 7 and 8 get the same titles in
        /// both branches.
        /// </summary>
        private void LeakOn_checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (LeakOn_checkBox.Checked)
            {
                this.labelGrid.GetCell(0, 0).GetLabel(1).Text = this.labelGrid.GetCell(0, 1).GetLabel(1).Text = Resources.LeakRate;
                this.labelGrid.GetCell(7, 0).GetLabel(0).Text = Resources.FitFactor;
                this.labelGrid.GetCell(8, 0).GetLabel(0).Text = Resources.OverallFitFactor;
            }
            else
            {
                this.labelGrid.GetCell(0, 0).GetLabel(1).Text = this.labelGrid.GetCell(0, 1).GetLabel(1).Text = Resources.FitFactor;
                this.labelGrid.GetCell(7, 0).GetLabel(0).Text = Resources.FitFactor;
                this.labelGrid.GetCell(8, 0).GetLabel(0).Text = Resources.OverallFitFactor;
            }

            FitTest result;
            try
            {
                // Reads live values from _protocolTask. When it is null (before the first run or
                // after ProtocolDidFinish) the access throws and the catch branch redraws from
                // _lastestFitTestResult instead.
                result = this._protocolTask.GetFitTest();
                for (var i = 0; i < this._protocolTask.ExerciseCount; i++)
                {
                    var index = 0;
                    if (i % 2 == 0)
                    {
                        index = i / 2;
                    }
                    else
                    {
                        index = 6 + (i - 1) / 2;
                    }
                    if (!result.Step[i].Exclude)
                    {
                        var label = this.labelCells[index].GetLabel(1);
                        var ff = 0d;

                        var prot = AppStatus.Current.SelectedProtocol;
                        if (prot.Uses2AmbientSamples)
                        {
                            ff = this._protocolTask.CalcFitFactor(i);
                        }
                        else
                        {
                            // With a single ambient sample, the last tick's phase decides between
                            // the plain and the recalculated value: phases 1, 2 and 6 use
                            // CalcFitFactor, all others RecalcFitFactor.
                            if (_lastProgressPhase == 1 || _lastProgressPhase == 2 || _lastProgressPhase == 6 || _lastProgressPhase == 6)
                            {
                                ff = this._protocolTask.CalcFitFactor(i);
                            }
                            else
                            {
                                ff = this._protocolTask.RecalcFitFactor(i);
                            }
                        }
                        // Rounded up before formatting; for example 12.1 is shown as 13.
                        if (ff >= 0.01 && ff < 1)
                        {
                            if (this.AF9Model.ModelSel)
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), this._protocolTask.GetN95Mode(), this.LeakOn_checkBox.Checked);
                            }
                            else
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                            }
                        }
                        else
                        {
                            if (this.AF9Model.ModelSel)
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), this._protocolTask.GetN95Mode(), this.LeakOn_checkBox.Checked);
                            }
                            else
                            {
                                label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                            }
                        }
                    }
                }
            }
            catch
            {
                //エラー回避
                if (this._lastestFitTestResult != null)
                {
                    // Fallback when the live task is unavailable: stored per-step fit factors of
                    // the last kept result are used, with the selected respirator's class as the
                    // mode flag when ModelSel is on. With no kept result nothing is redrawn.
                    var status = AppStatus.Current;
                    for (var i = 0; i < status.SelectedProtocol.ValidExerciseCount; i++)
                    {
                        var index = 0;
                        if (i % 2 == 0)
                        {
                            index = i / 2;
                        }
                        else
                        {
                            index = 6 + (i - 1) / 2;
                        }
                        if (!status.SelectedProtocol.Step[i].Exclude)
                        {
                            var label = this.labelCells[index].GetLabel(1);
                            double ff = this._lastestFitTestResult.Step[i].FitFactor;
                            if (ff >= 0.01 && ff < 1)
                            {
                                if (this.AF9Model.ModelSel)
                                {
                                    label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), status.SelectedRespirator.Class, this.LeakOn_checkBox.Checked);
                                }
                                else
                                {
                                    label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                                }
                            }
                            else
                            {
                                if (this.AF9Model.ModelSel)
                                {
                                    label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), status.SelectedRespirator.Class, this.LeakOn_checkBox.Checked);
                                }
                                else
                                {
                                    label.Text = FitFactor.NormalFormat(Math.Ceiling(ff), false, this.LeakOn_checkBox.Checked);
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Closes any open stop form, then opens the result dialog with TestResult, the last kept
        /// result and the selected protocol. It does nothing when no result is kept.
        /// </summary>
        private void ResultButton_Click(object sender, EventArgs e)
        {
            if (_stopForm != null)
            {
                _stopForm.Close();
                _stopForm = null;
            }

            if (this._lastestFitTestResult != null)
            {
                AppStatus status = AppStatus.Current;
                Result_s dlg = new Result_s(this.TestResult, this._lastestFitTestResult, status.SelectedProtocol);
                (dlg).ShowDialog();
            }

        }

        /// <summary>
        /// The grid and the exercise picture start in opposite visibility, so each toggle shows
        /// exactly one of them.
        /// </summary>
        private void switchPanelButton_Click(object sender, EventArgs e)
        {
            labelGrid.Visible = !labelGrid.Visible;
            pictureBox1.Visible = !pictureBox1.Visible;
        }

        /// <summary>
        /// Exports the last kept result as a CSV file to the first USB storage found. It needs a
        /// non-null _lastestFitTestResult, because Datachg reads it first.
        /// </summary>
        private void CSVData_Save()
        {
            Datachg();

            string savedat;
            savedat = Data_Create();

            var usbs = UsbStorage.AllUsbStorages();
            string caption = "";
            string message = "";
            if (usbs == null || usbs.Length == 0)
            {
                // Shows the message again after each dismissal until AllUsbStorages returns at
                // least one drive, so the method waits here until a drive is present.
                while (usbs == null || usbs.Length == 0)
                {
                    caption = "";
                    message = Resources.USB_Exit;
                    MessagePanel.Show(message, caption,
                        MessagePanelButtons.OK, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);
                    usbs = UsbStorage.AllUsbStorages();
                }
            }

            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;


            string usbPath;
            usbPath = "";

            // The first drive whose ToString is non-empty supplies the target path.
            foreach (var usb in usbs)
            {
                if (usb.ToString() != "")
                {
                    usbPath = usb.Path;
                    break;
                }
            }

            // TestDate must be "yyyy-MM-dd HH:mm:ss"; characters 0-3, 5-6, 8-9, 11-12, 14-15 and
            // 17-18 are joined into a 14-digit yyyyMMddHHmmss stamp for the file name.
            String timestamp = TestResult.TestDate.Substring(0, 4) + TestResult.TestDate.Substring(5, 2) + TestResult.TestDate.Substring(8, 2) + TestResult.TestDate.Substring(11, 2) + TestResult.TestDate.Substring(14, 2) + TestResult.TestDate.Substring(17, 2);
            string path = System.IO.Path.Combine(usbPath, TestResult.Name + " " + timestamp + ".csv");

            System.IO.StreamWriter sw;

            try
            {
                // UTF8Encoding(true) writes a byte-order mark, and the whole CSV text goes in one
                // WriteLine. Errors during writing are caught and the method continues to restore
                // the cursor.
                sw = new System.IO.StreamWriter(path, false, new System.Text.UTF8Encoding(true));
                sw.WriteLine(savedat);
                sw.Close();
            }
            catch
            {
            }

            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }
        /// <summary>
        /// Copies the last kept result into TestResult for export, re-stamping both with the
        /// current time, including seconds.
        /// </summary>
        private void Datachg()
        {
            DateTime dt = DateTime.Now;
            _lastestFitTestResult.TestDate = dt.ToString("yyyy-MM-dd HH:mm:ss");
            _lastestFitTestResult.TestTime = dt.ToString("HH:mm:ss");
            TestResult.TestDate = _lastestFitTestResult.TestDate.ToString();
            TestResult.TestTime = _lastestFitTestResult.TestTime;
            //名前の入れ替えに伴う処置
            if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
            { 
                // For LocalId "1041" or "2052" the name is written last, middle, first; otherwise
                // first, middle, last, separated by single spaces even when the middle name is
                // empty.
                TestResult.Name = _lastestFitTestResult.LastName + " " + _lastestFitTestResult.MiddleName + " " + _lastestFitTestResult.FirstName;
            }
            else
            {
                TestResult.Name = _lastestFitTestResult.FirstName + " " + _lastestFitTestResult.MiddleName + " " + _lastestFitTestResult.LastName;
            }

            TestResult.Mask = _lastestFitTestResult.Model + " " + _lastestFitTestResult.MaskStyle;
            TestResult.MaskSize = _lastestFitTestResult.MaskSize;

            // Custom1Data is read as comma-separated ambient/mask pairs per exercise:
            // "a0,m0,a1,m1" gives ASample[0]=a0, MSample[0]=m0, ASample[1]=a1, and so on.
            // double.Parse uses the current culture.
            var ff = _lastestFitTestResult.Custom1Data;
            var strTmp = ff.Split(',');
            var x1 = 0;
            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                TestResult.ASample[i] = double.Parse(strTmp[x1]);
                TestResult.MSample[i] = double.Parse(strTmp[x1 + 1]);
                x1 = x1 + 2;
            }

            // Each exercise's fit factor comes from its numbered FitFactorN field, or 0 when that
            // exercise is excluded.
            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                switch (i)
                {
                    case 0:
                        if (_lastestFitTestResult.Exclude1 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor1; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 1:
                        if (_lastestFitTestResult.Exclude2 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor2; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 2:
                        if (_lastestFitTestResult.Exclude3 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor3; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 3:
                        if (_lastestFitTestResult.Exclude4 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor4; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 4:
                        if (_lastestFitTestResult.Exclude5 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor5; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 5:
                        if (_lastestFitTestResult.Exclude6 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor6; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 6:
                        if (_lastestFitTestResult.Exclude7 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor7; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 7:
                        if (_lastestFitTestResult.Exclude8 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor8; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 8:
                        if (_lastestFitTestResult.Exclude9 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor9; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 9:
                        if (_lastestFitTestResult.Exclude10 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor10; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 10:
                        if (_lastestFitTestResult.Exclude11 == false)
                        {
                            TestResult.FitFactor[i] = _lastestFitTestResult.FitFactor11; 
                        }
                        else
                        {
                            TestResult.FitFactor[i] = 0;
                        }
                        break;
                    case 11:
                        if (_lastestFitTestResult.Exclude12 == false)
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

            // Custom2Data holds one leak value per exercise, in the same order.
            ff = _lastestFitTestResult.Custom2Data;
            strTmp = ff.Split(',');

            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                TestResult.Leak[i] = double.Parse(strTmp[i]);
            }
            ff = _lastestFitTestResult.Custom3Data;
            strTmp = ff.Split(',');
        }

        /// <summary>
        /// Builds the CSV text: header lines for serial number, date, time, name, mask, size and
        /// protocol, then one row each for exercise names, ambient samples, mask samples and fit
        /// factors, then the overall fit factor and pass/fail. Each line ends with CRLF.
        /// </summary>
        private string Data_Create()
        {
            string savedata = "";

            //時刻計算を追加
            string[] TimeFull = TestResult.TestDate.Split(' ');
            // The date part of TestDate is parsed again and re-formatted with the configured date
            // format; the time line uses TestTime as stored.
            var settings_datetime = Settings.Instance.DateAndTime;
            string buff = Models.Settings.DateAndTime.ToActualDateFormat(settings_datetime.DateFormat);
            TimeFull[0] = DateTime.Parse(TimeFull[0]).ToString(buff);
            //---------------------

            // 装置からシリアル番号取得関連
            SerialCommand sc = SerialCommand.Instance;
            string SirialNumber;
            // The serial number is asked from the device through SerialCommand when the file is
            // built.
            SirialNumber = sc.GetSerialNumber();
            savedata = savedata + Resources.SerialNumber + "," + SirialNumber + "\r\n";

            savedata = savedata + Resources.PRNL_Date + "," + TimeFull[0] + "\r\n";      //日付分

            savedata = savedata + Resources.Time + "," + TestResult.TestTime + "\r\n";
            savedata = savedata + Resources.Name + "," + TestResult.Name + "\r\n";         //名前
            savedata = savedata + Resources.Mask + "," + TestResult.Mask + "\r\n";         //マスク製品名
            savedata = savedata + Resources.MaskSize + "," + TestResult.MaskSize + "\r\n";        //マスクサイズ

            savedata = savedata + Resources.PRNL_Protocol + "," + _lastestFitTestResult.ProtocolName + "\r\n";        //プロトコル名

            // The name row starts with a comma, so names line up under the data columns of the
            // rows below, which start with their label.
            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                switch (i)
                {
                    case 0:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise1), 30);
                        break;
                    case 1:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise2), 30);
                        break;
                    case 2:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise3), 30);
                        break;
                    case 3:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise4), 30);
                        break;
                    case 4:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise5), 30);
                        break;
                    case 5:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise6), 30);
                        break;
                    case 6:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise7), 30);
                        break;
                    case 7:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise8), 30);
                        break;
                    case 8:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise9), 30);
                        break;
                    case 9:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise10), 30);
                        break;
                    case 10:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise11), 30);
                        break;
                    case 11:
                        savedata = savedata + "," + Utils.StrCut(Exercise.DisplayNameForExercise(_lastestFitTestResult.Exercise12), 30);
                        break;
                }
            }
            savedata = savedata + "\r\n";           //改行

            savedata = savedata + Resources.AmbientSample;         //環境試料濃度履歴の見出し

            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                // "#####0.0#" keeps one to two decimals: 7 becomes "7.0", 12.5 "12.5" and 3.14159
                // "3.14".
                savedata = savedata + "," + TestResult.ASample[i].ToString("#####0.0#");
            }
            savedata = savedata + "\r\n";           //改行

            savedata = savedata + Resources.MaskSample;         //マスク内試料濃度履歴の見出し

            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                savedata = savedata + "," + TestResult.MSample[i].ToString("#####0.0#");
            }
            savedata = savedata + "\r\n";           //改行

            var InputWord = 0.0;
            savedata = savedata + Resources.FitFactor;         //フィットファクター結果の見出し

            for (var i = 0; i < _lastestFitTestResult.ValidExerciseCount; i++)
            {
                savedata = savedata + "," + TestResult.FitFactor[i].ToString("####0.0#");
                InputWord = InputWord + TestResult.FitFactor[i];
            }
            savedata = savedata + "\r\n";           //改行

            savedata = savedata + Resources.OverallFitFactor;
            // The overall value is printed from the stored result, not recomputed from the row
            // above.
            savedata = savedata + "," + _lastestFitTestResult.OverallFitFactor.ToString("####0.0#");
            savedata = savedata + "\r\n";           //改行
            savedata = savedata + Resources.PRNT_Results + "(" + Resources.OverallFitFactor + ")";
            // The pass/fail line depends on OverallPass alone.
            if (_lastestFitTestResult.OverallPass)
            {
                savedata = savedata + "," + Resources.PASS;
            }
            else
            {
                savedata = savedata + "," + Resources.FAILED;
            }
            savedata = savedata + "\r\n";           //改行

            return savedata;
        }

        /// <summary>
        /// Stores the frames for the new exercise. The frame index is not reset here, so the next
        /// image picks up at the old index unless that index is past the end.
        /// </summary>
        private void SetFramesForExerciseName(string exerciseName)
        {
            var frames = FormUtils.GetFramesForExercise(exerciseName);
            this.currentExerciseFrames = frames;
        }

        /// <summary>
        /// Shows the frame at the current index and then advances the index, so each call moves the
        /// animation one step.
        /// </summary>
        private void UpdateExerciseImage()
        {
            this.pictureBox1.Image = GetNewExerciseImage(this.currentExerciseFrames);
            this.currentExerciseFrameIndex++;
        }

        /// <summary>
        /// Picks the frame to show; a null or empty frame set shows the default resource image and
        /// resets the index to 0.
        /// </summary>
        private Image GetNewExerciseImage(Image[] imageFrames)
        {
            if (imageFrames == null || imageFrames.Length == 0)
            {
                this.currentExerciseFrameIndex = 0;
                return Resources.Melnelix_navy;
            }

            // Wraps past the end: with three frames the index runs 0, 1, 2 and then a value of 3
            // is reset to 0.
            if (this.currentExerciseFrameIndex > (imageFrames.Length - 1))
            {
                this.currentExerciseFrameIndex = 0;
            }

            return imageFrames[this.currentExerciseFrameIndex];
        }      
    }
}
