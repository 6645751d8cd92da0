/*
 * Shows a device service page with a grid of eight analog input readings and controls that read
 * and send pump, Peltier or sheath pump, valve, time, coefficient and alcohol ratio values through
 * SerialCommand.Instance. The constructor builds the grid, lays out the page for the current
 * ModelSel setting, and blocks while one AsyncTask reads the starting values and puts them into
 * the controls. It then starts a HiddenPageTask whose Report events keep the grid and the time and
 * count boxes up to date. Each handler that sends a command through a new _asyncTask first waits
 * on the previous one, so these commands run one after another, and the exit paths stop and wait
 * for the report task before the form closes. ModelSel decides whether the second spin box drives
 * a sheath pump or a Peltier and whether the sheath pump controls are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.Forms.Hidden
{
    using CustomControls;

    using MaskFit.Common;
    using Tasks;

    /// <summary>
    /// Runs two kinds of background work side by side: _asyncTask holds the latest one-shot device
    /// command and _task produces periodic reports, and the closing handlers stop _task before they
    /// set DialogResult.
    /// </summary>
    public class HiddenPage : Form
    {
        /// <summary>
        /// Built over the designer panel __labelGridPanel, with row 0 as the header and rows 1 to 8
        /// holding one rowNames entry each.
        /// </summary>
        private MFLabelGrid labelGrid;
        /// <summary>
        /// Created and started at the end of the constructor, stopped by waitAllTasks and
        /// exitButton_Click, and restarted after the port dialog; its Report event drives
        /// hiddenPageTask_Report.
        /// </summary>
        private HiddenPageTask _task;
        /// <summary>
        /// The most recent one-shot command; it is null only until the constructor assigns the load
        /// task, which is why every handler checks for null before calling Wait.
        /// </summary>
        private AsyncTask _asyncTask;

        /// <summary>
        /// The shared settings object is held here, and ModelSel is read from it at each use
        /// instead of being cached, so a change made to the shared settings shows up at the next
        /// check.
        /// </summary>
        private Models.Settings.ValidationCheckSettings AF9Model = Models.Settings.Settings.Instance.ValidationCheckSettings;

        private Label[] adcRawValues = new Label[8];
        /// <summary>
        /// Entry i is the value label of grid row i + 1, filled in the constructor, and
        /// hiddenPageTask_Report writes report string i into it, so its length of 8 has to match
        /// rowNames and the report array.
        /// </summary>
        private Label[] adcValues = new Label[8];

        /// <summary>
        /// The order here sets the row order of the grid: entry k is shown in row k + 1, next to
        /// adcValues[k].
        /// </summary>
        private readonly string[] rowNames = new string[]
        {
            "AI1(+5V)",
            "AI2(Battery)",
            "AI3(LD)",
            "AI4(CPC)",
            "AI5(PeltierV)",
            "AI6(PeltierI)",
            "AI7(Temp)",
            "AI8(Temp2)",
        };

        /// <summary>
        /// The steps run in a fixed order: designer controls, then the grid, then ReViewScreen,
        /// then the blocking initial load, and only then the report task, so the reports never
        /// start while the starting values are still being read.
        /// </summary>
        public HiddenPage()
        {
            InitializeComponent();

            // The grid's Location and Size are set here in code, not taken from the panel's
            // designer bounds.
            this.labelGrid = new MFLabelGrid(this.__labelGridPanel);
            this.labelGrid.BackColor = Color.Blue;
            this.countPanel.Visible = true;
            this.labelGrid.Location = new Point(479, 5);
            this.labelGrid.Size = new Size(292, 270);
            // Two columns and nine rows: one header row plus the eight rows named in rowNames.
            this.labelGrid.ColumnCount = 2;
            this.labelGrid.RowCount = 9;

            // 헤더 설정
            int width = this.__labelGridPanel.Width;
            // The two widths add up to 291, which fits the grid width of 292 set above.
            int col1Width = 167;
            int col2Width = 124;
            int[] widths = new int[] { col1Width, col2Width };
            string[] names = new string[] { Properties.Resources.Name, Properties.Resources.Value };
            ContentAlignment[] alignments = new ContentAlignment[]
            {
                ContentAlignment.TopLeft,
                ContentAlignment.TopLeft,
            };
            // Header cells use the data cells' size and margins but keep the default back color
            // and use the header font.
            for (int i = 0; i < 2; ++i)
            {
                MFLabelCell cell = new MFLabelCell();
                cell.Size = new Size(widths[i], 30);
                cell.TopMargin = 4;
                cell.BottomMargin = 2;
                // Called with 5 and the column width minus 10, which gives 157 for column 0 and
                // 114 for column 1; the data cells below use the same numbers, so header and data
                // text line up.
                cell.AddLabel(5, widths[i] - 10);
                cell.GetLabel(0).Text = names[i];
                cell.GetLabel(0).TextAlign = alignments[i];
                cell.GetLabel(0).Font = Globals.HiddenADCTableHeaderFont;
                this.labelGrid.SetCell(0, i, cell);
            }

            // 나머지.
            for (int row = 1; row <= 8; ++row)
            {
                for (int col = 0; col < 2; ++col)
                {
                    MFLabelCell cell = new MFLabelCell();
                    cell.BackColor = SystemColors.Window;
                    cell.Size = new Size(widths[col], 30);
                    cell.TopMargin = 4;
                    cell.BottomMargin = 2;
                    cell.AddLabel(5, widths[col] - 10);
                    cell.GetLabel(0).TextAlign = alignments[col];
                    cell.GetLabel(0).Font = Globals.HiddenADCTableDataFont;
                    this.labelGrid.SetCell(row, col, cell);
                }

                this.labelGrid.GetCell(row, 0).GetLabel(0).Text = this.rowNames[row - 1];
                // Keeps a direct reference to the value label, so hiddenPageTask_Report can update
                // it without looking up the grid cell each time.
                this.adcValues[row - 1] = this.labelGrid.GetCell(row, 1).GetLabel(0);
            }

            // grid line
            for (int i = 0; i <= 9; ++i)
            {
                this.labelGrid.SetHorizontalGrid(i, true);
            }
            // The loop covers only index 1, so only one vertical line is set, between the name and
            // value columns.
            for (int i = 1; i < 2; ++i)
            {
                this.labelGrid.SetVerticalGrid(i, true);
            }

            // Must run before the initial load: it sets peltierUpDown.Maximum to 50000 or 255, and
            // NumericUpDown rejects a Value above Maximum, so a sheath pump reading above 255
            // would fail against the designer limit.
            ReViewScreen();

            // OnClosed calls the same method, so it runs both when the page opens and when it
            // closes.
            FormUtils.setDisplayStartTime();

            #region 초기 데이터로딩.

            // The first delegate reads everything into an InitialValues object and returns it, and
            // the second delegate takes that object as result and copies it into the controls.
            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    // The buffers are flushed before the first Get call of the sequence.
                    SerialCommand.Instance.FlushBuffers(3, 25);
                    InitialValues initialValues = new InitialValues();
                    initialValues.Valve = SerialCommand.Instance.GetValve();
                    initialValues.Pump = SerialCommand.Instance.GetPump();

                    // Only one of SheathPump and Peltier is read, and the other property keeps its
                    // default 0; the UI delegate checks ModelSel the same way, so it shows only
                    // the value that was read.
                    if (AF9Model.ModelSel)
                    {
                        initialValues.SheathPump = SerialCommand.Instance.GetSheathPump();
                    }

                    else
                    {
                        initialValues.Peltier = SerialCommand.Instance.GetPeltier();
                    }

                    initialValues.Ldt = SerialCommand.Instance.GetLDTime();
                    initialValues.PumpTime = SerialCommand.Instance.GetPumpTime();

                    // The sheath pump time is read only in ModelSel mode, matching the
                    // SheathpumpTimeTextBox that ReViewScreen shows only in that mode.
                    if (AF9Model.ModelSel)
                    {
                        initialValues.SheathPumpTime = SerialCommand.Instance.GetSheathPumpTime();
                    }
                    // A single GetParameterData call supplies both LD limits.
                    SerialCommand.ParameterData paraData = SerialCommand.Instance.GetParameterData();
                    initialValues.LDUpperLimit = paraData.LDUpperLimit;
                    initialValues.LDLowerLimit = paraData.LDLowerLimit;

                    // A single GetCntData call supplies both the concentration and the raw count.
                    SerialCommand.RawCountData countData = SerialCommand.Instance.GetCntData();
                    initialValues.Concentration = countData.Concentration;
                    initialValues.CountValue = countData.CountValue;
                    initialValues.Coefficient = SerialCommand.Instance.GetCoeffValve();

                    // Only AlcoholRatioSet from the reply is used.
                    SerialCommand.AlcoholRatio alcoholResult = SerialCommand.Instance.GetAlcoholRatio();
                    initialValues.AlcoholRatio = alcoholResult.AlcoholRatioSet;
                    initialValues.LTCCoefficient = SerialCommand.Instance.GetLTCCoeffValve();             
                    return initialValues;
                },
                delegate(object result)
                {
                    InitialValues initialValues = result as InitialValues;
                    // A Valve of 0 selects the sample port and any other value selects the ambient
                    // port. Checking samplePortRadio raises samplePortRadio_CheckedChanged, which
                    // sends ValveToMask back to the device. Checking the ambient radio raises
                    // nothing here unless the sample radio was already checked.
                    if (initialValues.Valve == 0)
                    {
                        this.samplePortRadio.Checked = true;
                    }
                    else
                    {
                        this.ambientPortRadio.Checked = true;
                    }

                    // The value must lie within the designer range of 0 to 737, or NumericUpDown
                    // throws.
                    this.pumpUpDown.Value = initialValues.Pump;

                    if (AF9Model.ModelSel)
                    {
                        // The same spin box shows the sheath pump value (up to 50000) or the
                        // Peltier value (up to 255), using the range ReViewScreen set for the
                        // model.
                        this.peltierUpDown.Value = initialValues.SheathPump;
                    }

                    else
                    {
                        this.peltierUpDown.Value = initialValues.Peltier;
                    }

                    this.ldtTextBox.Text = initialValues.Ldt.ToString();
                    this.pumpTimeTextBox.Text = initialValues.PumpTime.ToString();

                    if (AF9Model.ModelSel)
                    {
                        this.SheathpumpTimeTextBox.Text = initialValues.SheathPumpTime.ToString();
                    }
                    this.LDUpperLimitTextBox.Text = initialValues.LDUpperLimit.ToString();
                    this.LDLowerLimitTextBox.Text = initialValues.LDLowerLimit.ToString();

                    this.Cnt0textBox.Text = initialValues.Concentration.ToString();
                    this.Cnt1textBox.Text = initialValues.CountValue.ToString();
                    this.CoefficienttextBox.Text = initialValues.Coefficient.ToString();
                    
                    // AlcoholUpDown accepts 0 to 99, per the designer.
                    this.AlcoholUpDown.Value = initialValues.AlcoholRatio;

                    this.LTCCoefftextBox.Text = initialValues.LTCCoefficient.ToString();
                }
            );

            // Start and then Wait make the constructor block until the load task has finished, so
            // the form is not shown half loaded.
            this._asyncTask.Start();
            this._asyncTask.Wait();
            #endregion

            this.portButton.Focus();
            // The report task is created only after the load has been waited on, so its requests
            // do not start while the starting values are being read.
            this._task = new HiddenPageTask();
            this._task.Report += new HiddenPageReportEventHandler(this.hiddenPageTask_Report);
            this._task.Start();

            Models.InputPanel objInputPanel = new MaskFit.Models.InputPanel();
            objInputPanel.SetInputPanel(320, 180);
        }

        /// <summary>
        /// Relabels the second panel, sets its spin box range and shows or hides the sheath pump
        /// row, its reset button and panel1. It then lays out the time and coefficient section.
        /// With ModelSel set, five rows at 10 pt put labels at y 310, 332, 353, 379 and 401;
        /// without it, four rows at 12 pt put them at y 295, 326, 360 and 391, and the buttons use
        /// 14 pt.
        /// </summary>
        private void ReViewScreen()
        {
            if (AF9Model.ModelSel)
            {
                this.label2.Text = "Sheath PUMP";
                this.peltierUpDown.Maximum = 50000;
                this.setPeltierButton.Text = "Set Sheath Pump";
                this.SheathpumpTimeLabel.Visible = true;
                this.SheathpumpTimeTextBox.Visible = true;
                this.clearSheathPumpButton.Visible = true;
                // panel1 holds the DMA and sheath pump check boxes, so they exist only in the
                // ModelSel layout.
                this.panel1.Visible = true;

                this.pumpTimeLabel.Location = new Point(360, 310);
                this.pumpTimeLabel.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.pumpTimeLabel.Size = new System.Drawing.Size(96, 18);
                
                this.SheathpumpTimeLabel.Location = new Point(360, 332);
                this.SheathpumpTimeLabel.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.SheathpumpTimeLabel.Size = new System.Drawing.Size(119, 18);

                this.ldtLabel.Location = new Point(360, 353);
                this.ldtLabel.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.ldtLabel.Size = new System.Drawing.Size(93, 18);

                this.label6.Location = new Point(360, 379);
                this.label6.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.label6.Size = new System.Drawing.Size(93, 18);

                this.label10.Location = new Point(360, 401);
                this.label10.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.label10.Size = new System.Drawing.Size(93, 18);

                this.pumpTimeTextBox.Location = new Point(485, 307);
                this.pumpTimeTextBox.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.pumpTimeTextBox.Size = new System.Drawing.Size(170, 20);

                this.SheathpumpTimeTextBox.Location = new Point(485, 330);
                this.pumpTimeTextBox.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.pumpTimeTextBox.Size = new System.Drawing.Size(170, 20);

                this.ldtTextBox.Location = new Point(485, 353);
                this.ldtTextBox.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.ldtTextBox.Size = new System.Drawing.Size(170, 20);

                this.CoefficienttextBox.Location = new Point(485, 376);
                this.CoefficienttextBox.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.CoefficienttextBox.Size = new System.Drawing.Size(170, 20);

                this.LTCCoefftextBox.Location = new Point(485, 399);
                this.LTCCoefftextBox.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
                this.LTCCoefftextBox.Size = new System.Drawing.Size(170, 20);

                this.clearPumpButton.Location = new Point(675, 307);
                this.clearPumpButton.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular );
                this.clearPumpButton.Size = new Size(80, 20);

                this.clearSheathPumpButton.Location = new Point(675, 330);
                this.clearSheathPumpButton.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular );
                this.clearSheathPumpButton.Size = new Size(80, 20);

                this.clearLDButton.Location = new Point(675, 353);
                this.clearLDButton.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular );
                this.clearLDButton.Size = new Size(80, 20);

                this.SendBuuton.Location = new Point(675, 376);
                this.SendBuuton.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular );
                this.SendBuuton.Size = new Size(80, 20);

                this.LTCSendBuuton.Location = new Point(675, 399);
                this.LTCSendBuuton.Font = new Font("Segoe UI", 10.0f, FontStyle.Regular );
                this.LTCSendBuuton.Size = new Size(80, 20);
            }

            else
            {
                // The Peltier layout hides the sheath pump row and moves the remaining rows up and
                // apart to fill the space.
                this.label2.Text = "Peltier";
                this.peltierUpDown.Maximum = 255;
                this.setPeltierButton.Text = "Set Peltier";
                this.SheathpumpTimeLabel.Visible = false;
                this.SheathpumpTimeTextBox.Visible = false;
                this.clearSheathPumpButton.Visible = false;
                this.panel1.Visible = false;

                this.pumpTimeLabel.Location = new Point(380, 295);
                this.pumpTimeLabel.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.pumpTimeLabel.Size = new System.Drawing.Size(96, 23);

                this.ldtLabel.Location = new Point(380, 326);
                this.ldtLabel.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.ldtLabel.Size = new System.Drawing.Size(93, 23);

                this.label6.Location = new Point(380, 360);
                this.label6.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.label6.Size = new System.Drawing.Size(93, 23);

                this.label10.Location = new Point(380, 391);
                this.label10.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.label10.Size = new System.Drawing.Size(93, 23);

                this.pumpTimeTextBox.Location = new Point(485, 292);
                this.pumpTimeTextBox.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.pumpTimeTextBox.Size = new System.Drawing.Size(170, 28);

                this.ldtTextBox.Location = new Point(485, 324);
                this.ldtTextBox.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.ldtTextBox.Size = new System.Drawing.Size(170, 28);

                this.CoefficienttextBox.Location = new Point(485, 357);
                this.CoefficienttextBox.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.CoefficienttextBox.Size = new System.Drawing.Size(170, 28);

                this.LTCCoefftextBox.Location = new Point(485, 389);
                this.LTCCoefftextBox.Font = new Font("Segoe UI", 12.0f, FontStyle.Regular);
                this.LTCCoefftextBox.Size = new System.Drawing.Size(170, 28);

                this.clearPumpButton.Location = new Point(675, 290);
                this.clearPumpButton.Font = new Font("Segoe UI", 14.0f, FontStyle.Regular);
                this.clearPumpButton.Size = new Size(80, 30);

                this.clearLDButton.Location = new Point(675, 322);
                this.clearLDButton.Font = new Font("Segoe UI", 14.0f, FontStyle.Regular);
                this.clearLDButton.Size = new Size(80, 30);

                this.SendBuuton.Location = new Point(675, 355);
                this.SendBuuton.Font = new Font("Segoe UI", 14.0f, FontStyle.Regular);
                this.SendBuuton.Size = new Size(80, 30);

                this.LTCSendBuuton.Location = new Point(675, 387);
                this.LTCSendBuuton.Font = new Font("Segoe UI", 14.0f, FontStyle.Regular);
                this.LTCSendBuuton.Size = new Size(80, 30);
            }
        }

        /// <summary>
        /// Waits for the pending command and stops the report task first, so PowerOff is sent only
        /// after both have finished.
        /// </summary>
        private void powerOffButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return;}

            this.waitAllTasks();
            SerialCommand instance = SerialCommand.Instance;
            instance.PowerOff();
        }

        /// <summary>
        /// The report task is stopped while the Port dialog is open. After the dialog closes, Reset
        /// is called before Start to reuse the same stopped task.
        /// </summary>
        private void portButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return;}

            this.waitAllTasks();
            Port objPort = new Port();
            objPort.ShowDialog();

            this._task.Reset();
            this._task.Start();
        }

        /// <summary>
        /// Closes with DialogResult.Cancel, whereas exitButton_Click closes with OK.
        /// </summary>
        private void quitApplicationButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return;}

            this.waitAllTasks();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Waits for the pending command, then stops the report task and blocks until it ends. The
        /// report task stays stopped afterward, so a caller that keeps the page open has to restart
        /// it, as portButton_Click does.
        /// </summary>
        private void waitAllTasks()
        {
            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            this._task.Stop();
            this._task.Wait();
        }

        /// <summary>
        /// The spin box value is captured on the UI thread before the task starts, so the worker
        /// delegate never reads the control. The task is started but not waited on; the next
        /// command handler waits for it instead.
        /// </summary>
        private void setPumpButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return;}

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }
            int pumpValue = (int)pumpUpDown.Value;

            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    SerialCommand.Instance.SetPump(pumpValue);
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        /// <summary>
        /// Sets the valve to the mask side synchronously. In ModelSel mode it also switches off
        /// whatever the two check boxes left on, and then it stops the report task before closing
        /// with OK.
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return;}

            SerialCommand.Instance.ValveToMask();

            if (AF9Model.ModelSel)
            {
                if (this.DMAON_Check.Checked)
                {
                    SerialCommand.Instance.SetN95Off();
                }

                if (this.SHEATHPUMPON_check.Checked)
                {
                    SerialCommand.Instance.SetSheathPumpOff();
                }
            }
            this._task.Stop();
            this._task.Wait();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// ModelSel is checked inside the worker when it runs, and the same spin box value is sent
        /// either as the sheath pump value or as the Peltier value.
        /// </summary>
        private void setPeltierButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return;}

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }
            int peltierValue = (int)peltierUpDown.Value;

            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    if (AF9Model.ModelSel)
                    {
                        SerialCommand.Instance.SetSheathPump(peltierValue);
                    }

                    else
                    {
                        SerialCommand.Instance.SetPeltier(peltierValue);
                    }
                    
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        /// <summary>
        /// Runs on both check and uncheck. Choosing Ambient Port unchecks the sample radio and
        /// lands here with isMaskSelected false, so this one handler sends both valve positions.
        /// Unlike the button handlers, it has no IsDisableClick guard.
        /// </summary>
        private void samplePortRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }
            bool isMaskSelected = this.samplePortRadio.Checked;
            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    if (isMaskSelected)
                    {
                        SerialCommand.Instance.ValveToMask();
                    }
                    else
                    {
                        SerialCommand.Instance.ValveToAmbient();
                    }
                    
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        /// <summary>
        /// Copies the eight ADC strings into the grid labels kept in adcValues, then refreshes the
        /// LD time, pump time, concentration and count boxes from the same report.
        /// </summary>
        private void hiddenPageTask_Report(object sender, HiddenPageReportEventArgs ea)
        {
            for (int i = 0; i < 8; ++i)
            {
                this.adcValues[i].Text = ea.adcValues[i];
            }

            this.ldtTextBox.Text = ea.ldTime.ToString();
            this.pumpTimeTextBox.Text = ea.pumpTime.ToString();

            this.Cnt0textBox.Text = ea.Concentration.ToString();
            this.Cnt1textBox.Text = ea.CountValue.ToString();
        }

        #region OverRides
        /// <summary>
        /// Repeats the constructor's setDisplayStartTime call when the page closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }
        #endregion

        /// <summary>
        /// Sends ClearPumpTime with 0. The pump time box shows the new value only after a later
        /// report.
        /// </summary>
        private void clearPumpButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return; }

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }
            int pumpValue = 0;

            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    SerialCommand.Instance.ClearPumpTime(pumpValue);
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        /// <summary>
        /// Same pattern as clearPumpButton_Click, but clears the LD time.
        /// </summary>
        private void clearLDButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return; }

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            int LDTimeValue = 0;

            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    SerialCommand.Instance.ClearLDTime(LDTimeValue);
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        /// <summary>
        /// ModelSel is checked again after the dialog, and ReViewScreen runs before the read, so the
        /// spin box's range and layout follow the model then in effect. A failed sheath pump read shows 0.
        /// </summary>
        private void settingButton_Click(object sender, EventArgs e)
        {
            ValidationCheckTimeSetting objValidationCheckTimeSetting = new ValidationCheckTimeSetting();
            objValidationCheckTimeSetting.ShowDialog();
            ReViewScreen();

            if (AF9Model.ModelSel)
            {
                try
                {
                    // Both a failed read and a value outside 0 to 50000, which makes the Value
                    // assignment throw, end in the catch below.
                    this.peltierUpDown.Value = SerialCommand.Instance.GetSheathPump();
                }

                catch
                {
                    this.peltierUpDown.Value = 0;
                }
            }

            else
            {
                // This branch has no try, so an exception from GetPeltier or from an out-of-range
                // value leaves the handler.
                this.peltierUpDown.Value = SerialCommand.Instance.GetPeltier();
            }
        }

        private void SendBuuton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return; }

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            // The send runs on the UI thread, after any pending command has finished. It sends
            // any number the box holds, regardless of the range check in
            // CoefficienttextBox_Validated.
            double coeff;
            if (!double.TryParse(this.CoefficienttextBox.Text, out coeff))
            {
                MessageBox.Show("Input data is invalid. Please input data again.");
                return;
            }
            // Sent synchronously, so the UI waits for the reply string.
            string sendCoeff = SerialCommand.Instance.SetCoeffValve(coeff);

            // The send counts as successful only when the reply starts with the two characters AE;
            // any other start shows the failure message.
            if (sendCoeff.Substring(0, 2) == "AE")
            {
                MessageBox.Show("Successfully send the input data.");
            }

            else
            {
                MessageBox.Show("Failed to send the input data.");
            }
        }

        /// <summary>
        /// Accepts values strictly between 0 and 10; for example, 9.99 passes while 0 and 10 show
        /// the message. Text that fails to parse, including an empty box, is caught and shows the
        /// same message. The text is never changed here, so the warning does not block
        /// SendBuuton_Click.
        /// </summary>
        private void CoefficienttextBox_Validated(object sender, EventArgs e)
        {
            try
            {
                if (double.Parse(this.CoefficienttextBox.Text) <= 0 || double.Parse(this.CoefficienttextBox.Text) >= 10)
                {
                    MessageBox.Show("Input data is invalid. Please input data again.");
                }
            }

            catch
            {
                MessageBox.Show("Input data is invalid. Please input data again.");
            }
        }

        /// <summary>
        /// The box is Multiline, so Enter inserts a CR LF pair. The text is cut at the first pair,
        /// for example "1.5\r\n" becomes "1.5". Setting Text raises this handler again, and that
        /// second pass finds no pair and stops.
        /// </summary>
        private void CoefficienttextBox_TextChanged(object sender, EventArgs e)
        {
            int index = this.CoefficienttextBox.Text.IndexOf("\r\n");

            if (index != -1)
            {
                this.CoefficienttextBox.Text = this.CoefficienttextBox.Text.Substring(0, index);
            }
        }

        /// <summary>
        /// Sends the alcohol ratio from AlcoholUpDown (0 to 99), captured on the UI thread before
        /// the task starts.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return; }

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            int alcoholRatio = (int)this.AlcoholUpDown.Value;

            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    SerialCommand.Instance.SetAlcohol(alcoholRatio);
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        private void LTCSendBuuton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return; }

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            // The send runs on the UI thread, after any pending command has finished. It sends
            // any number the box holds, regardless of the range check in LTCCoefftextBox_Validated.
            double coeff;
            if (!double.TryParse(this.LTCCoefftextBox.Text, out coeff))
            {
                MessageBox.Show("Input data is invalid. Please input data again.");
                return;
            }
            string sendCoeff = SerialCommand.Instance.SetLTCCoeffValve(coeff);

            // The send counts as successful only when the reply starts with the three characters
            // LTC.
            if (sendCoeff.Substring(0, 3) == "LTC")
            {
                MessageBox.Show("Successfully send the input data.");
            }

            else
            {
                MessageBox.Show("Failed to send the input data.");
            }
        }

        /// <summary>
        /// The same check as CoefficienttextBox_Validated, but the upper bound is 100: for example,
        /// 99.5 passes and 100 shows the message.
        /// </summary>
        private void LTCCoefftextBox_Validated(object sender, EventArgs e)
        {
            try
            {
                if (double.Parse(this.LTCCoefftextBox.Text) <= 0 || double.Parse(this.LTCCoefftextBox.Text) >= 100)
                {
                    MessageBox.Show("Input data is invalid. Please input data again.");
                }
            }

            catch
            {
                MessageBox.Show("Input data is invalid. Please input data again.");
            }
        }

        /// <summary>
        /// Same CR LF trimming as CoefficienttextBox_TextChanged, applied to the LTC box.
        /// </summary>
        private void LTCCoefftextBox_TextChanged(object sender, EventArgs e)
        {
            int index = this.LTCCoefftextBox.Text.IndexOf("\r\n");

            if (index != -1)
            {
                this.LTCCoefftextBox.Text = this.LTCCoefftextBox.Text.Substring(0, index);
            }
        }

        /// <summary>
        /// Same pattern as clearPumpButton_Click; the button is shown only in the ModelSel layout.
        /// </summary>
        private void clearSheathPumpButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) { return; }

            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }
            int pumpValue = 0;

            this._asyncTask = new AsyncTask
            (
                delegate()
                {
                    SerialCommand.Instance.ClearSheathPumpTime(pumpValue);
                    return null;
                },
                null
            );
            this._asyncTask.Start();
        }

        /// <summary>
        /// Opens Device_Info modally with Mode_Value set to true. The report task is not stopped
        /// first, so it keeps running while the dialog is open.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Setup.Device_Info DeviceInfoForm = new MaskFit.Forms.Setup.Device_Info();
            DeviceInfoForm.Mode_Value = true;
            DeviceInfoForm.ShowDialog();
        }

        /// <summary>
        /// The else-if covers every remaining case, so _asyncTask always gets a new task before
        /// Start. The checked state is read on the UI thread, and exitButton_Click reads it again
        /// to decide whether to send SetN95Off on the way out.
        /// </summary>
        private void DMAON_Check_CheckStateChanged(object sender, EventArgs e)
        {
            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            if (this.DMAON_Check.Checked)
            {
                this._asyncTask = new AsyncTask
                (
                    delegate()
                    {
                        SerialCommand.Instance.SetN95On();
                        return null;
                    },
                    null
                );
            }

            else if (!this.DMAON_Check.Checked)
            {
                this._asyncTask = new AsyncTask
                (
                    delegate()
                    {
                        SerialCommand.Instance.SetN95Off();
                        return null;
                    },
                    null
                );
            }

            this._asyncTask.Start();
        }

        /// <summary>
        /// Mirrors DMAON_Check_CheckStateChanged for the sheath pump. exitButton_Click checks the
        /// same box to switch the pump off when the page closes.
        /// </summary>
        private void SHEATHPUMPON_check_CheckStateChanged(object sender, EventArgs e)
        {
            if (this._asyncTask != null)
            {
                this._asyncTask.Wait();
            }

            if (this.SHEATHPUMPON_check.Checked)
            {
                this._asyncTask = new AsyncTask
                (
                    delegate()
                    {
                        SerialCommand.Instance.SetSheathPumpOn();
                        return null;
                    },
                    null
                );
            }

            else if (!this.SHEATHPUMPON_check.Checked)
            {
                this._asyncTask = new AsyncTask
                (
                    delegate()
                    {
                        SerialCommand.Instance.SetSheathPumpOff();
                        return null;
                    },
                    null
                );
            }

            this._asyncTask.Start();
        }

        #region Begin auto-generated by the Support Class Generator v.0.7.0.6

        /// <summary>
        /// Disposes the components container, which owns inputPanel1, before the base form disposes
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Button quitApplicationButton;
        private Button portButton;
        private Button powerOffButton;
        private NumericUpDown pumpUpDown;
        private Panel pumpPanel;
        private Label label1;
        private Button setPumpButton;
        private Panel peltierPanel;
        private Button setPeltierButton;
        private Label label2;
        private NumericUpDown peltierUpDown;
        private Panel valvePanel;
        private Label label3;
        private RadioButton ambientPortRadio;
        private RadioButton samplePortRadio;
        private Button exitButton;
        private Label ldtLabel;
        private TextBox ldtTextBox;
        private Panel __labelGridPanel;
        private TextBox pumpTimeTextBox;
        private Label pumpTimeLabel;
        private Button clearPumpButton;
        private Panel countPanel;
        private Label label5;
        private TextBox Cnt0textBox;
        private Label label4;
        private TextBox Cnt1textBox;
        private Button settingButton;
        private Button SendBuuton;
        private TextBox CoefficienttextBox;
        private Label label6;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private Panel panel2;
        private TextBox LDLowerLimitTextBox;
        private TextBox LDUpperLimitTextBox;
        private Label label8;
        private Label label7;
        private Panel panel3;
        private NumericUpDown AlcoholUpDown;
        private Label label9;
        private Button button1;
        private Button clearLDButton;
        private Button LTCSendBuuton;
        private TextBox LTCCoefftextBox;
        private Label label10;
        private Button clearSheathPumpButton;
        private TextBox SheathpumpTimeTextBox;
        private Label SheathpumpTimeLabel;
        private Button button2;
        private Panel panel1;
        private CheckBox SHEATHPUMPON_check;
        private CheckBox DMAON_Check;

        /// <summary>
        /// Designer layout. ReViewScreen later replaces the positions, fonts and sizes of the time
        /// and coefficient rows and the visibility of the sheath pump controls. Quit Application
        /// and port start hidden, so their handlers run only if something else makes them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.quitApplicationButton = new Button();
            this.portButton = new Button();
            this.powerOffButton = new Button();
            this.pumpUpDown = new NumericUpDown();
            this.pumpPanel = new Panel();
            this.setPumpButton = new Button();
            this.label1 = new Label();
            this.peltierPanel = new Panel();
            this.setPeltierButton = new Button();
            this.label2 = new Label();
            this.peltierUpDown = new NumericUpDown();
            this.valvePanel = new Panel();
            this.label3 = new Label();
            this.ambientPortRadio = new RadioButton();
            this.samplePortRadio = new RadioButton();
            this.exitButton = new Button();
            this.ldtTextBox = new TextBox();
            this.ldtLabel = new Label();
            this.__labelGridPanel = new Panel();
            this.clearPumpButton = new Button();
            this.pumpTimeTextBox = new TextBox();
            this.pumpTimeLabel = new Label();
            this.countPanel = new Panel();
            this.Cnt1textBox = new TextBox();
            this.label5 = new Label();
            this.Cnt0textBox = new TextBox();
            this.label4 = new Label();
            this.settingButton = new Button();
            this.SendBuuton = new Button();
            this.CoefficienttextBox = new TextBox();
            this.label6 = new Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.panel2 = new Panel();
            this.LDLowerLimitTextBox = new TextBox();
            this.LDUpperLimitTextBox = new TextBox();
            this.label8 = new Label();
            this.label7 = new Label();
            this.panel3 = new Panel();
            this.button1 = new Button();
            this.AlcoholUpDown = new NumericUpDown();
            this.label9 = new Label();
            this.clearLDButton = new Button();
            this.LTCSendBuuton = new Button();
            this.LTCCoefftextBox = new TextBox();
            this.label10 = new Label();
            this.clearSheathPumpButton = new Button();
            this.SheathpumpTimeTextBox = new TextBox();
            this.SheathpumpTimeLabel = new Label();
            this.button2 = new Button();
            this.panel1 = new Panel();
            this.SHEATHPUMPON_check = new CheckBox();
            this.DMAON_Check = new CheckBox();
            this.pumpPanel.SuspendLayout();
            this.peltierPanel.SuspendLayout();
            this.valvePanel.SuspendLayout();
            this.countPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // quitApplicationButton
            // 
            this.quitApplicationButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.quitApplicationButton.ForeColor = Color.Red;
            this.quitApplicationButton.Location = new Point(20, 425);
            this.quitApplicationButton.Name = "quitApplicationButton";
            this.quitApplicationButton.Size = new Size(160, 35);
            this.quitApplicationButton.TabIndex = 4;
            this.quitApplicationButton.Text = "Quit Application";
            this.quitApplicationButton.Visible = false;
            this.quitApplicationButton.Click += new EventHandler(this.quitApplicationButton_Click);
            // 
            // portButton
            // 
            this.portButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.portButton.Location = new Point(186, 428);
            this.portButton.Name = "portButton";
            this.portButton.Size = new Size(90, 32);
            this.portButton.TabIndex = 0;
            this.portButton.Text = "port";
            this.portButton.Visible = false;
            this.portButton.Click += new EventHandler(this.portButton_Click);
            // 
            // powerOffButton
            // 
            this.powerOffButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.powerOffButton.ForeColor = Color.Red;
            this.powerOffButton.Location = new Point(655, 425);
            this.powerOffButton.Name = "powerOffButton";
            this.powerOffButton.Size = new Size(120, 35);
            this.powerOffButton.TabIndex = 20;
            this.powerOffButton.TabStop = false;
            this.powerOffButton.Text = "Power Off";
            this.powerOffButton.Click += new EventHandler(this.powerOffButton_Click);
            // 
            // pumpUpDown
            // 
            this.pumpUpDown.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.pumpUpDown.Location = new Point(18, 36);
            this.pumpUpDown.Maximum = new decimal(new int[] { 737, 0, 0, 0 });
            this.pumpUpDown.Name = "pumpUpDown";
            this.pumpUpDown.Size = new Size(180, 32);
            this.pumpUpDown.TabIndex = 0;
            // 
            // pumpPanel
            // 
            this.pumpPanel.BackColor = Color.FromArgb(0, 21, 58);
            this.pumpPanel.Controls.Add(this.setPumpButton);
            this.pumpPanel.Controls.Add(this.label1);
            this.pumpPanel.Controls.Add(this.pumpUpDown);
            this.pumpPanel.Location = new Point(20, 10);
            this.pumpPanel.Name = "pumpPanel";
            this.pumpPanel.Size = new Size(231, 115);
            // 
            // setPumpButton
            // 
            this.setPumpButton.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.setPumpButton.Location = new Point(18, 74);
            this.setPumpButton.Name = "setPumpButton";
            this.setPumpButton.Size = new Size(180, 37);
            this.setPumpButton.TabIndex = 20;
            this.setPumpButton.TabStop = false;
            this.setPumpButton.Text = "Set Pump";
            this.setPumpButton.Click += new EventHandler(this.setPumpButton_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(18, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(171, 21);
            this.label1.Text = "PUMP";
            // 
            // peltierPanel
            // 
            this.peltierPanel.BackColor = Color.FromArgb(0, 21, 58);
            this.peltierPanel.Controls.Add(this.setPeltierButton);
            this.peltierPanel.Controls.Add(this.label2);
            this.peltierPanel.Controls.Add(this.peltierUpDown);
            this.peltierPanel.Location = new Point(20, 131);
            this.peltierPanel.Name = "peltierPanel";
            this.peltierPanel.Size = new Size(231, 117);
            // 
            // setPeltierButton
            // 
            this.setPeltierButton.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.setPeltierButton.Location = new Point(18, 71);
            this.setPeltierButton.Name = "setPeltierButton";
            this.setPeltierButton.Size = new Size(180, 37);
            this.setPeltierButton.TabIndex = 20;
            this.setPeltierButton.TabStop = false;
            this.setPeltierButton.Text = "Set Peltier";
            this.setPeltierButton.Click += new EventHandler(this.setPeltierButton_Click);
            // 
            // label2
            // 
            this.label2.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(18, 7);
            this.label2.Name = "label2";
            this.label2.Size = new Size(171, 23);
            this.label2.Text = "Peltier";
            // 
            // peltierUpDown
            // 
            this.peltierUpDown.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.peltierUpDown.Location = new Point(18, 33);
            this.peltierUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.peltierUpDown.Name = "peltierUpDown";
            this.peltierUpDown.Size = new Size(180, 32);
            this.peltierUpDown.TabIndex = 0;
            // 
            // valvePanel
            // 
            this.valvePanel.BackColor = Color.FromArgb(0, 21, 58);
            this.valvePanel.Controls.Add(this.label3);
            this.valvePanel.Controls.Add(this.ambientPortRadio);
            this.valvePanel.Controls.Add(this.samplePortRadio);
            this.valvePanel.Location = new Point(263, 146);
            this.valvePanel.Name = "valvePanel";
            this.valvePanel.Size = new Size(209, 87);
            // 
            // label3
            // 
            this.label3.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(17, 4);
            this.label3.Name = "label3";
            this.label3.Size = new Size(171, 23);
            this.label3.Text = "Valve";
            // 
            // ambientPortRadio
            // 
            this.ambientPortRadio.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.ambientPortRadio.ForeColor = Color.White;
            this.ambientPortRadio.Location = new Point(17, 49);
            this.ambientPortRadio.Name = "ambientPortRadio";
            this.ambientPortRadio.Size = new Size(180, 32);
            this.ambientPortRadio.TabIndex = 1;
            this.ambientPortRadio.Text = "Ambient Port";
            // 
            // samplePortRadio
            // 
            this.samplePortRadio.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.samplePortRadio.ForeColor = Color.White;
            this.samplePortRadio.Location = new Point(17, 24);
            this.samplePortRadio.Name = "samplePortRadio";
            this.samplePortRadio.Size = new Size(180, 32);
            this.samplePortRadio.TabIndex = 0;
            this.samplePortRadio.Text = "Sample Port";
            this.samplePortRadio.CheckedChanged += new EventHandler(this.samplePortRadio_CheckedChanged);
            // 
            // exitButton
            // 
            this.exitButton.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.exitButton.Location = new Point(524, 425);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new Size(120, 35);
            this.exitButton.TabIndex = 20;
            this.exitButton.TabStop = false;
            this.exitButton.Text = "OK";
            this.exitButton.Click += new EventHandler(this.exitButton_Click);
            // 
            // ldtTextBox
            // 
            this.ldtTextBox.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.ldtTextBox.Location = new Point(485, 353);
            this.ldtTextBox.Multiline = true;
            this.ldtTextBox.Name = "ldtTextBox";
            this.ldtTextBox.ReadOnly = true;
            this.ldtTextBox.Size = new Size(170, 20);
            this.ldtTextBox.TabIndex = 0;
            this.ldtTextBox.Text = "0";
            this.ldtTextBox.TextAlign = HorizontalAlignment.Right;
            // 
            // ldtLabel
            // 
            this.ldtLabel.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.ldtLabel.ForeColor = Color.White;
            this.ldtLabel.Location = new Point(360, 353);
            this.ldtLabel.Name = "ldtLabel";
            this.ldtLabel.Size = new Size(93, 18);
            this.ldtLabel.Text = "LD Time";
            // 
            // __labelGridPanel
            // 
            this.__labelGridPanel.Location = new Point(485, 15);
            this.__labelGridPanel.Name = "__labelGridPanel";
            this.__labelGridPanel.Size = new Size(288, 270);
            // 
            // clearPumpButton
            // 
            this.clearPumpButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.clearPumpButton.Location = new Point(675, 307);
            this.clearPumpButton.Name = "clearPumpButton";
            this.clearPumpButton.Size = new Size(80, 20);
            this.clearPumpButton.TabIndex = 20;
            this.clearPumpButton.TabStop = false;
            this.clearPumpButton.Text = "Reset";
            this.clearPumpButton.Click += new EventHandler(this.clearPumpButton_Click);
            // 
            // pumpTimeTextBox
            // 
            this.pumpTimeTextBox.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.pumpTimeTextBox.Location = new Point(485, 307);
            this.pumpTimeTextBox.Multiline = true;
            this.pumpTimeTextBox.Name = "pumpTimeTextBox";
            this.pumpTimeTextBox.ReadOnly = true;
            this.pumpTimeTextBox.Size = new Size(170, 20);
            this.pumpTimeTextBox.TabIndex = 0;
            this.pumpTimeTextBox.Text = "0";
            this.pumpTimeTextBox.TextAlign = HorizontalAlignment.Right;
            // 
            // pumpTimeLabel
            // 
            this.pumpTimeLabel.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.pumpTimeLabel.ForeColor = Color.White;
            this.pumpTimeLabel.Location = new Point(360, 310);
            this.pumpTimeLabel.Name = "pumpTimeLabel";
            this.pumpTimeLabel.Size = new Size(96, 18);
            this.pumpTimeLabel.Text = "Pump Time";
            // 
            // countPanel
            // 
            this.countPanel.BackColor = Color.FromArgb(0, 21, 58);
            this.countPanel.Controls.Add(this.Cnt1textBox);
            this.countPanel.Controls.Add(this.label5);
            this.countPanel.Controls.Add(this.Cnt0textBox);
            this.countPanel.Controls.Add(this.label4);
            this.countPanel.Location = new Point(263, 10);
            this.countPanel.Name = "countPanel";
            this.countPanel.Size = new Size(209, 133);
            // 
            // Cnt1textBox
            // 
            this.Cnt1textBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.Cnt1textBox.Location = new Point(17, 92);
            this.Cnt1textBox.Name = "Cnt1textBox";
            this.Cnt1textBox.Size = new Size(174, 28);
            this.Cnt1textBox.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(8, 66);
            this.label5.Name = "label5";
            this.label5.Size = new Size(198, 25);
            this.label5.Text = "Raw data of Count";
            // 
            // Cnt0textBox
            // 
            this.Cnt0textBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.Cnt0textBox.Location = new Point(17, 34);
            this.Cnt0textBox.Name = "Cnt0textBox";
            this.Cnt0textBox.Size = new Size(174, 28);
            this.Cnt0textBox.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(8, 7);
            this.label4.Name = "label4";
            this.label4.Size = new Size(198, 22);
            this.label4.Text = "Data of Concentration";
            // 
            // settingButton
            // 
            this.settingButton.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.settingButton.Location = new Point(370, 425);
            this.settingButton.Name = "settingButton";
            this.settingButton.Size = new Size(148, 35);
            this.settingButton.TabIndex = 20;
            this.settingButton.TabStop = false;
            this.settingButton.Text = "Time Settings";
            this.settingButton.Click += new EventHandler(this.settingButton_Click);
            // 
            // SendBuuton
            // 
            this.SendBuuton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.SendBuuton.Location = new Point(675, 376);
            this.SendBuuton.Name = "SendBuuton";
            this.SendBuuton.Size = new Size(80, 20);
            this.SendBuuton.TabIndex = 20;
            this.SendBuuton.TabStop = false;
            this.SendBuuton.Text = "Send";
            this.SendBuuton.Click += new EventHandler(this.SendBuuton_Click);
            // 
            // CoefficienttextBox
            // 
            this.CoefficienttextBox.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.CoefficienttextBox.Location = new Point(485, 376);
            this.CoefficienttextBox.MaxLength = 10;
            this.CoefficienttextBox.Multiline = true;
            this.CoefficienttextBox.Name = "CoefficienttextBox";
            this.CoefficienttextBox.Size = new Size(170, 20);
            this.CoefficienttextBox.TabIndex = 0;
            this.CoefficienttextBox.Text = "0";
            this.CoefficienttextBox.TextAlign = HorizontalAlignment.Right;
            this.CoefficienttextBox.TextChanged += new EventHandler(this.CoefficienttextBox_TextChanged);
            this.CoefficienttextBox.Validated += new EventHandler(this.CoefficienttextBox_Validated);
            // 
            // label6
            // 
            this.label6.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.label6.ForeColor = Color.White;
            this.label6.Location = new Point(360, 379);
            this.label6.Name = "label6";
            this.label6.Size = new Size(93, 18);
            this.label6.Text = "Coefficient";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(0, 21, 58);
            this.panel2.Controls.Add(this.LDLowerLimitTextBox);
            this.panel2.Controls.Add(this.LDUpperLimitTextBox);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Location = new Point(20, 323);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(231, 127);
            // 
            // LDLowerLimitTextBox
            // 
            this.LDLowerLimitTextBox.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.LDLowerLimitTextBox.Location = new Point(18, 90);
            this.LDLowerLimitTextBox.Name = "LDLowerLimitTextBox";
            this.LDLowerLimitTextBox.ReadOnly = true;
            this.LDLowerLimitTextBox.Size = new Size(180, 31);
            this.LDLowerLimitTextBox.TabIndex = 0;
            // 
            // LDUpperLimitTextBox
            // 
            this.LDUpperLimitTextBox.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.LDUpperLimitTextBox.Location = new Point(18, 30);
            this.LDUpperLimitTextBox.Name = "LDUpperLimitTextBox";
            this.LDUpperLimitTextBox.ReadOnly = true;
            this.LDUpperLimitTextBox.Size = new Size(180, 31);
            this.LDUpperLimitTextBox.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label8.ForeColor = Color.White;
            this.label8.Location = new Point(18, 64);
            this.label8.Name = "label8";
            this.label8.Size = new Size(118, 18);
            this.label8.Text = "LD Lower limit";
            // 
            // label7
            // 
            this.label7.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label7.ForeColor = Color.White;
            this.label7.Location = new Point(18, 6);
            this.label7.Name = "label7";
            this.label7.Size = new Size(118, 18);
            this.label7.Text = "LD Upper limit";
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(0, 21, 58);
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.AlcoholUpDown);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Location = new Point(20, 254);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(231, 62);
            // 
            // button1
            // 
            this.button1.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.button1.Location = new Point(134, 20);
            this.button1.Name = "button1";
            this.button1.Size = new Size(80, 37);
            this.button1.TabIndex = 20;
            this.button1.TabStop = false;
            this.button1.Text = "Set";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // AlcoholUpDown
            // 
            this.AlcoholUpDown.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.AlcoholUpDown.Location = new Point(18, 25);
            this.AlcoholUpDown.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.AlcoholUpDown.Name = "AlcoholUpDown";
            this.AlcoholUpDown.Size = new Size(101, 32);
            this.AlcoholUpDown.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.label9.ForeColor = Color.White;
            this.label9.Location = new Point(18, 2);
            this.label9.Name = "label9";
            this.label9.Size = new Size(171, 23);
            this.label9.Text = "Alcohol Ratio";
            // 
            // clearLDButton
            // 
            this.clearLDButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.clearLDButton.Location = new Point(675, 353);
            this.clearLDButton.Name = "clearLDButton";
            this.clearLDButton.Size = new Size(80, 20);
            this.clearLDButton.TabIndex = 20;
            this.clearLDButton.TabStop = false;
            this.clearLDButton.Text = "Reset";
            this.clearLDButton.Click += new EventHandler(this.clearLDButton_Click);
            // 
            // LTCSendBuuton
            // 
            this.LTCSendBuuton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.LTCSendBuuton.Location = new Point(675, 399);
            this.LTCSendBuuton.Name = "LTCSendBuuton";
            this.LTCSendBuuton.Size = new Size(80, 20);
            this.LTCSendBuuton.TabIndex = 29;
            this.LTCSendBuuton.TabStop = false;
            this.LTCSendBuuton.Text = "Send";
            this.LTCSendBuuton.Click += new EventHandler(this.LTCSendBuuton_Click);
            // 
            // LTCCoefftextBox
            // 
            this.LTCCoefftextBox.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.LTCCoefftextBox.Location = new Point(485, 399);
            this.LTCCoefftextBox.MaxLength = 10;
            this.LTCCoefftextBox.Multiline = true;
            this.LTCCoefftextBox.Name = "LTCCoefftextBox";
            this.LTCCoefftextBox.Size = new Size(170, 20);
            this.LTCCoefftextBox.TabIndex = 28;
            this.LTCCoefftextBox.Text = "0";
            this.LTCCoefftextBox.TextAlign = HorizontalAlignment.Right;
            this.LTCCoefftextBox.TextChanged += new EventHandler(this.LTCCoefftextBox_TextChanged);
            this.LTCCoefftextBox.Validated += new EventHandler(this.LTCCoefftextBox_Validated);
            // 
            // label10
            // 
            this.label10.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.label10.ForeColor = Color.White;
            this.label10.Location = new Point(360, 401);
            this.label10.Name = "label10";
            this.label10.Size = new Size(93, 18);
            this.label10.Text = "LTC Coef.";
            // 
            // clearSheathPumpButton
            // 
            this.clearSheathPumpButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.clearSheathPumpButton.Location = new Point(675, 330);
            this.clearSheathPumpButton.Name = "clearSheathPumpButton";
            this.clearSheathPumpButton.Size = new Size(80, 20);
            this.clearSheathPumpButton.TabIndex = 43;
            this.clearSheathPumpButton.TabStop = false;
            this.clearSheathPumpButton.Text = "Reset";
            this.clearSheathPumpButton.Visible = false;
            this.clearSheathPumpButton.Click += new EventHandler(this.clearSheathPumpButton_Click);
            // 
            // SheathpumpTimeTextBox
            // 
            this.SheathpumpTimeTextBox.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.SheathpumpTimeTextBox.Location = new Point(485, 330);
            this.SheathpumpTimeTextBox.Multiline = true;
            this.SheathpumpTimeTextBox.Name = "SheathpumpTimeTextBox";
            this.SheathpumpTimeTextBox.ReadOnly = true;
            this.SheathpumpTimeTextBox.Size = new Size(170, 20);
            this.SheathpumpTimeTextBox.TabIndex = 42;
            this.SheathpumpTimeTextBox.Text = "0";
            this.SheathpumpTimeTextBox.TextAlign = HorizontalAlignment.Right;
            this.SheathpumpTimeTextBox.Visible = false;
            // 
            // SheathpumpTimeLabel
            // 
            this.SheathpumpTimeLabel.Font = new Font("Segoe UI", 10F, FontStyle.Regular);
            this.SheathpumpTimeLabel.ForeColor = Color.White;
            this.SheathpumpTimeLabel.Location = new Point(360, 332);
            this.SheathpumpTimeLabel.Name = "SheathpumpTimeLabel";
            this.SheathpumpTimeLabel.Size = new Size(119, 18);
            this.SheathpumpTimeLabel.Text = "Sheath Pump Time";
            this.SheathpumpTimeLabel.Visible = false;
            // 
            // button2
            // 
            this.button2.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.button2.Location = new Point(257, 425);
            this.button2.Name = "button2";
            this.button2.Size = new Size(107, 35);
            this.button2.TabIndex = 56;
            this.button2.Text = "Device Info";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(0, 21, 58);
            this.panel1.Controls.Add(this.SHEATHPUMPON_check);
            this.panel1.Controls.Add(this.DMAON_Check);
            this.panel1.Location = new Point(263, 234);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(208, 74);
            this.panel1.Visible = false;
            // 
            // SHEATHPUMPON_check
            // 
            this.SHEATHPUMPON_check.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.SHEATHPUMPON_check.ForeColor = Color.White;
            this.SHEATHPUMPON_check.Location = new Point(17, 43);
            this.SHEATHPUMPON_check.Name = "SHEATHPUMPON_check";
            this.SHEATHPUMPON_check.Size = new Size(172, 18);
            this.SHEATHPUMPON_check.TabIndex = 1;
            this.SHEATHPUMPON_check.Text = "Sheath Pump ON";
            this.SHEATHPUMPON_check.CheckStateChanged += new EventHandler(this.SHEATHPUMPON_check_CheckStateChanged);
            // 
            // DMAON_Check
            // 
            this.DMAON_Check.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.DMAON_Check.ForeColor = Color.White;
            this.DMAON_Check.Location = new Point(17, 12);
            this.DMAON_Check.Name = "DMAON_Check";
            this.DMAON_Check.Size = new Size(175, 19);
            this.DMAON_Check.TabIndex = 0;
            this.DMAON_Check.Text = "DMA ON";
            this.DMAON_Check.CheckStateChanged += new EventHandler(this.DMAON_Check_CheckStateChanged);
            // 
            // HiddenPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(0, 21, 58);
            this.ClientSize = new Size(640, 497);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.clearSheathPumpButton);
            this.Controls.Add(this.SheathpumpTimeTextBox);
            this.Controls.Add(this.SheathpumpTimeLabel);
            this.Controls.Add(this.LTCSendBuuton);
            this.Controls.Add(this.LTCCoefftextBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.SendBuuton);
            this.Controls.Add(this.clearLDButton);
            this.Controls.Add(this.CoefficienttextBox);
            this.Controls.Add(this.clearPumpButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.ldtTextBox);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.ldtLabel);
            this.Controls.Add(this.pumpTimeTextBox);
            this.Controls.Add(this.__labelGridPanel);
            this.Controls.Add(this.pumpTimeLabel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.settingButton);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.peltierPanel);
            this.Controls.Add(this.pumpPanel);
            this.Controls.Add(this.powerOffButton);
            this.Controls.Add(this.portButton);
            this.Controls.Add(this.quitApplicationButton);
            this.Controls.Add(this.countPanel);
            this.Controls.Add(this.valvePanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HiddenPage";
            this.WindowState = FormWindowState.Maximized;
            this.pumpPanel.ResumeLayout(false);
            this.peltierPanel.ResumeLayout(false);
            this.valvePanel.ResumeLayout(false);
            this.countPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Carries the values read by the load task's worker delegate to its UI delegate.
        /// Properties for the model not in use, and SheathPumpTime outside ModelSel mode, stay at
        /// their default 0.
        /// </summary>
        private class InitialValues
        {
            public Int32 Valve { get; set; }
            public Int32 Pump { get; set; }
            public Int32 Peltier { get; set; }
            public Int64 Ldt { get; set; }
            public Int64 PumpTime { get; set; }
            public double Concentration { get; set; }
            public double CountValue { get; set; }
            public double Coefficient { get; set; }
            public double LDUpperLimit { get; set; }
            public double LDLowerLimit { get; set; }
            public Int32 AlcoholRatio { get; set; }
            public double LTCCoefficient { get; set; }
            public Int32 SheathPump { get; set; }
            public Int64 SheathPumpTime { get; set; }
        }

    }
}
