/*
 * Runs a three-step validation check as a full-screen form and shows each step's result. The Start
 * button runs a DailyCheckTask, whose events drive this form: TestWillStart clears the labels for
 * a step, progress events update the bar and status text, and TestDidFinish formats the measured
 * value and compares it with a threshold from the settings. After step 0 passes, the form waits
 * for the user to attach the HEPA filter and press the button again. Step 1 passing starts the
 * next step at once, and step 2 sets the overall result. DidFinish then saves a passing record to
 * the selected database. While a test runs, the Start button opens a TestStop dialog instead,
 * which calls back into the two public stop-form handlers.
 */
namespace MaskFit.Forms.Activities
{
	using System;
	using System.Windows.Forms;
	
	using MaskFit.Common;
	using MaskFit.CustomControls;
	using MaskFit.Forms.Common;
	using MaskFit.Models;
	using MaskFit.Models.Settings;
	using MaskFit.Models.Database;
    using MaskFit.Tasks;
	using MaskFit.Properties;

	/// <summary>
	/// Summary description for ValidationCheck.
	/// </summary>
	public class ValidationCheck : MaskFitForm,IStopFormOwner
	{
		#region Constructor&Dispose
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox statusTextBox;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button _startButton;
		private System.Windows.Forms.Button _settingsButton;
		private System.Windows.Forms.Button _exitButton;
		private System.Windows.Forms.Label __dailyCheckResultLabels;
		private System.Windows.Forms.Label titleBarLabel;
		private System.Windows.Forms.Label stepLabel;
		private System.Windows.Forms.Label resultLabel;
		private System.Windows.Forms.Label warningsLabel;
		private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.Label DateTimelabel;
        private System.Windows.Forms.CheckBox N95checkBox;
		
		/// <summary>
		/// Rounded wrappers built in the constructor around the designer buttons; the rest of the
		/// form uses these for text, enabled state and fonts.
		/// </summary>
		private MFRoundedButton startButton;
		private MFRoundedButton settingsButton;
		private MFRoundedButton exitButton;
		/// <summary>
		/// Wraps the designer result label; the four labels below are added to it as rows.
		/// </summary>
		private MFMultiLabel dailyCheckResultLabels;
		private System.Windows.Forms.Label minParticleCheckLabel;
		private System.Windows.Forms.Label zeroCheckLabel;
		private System.Windows.Forms.Label maxFitFactorCheckLabel;
		private System.Windows.Forms.Label checkResultLabels;
		
		/// <summary>
		/// The check task whose events drive the whole form; the constructor replaces this instance
		/// before subscribing to its events.
		/// </summary>
		private DailyCheckTask _dailyCheck = new DailyCheckTask();
		
		/// <summary>
		/// Non-null only while the stop dialog is open; every path that closes it also sets it back
		/// to null.
		/// </summary>
		private TestStop _stopForm;
		private BuzzerTask _buzzerTask;
		private DateTimeTask _datetimetask;
		/// <summary>
		/// True from Start until a step ends and the form waits for the user; while true, the Start
		/// button opens the stop dialog instead of starting a run.
		/// </summary>
		private bool _isTesting;
		/// <summary>
		/// Set only by the outcome of step 2; it is read by DidFinish to decide whether to save,
		/// and by setupForTestInit to choose the button text.
		/// </summary>
		private bool _dailyCheckPass;
		/// <summary>
		/// Public flag set from outside; when true, a passing step 2 relabels the Exit button as
		/// FitTest.
		/// </summary>
		public bool fittestflag;
		private ICommunication _comm;
		/// <summary>
		/// Records that this form turned the nebulizer generator on, so Exit knows to call Set on
		/// the nebulizer.
		/// </summary>
		private bool TaskStop;
        /// <summary>
        /// When ModelSel is true, the N95 checkbox is shown and N95-specific thresholds and
        /// generator values are used.
        /// </summary>
        private ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;
		/// <summary>
		/// Shows the wait cursor while the form is built, then hides the cursor again at the end.
		/// </summary>
		public ValidationCheck()
		{
			InitializeComponent();
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;
            // The N95 checkbox stays hidden unless ModelSel is true, so every later N95 branch
            // also checks ModelSel.
            if (AF9Model.ModelSel == true)
            {
                N95checkBox.Visible = true;
                N95checkBox.Text = Resources.N95Enabled;
            }
			ValidationCheckSettings settings = Settings.Instance.ValidationCheckSettings;
            titleBarLabel.Text = Resources.ValidationCheck + " | " + AppStatus.Current.SelectedDatabaseName;
			
			
			_startButton.Text = Resources.BTN_Start;
			// Text is set on the designer button before it is wrapped, so the wrapper starts out
			// with the localized caption.
			startButton = new MFRoundedButton(_startButton, true);
			startButton.Click += new EventHandler(startButton_Click);
			
			_settingsButton.Text = Resources.BTN_Settings;
			settingsButton = new MFRoundedButton(_settingsButton, true);
			settingsButton.Click += new EventHandler(settingsButton_Click);
			
			exitButton = new MFRoundedButton(_exitButton, true);
			exitButton.Click += new EventHandler(exitButton_Click);
			exitButton.Text = Resources.BTN_Exit;
			//Change ButtonText Cemtrol ResizeFonts
			if (AppStatus.Current.LocalId.Equals("1036"))
			{
				//fr
				settingsButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 18F, System.Drawing.FontStyle.Regular);
			}
			else if (AppStatus.Current.LocalId.Equals("3082"))
			{
				//es
				settingsButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 18F, System.Drawing.FontStyle.Regular);
			}
			else if (AppStatus.Current.LocalId.Equals("1046"))
			{
				//pt-BR
				settingsButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 16F, System.Drawing.FontStyle.Regular);
			}
			
			dailyCheckResultLabels = new MFMultiLabel(__dailyCheckResultLabels);
			dailyCheckResultLabels.Text = Resources.ValidationCheckResults;
			dailyCheckResultLabels.Inset = 0;
			dailyCheckResultLabels.BorderWidth = 0;
			
			// Rows are added in order: minimum particle, zero check, maximum fit factor, then the
			// overall result line. The step handlers write to them by these fields, not by
			// position.
			minParticleCheckLabel = dailyCheckResultLabels.AddLabel("", Font, Globals.DailyCheckNormalForeColor);
			zeroCheckLabel = dailyCheckResultLabels.AddLabel("", Font, Globals.DailyCheckNormalForeColor);
			maxFitFactorCheckLabel = dailyCheckResultLabels.AddLabel("", Font, Globals.DailyCheckNormalForeColor);
			checkResultLabels = dailyCheckResultLabels.AddLabel("", Font, Globals.DailyCheckNormalForeColor);
			
			warningsLabel.Visible = false;
			warningsLabel.Text = "";
			stepLabel.Text = "";
			// The first instruction asks the user to remove the HEPA filter, which step 0 needs.
			statusTextBox.Text = Resources.TEXT_RemoveHEPAFilter;
			resultLabel.Text = Resources.ValidationCheckResults;
			
			_dailyCheck = new DailyCheckTask();
			// All task callbacks are hooked up here, before the task can be started by the Start
			// button.
			_dailyCheck.DailyCheckWillStart += new DailyCheckWillStartEventHandler(dailyCheck_WillStart);
			_dailyCheck.DailyCheckDidFinish += new DailyCheckDidFinishEventHandler(dailyCheck_DidFinish);
			_dailyCheck.TestWillStart += new DailyCheckTestWillStartEventHandler(dailyCheck_TestWillStart);
			_dailyCheck.TestDidFinish += new DailyCheckTestDidFinishEventHandler(dailyCheck_TestDidFinish);
			_dailyCheck.DidTerminate += new DidTerminateEventHandler(dailyCheck_DidTerminate);
			_dailyCheck.ProgressTask.WillStart += new ProgressWillStartEventHandler(dailyCheck_ProgressWillStart);
			_dailyCheck.ProgressTask.ProgressTick += new ProgressTickEventHandler(dailyCheck_ProgressTick);
			
			// Starts the clock that feeds the title-bar date label; Exit stops it.
			_datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
			_datetimetask.Start();			
			FormUtils.setDisplayStartTime();
			
			Cursor.Current = Cursors.Default;
			Cursor.Hide();			
		}
		
		/// <summary>
		/// Copies the preformatted date string from the tick event into the title-bar label.
		/// </summary>
		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			Settings settings = Settings.Instance;
			this.DateTimelabel.Text = e.DateTime;
		}
		
		/// <summary>
		/// Waits for any earlier buzzer pattern to finish, then starts a new BuzzerTask with the
		/// given periods, so two patterns never overlap.
		/// </summary>
		private void buzz(params int[] periods)
		{
			if (_buzzerTask != null)
			{
				_buzzerTask.Wait();
			}
			
			_buzzerTask = new BuzzerTask();
			_buzzerTask.SetPeriods(periods);
			_buzzerTask.Start();
		}
		#endregion
		
		#region widget events
		/// <summary>
		/// Handles both starting a step and asking to stop one. Before a run it can warn about a
		/// full store, sets the buttons for a run, turns on the generator and N95 mode, chooses the
		/// generator test values, and starts the task.
		/// </summary>
		private void startButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			// During a run the button is disabled and the TestStop dialog opens with this form as
			// owner. Its Stop or Cancel handler re-enables the button.
			if (_isTesting)
			{
				
				startButton.Enabled = false;
				startButton.Invalidate();
				
				_stopForm = new TestStop(this);
				_stopForm.Show();
				
				return;
			}
			
			// Once the selected database holds 1,000,000 or more daily records, the user must
			// confirm with OK. Cancel, the default button, aborts the start.
			if (AppStatus.Current.SelectedDatabase.Daily_Data.Count >= 1000000)
			{
				string title = Resources.CAP_BrandName;
				string messageKey = Resources.TEXT_ValidationFull;
				DialogResult dr = MessageBox.Show(messageKey, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (dr != DialogResult.OK)
				{
					return;
				}
			}
			
			startButton.Text = Resources.BTN_Stop;
			
			settingsButton.Enabled = false;
			settingsButton.Invalidate();
			
			exitButton.Enabled = false;
			exitButton.Invalidate();
			exitButton.Text = Resources.BTN_Exit;
			
			GlobalSettings settings = Settings.Instance.GlobalSettings;
			if (settings.BuzzerSound)
			{
				buzz(Globals.StartingBuzz);
			}

                // The generator is started only when the GeneratorON setting is on. TaskStop
                // records this so Exit can release the nebulizer.
                if (settings.GeneratorON)
                {
                    NebulizerTask thisNebulizer = NebulizerTask.Instance;
                    thisNebulizer.Reset(false);
                    TaskStop = true;
                    thisNebulizer.GeneratorON();
                }
                // The checkbox is locked for the whole run, so the N95 choice cannot change
                // partway through the three steps.
                if (AF9Model.ModelSel == true)
                {
                    N95checkBox.Enabled = false;
                    if (N95checkBox.Checked == true)
                    {
                        SerialCommand.Instance.SetN95On();
                    }
                }

                // The test values always start from the normal generator values and are replaced
                // by the N95 values only when both ModelSel and the checkbox are true.
                Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValue;
                Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValue;

                if ((AF9Model.ModelSel == true) && (N95checkBox.Checked == true))
                {
                    Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValueN95;
                    Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValueN95;
                }

                System.GC.Collect();
			// The flag is set before Start so any event raised by the task already sees the form
			// in the running state.
			_isTesting = true;

			_dailyCheck.Start();
		}

        /// <summary>
        /// Opens the DailyCheckSettings dialog modally; this button is disabled during runs.
        /// </summary>
        private void settingsButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;

            var form = new DailyCheckSettings();
            form.ShowDialog();
        }

        /// <summary>
        /// Puts the hardware back before closing: N95 mode off, nebulizer Set if this form started
        /// the generator, and valve to mask. Then it stops the clock and closes the form.
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;
            if ((AF9Model.ModelSel == true) && (N95checkBox.Checked == true))
            {
                SerialCommand.Instance.SetN95Off();
            }
            if (TaskStop == true)
            {
                NebulizerTask thisNebulizer = NebulizerTask.Instance;
                thisNebulizer.Set();
                TaskStop = false;
            }
            SerialCommand.Instance.ValveToMask();
            // The clock task is stopped and released so its ticks no longer reach the closing
            // form.
            _datetimetask.Stop();
            _datetimetask = null; // for closed cancel timer
            Close();
        }

        private void dailyCheck_WillStart(object sender, DailyCheckWillStartEventArgs e)
        {
        }
        /// <summary>
        /// Resets the result rows for the step about to run. Step 0 clears all three rows, step 1
        /// clears the zero and fit-factor rows, and step 2 clears only its own row, so earlier
        /// results stay visible.
        /// </summary>
        private void dailyCheck_TestWillStart(object sender, DailyCheckTestWillStartEventArgs e)
        {
            statusTextBox.Text = "";
            checkResultLabels.Text = "";
            switch (e.TestIndex)
            {
                case 0:
                    minParticleCheckLabel.ForeColor = Globals.DailyCheckNormalForeColor;
                    minParticleCheckLabel.Text = "";
                    zeroCheckLabel.Text = "";
                    maxFitFactorCheckLabel.Text = "";
                    stepLabel.Text = string.Format(Resources.FMT2_Step, 1, Resources.HEAD_MinParticleCheck);
                    break;
                case 1:
                    // On the ModelSel hardware, the valve is switched to ambient and then back to
                    // mask before the zero check starts.
                    if (AF9Model.ModelSel == true)
                    {
                        SerialCommand.Instance.ValveToAmbient();
                        SerialCommand.Instance.ValveToMask();
                    }
                    zeroCheckLabel.ForeColor = Globals.DailyCheckNormalForeColor;
                    zeroCheckLabel.Text = "";
                    maxFitFactorCheckLabel.Text = "";
                    stepLabel.Text = string.Format(Resources.FMT2_Step, 2, Resources.HEAD_ZeroCheck);
                    break;
                case 2:
                    maxFitFactorCheckLabel.ForeColor = Globals.DailyCheckNormalForeColor;
                    maxFitFactorCheckLabel.Text = "";
                    stepLabel.Text = string.Format(Resources.FMT2_Step, 3, Resources.HEAD_MaxFitFactorCheck);
                    break;
            }
        }

        /// <summary>
        /// Runs when the whole check ends. It always turns the generator off and returns the valve
        /// to the mask; the N95 mode is turned off only when it was enabled. Only when step 2 set
        /// _dailyCheckPass does it mark the record as passed, save it, and reset the form.
        /// </summary>
        private void dailyCheck_DidFinish(object sender,DailyCheckDidFinishEventArgs e)
        {
            NebulizerTask thisNebulizer = NebulizerTask.Instance;
            thisNebulizer.GeneratorOFF();

            if ((AF9Model.ModelSel == true) && (N95checkBox.Checked == true))
            {
                SerialCommand.Instance.SetN95Off();
            }
            SerialCommand.Instance.ValveToMask();

            // Because _dailyCheckPass is written only after step 2, the outcome of steps 0 and 1
            // never reaches this branch.
            if (_dailyCheckPass)
            {
                GlobalSettings settings = Settings.Instance.GlobalSettings;
                if (settings.BuzzerSound)
                {
                    buzz(Globals.StartingBuzz);
                }

                Daily daily = _dailyCheck.GetDaily();
                daily.Pass = true;
                saveToDatabase();

                setupForTestInit();
            }
        }

        /// <summary>
        /// Judges one finished step. It formats the measured value, compares the raw value with a
        /// threshold from DailyCheckSettings (N95 variants when ModelSel and the checkbox are set),
        /// colours the row, and on failure offers Retry or Cancel.
        /// </summary>
        private void dailyCheck_TestDidFinish(object sender, DailyCheckTestDidFinishEventArgs e)
        {
            // An aborted step only resets the Exit caption. The stop handler has already done the
            // cleanup, so the result is not judged.
            if (e.TestAborted)
            {
                exitButton.Text = Resources.BTN_Exit;
                return;
            }

            // A step that finished while the stop dialog was open closes the dialog, because there
            // is nothing left to stop.
            if (_stopForm != null)
            {
                _stopForm.Close();
                _stopForm = null;
            }

            // Any failing case clears this flag, which sends control into the shared failure
            // dialog at the end.
            bool pass = true;
            switch (e.TestIndex)
            {
                case 0:
                    double minParticleCheckValue = _dailyCheck.CalcMinParticleCheckValue();
                    String minParticleCheckValue_Str;
                    string minParticleCheckThreshold = "";
                    // Display only: for example, 0.5 shows as "1", 12.3 goes through the round-up
                    // format, and 0.005 or a negative value uses the normal format. The comparison
                    // below still uses the raw value, so 0.5 fails against a threshold of 1 even
                    // though "1" is displayed.
                    if ((minParticleCheckValue >= 0.01) && (minParticleCheckValue < 1))
                    {
                        minParticleCheckValue_Str = "1";
                    }
                    else if (minParticleCheckValue >= 1)
                    {
                        minParticleCheckValue_Str = Concentration.NormalFormat_RoundUp(minParticleCheckValue);
                    }
                    else
                    {
                        minParticleCheckValue_Str = Concentration.NormalFormat(minParticleCheckValue);
                    }

                    int minAP = 0;

                    if ((AF9Model.ModelSel == true))
                    {
                        if (N95checkBox.Checked == true)
                        {
                            minAP = Settings.Instance.DailyCheckSettings.MinimumAmbientParticleN95;
                            minParticleCheckThreshold = minAP.ToString();
                        }
                        else
                        {
                            minAP = Settings.Instance.DailyCheckSettings.MinimumAmbientParticle;
                            minParticleCheckThreshold = minAP.ToString();
                        }
                    }
                    else
                    {
                        minAP = Settings.Instance.DailyCheckSettings.MinimumAmbientParticle;
                        minParticleCheckThreshold = minAP.ToString();
                    }

                    // Passing step 0 deliberately stops the run. The button becomes Next and the
                    // status asks for the HEPA filter, so the next Start click runs step 1.
                    if (minParticleCheckValue >= minAP)
                    {
                        string result = string.Format(Resources.FMT2_PASSED_GE, minParticleCheckValue_Str, minParticleCheckThreshold);
                        minParticleCheckLabel.ForeColor = Globals.DailyCheckPassForeColor;
                        minParticleCheckLabel.Text = Resources.HEAD_MinParticleCheck + ": " + result;
                        _isTesting = false;
                        startButton.Enabled = true;
                        startButton.Invalidate();
                        startButton.Text = Resources.BTN_Next;
                        statusTextBox.Text = Resources.TEXT_AttachHEPAFilter;
                        exitButton.Enabled = true;
                        exitButton.Invalidate();
                    }
                    else
                    {
                        string result = string.Format(Resources.FMT2_FAILED_GE, minParticleCheckValue_Str, minParticleCheckThreshold);
                        minParticleCheckLabel.ForeColor = Globals.DailyCheckFailForeColor;
                        minParticleCheckLabel.Text = Resources.HEAD_MinParticleCheck + ": " + result;
                        pass = false;
                    }
                    progressLabel.Visible = false;
                    stepLabel.Text = "";
                    break;

                case 1:
                    // The value is formatted in the same way as the minimum particle value, except
                    // that the outer branch sends values of 1 or more straight to the round-up
                    // format.
                    double zeroCheckValue = _dailyCheck.CalcZeroCheckValue();
                    String zeroCheckValue_Str;
                    string zeroCheckTargetValue = "";
                    if (zeroCheckValue < 1)
                    {
                        if ((zeroCheckValue >= 0.01) && (zeroCheckValue < 1))
                        {
                            zeroCheckValue_Str = "1";
                        }
                        else if (zeroCheckValue >= 1)
                        {
                            zeroCheckValue_Str = Concentration.NormalFormat_RoundUp(zeroCheckValue);
                        }
                        else
                        {
                            zeroCheckValue_Str = Concentration.NormalFormat(zeroCheckValue);
                        }
                    }                                          
                    else
                    {
                        zeroCheckValue_Str = Concentration.NormalFormat_RoundUp(zeroCheckValue);
                    }

                    int ZTvalue = 0;
 
                    if ((AF9Model.ModelSel == true))
                    {
                        if (N95checkBox.Checked == true)
                        {
                            ZTvalue = Settings.Instance.DailyCheckSettings.ZeroCheckThresholdN95;
                            zeroCheckTargetValue = ZTvalue.ToString();
                        }
                        else
                        {
                            ZTvalue = Settings.Instance.DailyCheckSettings.ZeroCheckThreshold;
                            zeroCheckTargetValue = ZTvalue.ToString();
                        }
                    }
                    else
                    {
                        ZTvalue = Settings.Instance.DailyCheckSettings.ZeroCheckThreshold;
                        zeroCheckTargetValue = ZTvalue.ToString();
                    }
                    
                    // Passing the zero check is judged with less-than-or-equal and immediately
                    // starts the task again for step 2, with no user action in between.
                    if (zeroCheckValue <= ZTvalue)
                    {       
                        string result = string.Format(Resources.FMT2_PASSED_LE, zeroCheckValue_Str, zeroCheckTargetValue);
                        zeroCheckLabel.ForeColor = Globals.DailyCheckPassForeColor;
                        zeroCheckLabel.Text = Resources.HEAD_ZeroCheck + ": " + result;
                        System.GC.Collect();
                        _dailyCheck.Start();
                    }
                    else
                    {
                        string result = string.Format(Resources.FMT2_FAILED_LE, zeroCheckValue_Str, zeroCheckTargetValue);
                        zeroCheckLabel.ForeColor = Globals.DailyCheckFailForeColor;
                        zeroCheckLabel.Text = Resources.HEAD_ZeroCheck + ": " + result;
                        pass = false;
                    }
                    progressLabel.Visible = false;
                    stepLabel.Text = "";
                    break;
                case 2:
					// The fit-factor string is formatted with the N95 flag only on the ModelSel
					// hardware. Otherwise it is always formatted as non-N95.
					double maxFitFactorCheckValue = _dailyCheck.CalcMaxFitFactorCheckValue();
					string maxFitFactorCheckValue_Str="";
					long maxFitFactorTargetValue = 0;
                    
                    if ((AF9Model.ModelSel == true))
                    {
                        maxFitFactorCheckValue_Str = FitFactor.NormalFormat(maxFitFactorCheckValue, N95checkBox.Checked, false);
                        if (N95checkBox.Checked == true)
                        {
                            maxFitFactorTargetValue = Settings.Instance.DailyCheckSettings.MaximumFitFactorN95;
                        }
                        else
                        {
                            maxFitFactorTargetValue = Settings.Instance.DailyCheckSettings.MaximumFitFactor;
                        }
                    }
                    else
                    {
                        maxFitFactorCheckValue_Str = FitFactor.NormalFormat(maxFitFactorCheckValue, false, false);
                        maxFitFactorTargetValue = Settings.Instance.DailyCheckSettings.MaximumFitFactor;                       
                    }

                    // Values above FitFactor.Infinity are reduced by FitFactor.Infinity before the
                    // comparison. The string above was already formatted from the unreduced value.
                    if (maxFitFactorCheckValue > FitFactor.Infinity)
                    {
                        maxFitFactorCheckValue -= FitFactor.Infinity;
                    }

					// Passing step 2 sets the Restart caption, re-enables the N95 checkbox, and
					// appends the passed text to any warning text still shown from the last
					// progress tick.
					if (maxFitFactorCheckValue >= maxFitFactorTargetValue)
					{
						string result = string.Format(Resources.FMT2_PASSED_GE, maxFitFactorCheckValue_Str, maxFitFactorTargetValue);
						maxFitFactorCheckLabel.ForeColor = Globals.DailyCheckPassForeColor;
						maxFitFactorCheckLabel.Text = Resources.HEAD_MaxFitFactorCheck + ": " + result;

                        if (AppStatus.Current.LocalId.Equals("1036"))
                        {
                            //fr
                            startButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 14F, System.Drawing.FontStyle.Regular);
                                
						}

                        startButton.Text = Resources.BTN_Restart;

						// When fittestflag is set, the Exit button is relabelled FitTest, with a
						// smaller font for some locales. Its click handler is unchanged.
						if (fittestflag)
						{
                            if (AppStatus.Current.LocalId.Equals("1036"))
                            {
                                //fr
                                exitButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 12F, System.Drawing.FontStyle.Regular);

                            }
                            else if (AppStatus.Current.LocalId.Equals("3082"))
                            {
                                //es
                                exitButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 14F, System.Drawing.FontStyle.Regular);

                            }
                            else if (AppStatus.Current.LocalId.Equals("1046"))
                            {
                                //pt-BR
                                exitButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 18F, System.Drawing.FontStyle.Regular);

                            }
                            else if (AppStatus.Current.LocalId.Equals("1041"))
                            {
                                //jp
                                exitButton.Font = new System.Drawing.Font(settingsButton.Font.Name, 16F, System.Drawing.FontStyle.Regular);

                            }

							exitButton.Text = Resources.FitTest;
						}
                        warningsLabel.Text += Resources.TestPassed;
						warningsLabel.BackColor = Globals.DailyCheckPassBackColor;
						warningsLabel.Visible = true;
                        if ((AF9Model.ModelSel == true))
                        {
                            N95checkBox.Enabled = true;
                        }

					}
					else
					{
						string result = string.Format(Resources.FMT2_FAILED_GE, maxFitFactorCheckValue_Str, maxFitFactorTargetValue);
						maxFitFactorCheckLabel.ForeColor = Globals.DailyCheckFailForeColor;
						maxFitFactorCheckLabel.Text = Resources.HEAD_MaxFitFactorCheck + ": " + result;
						exitButton.Text = Resources.BTN_Exit;
						
						pass = false;
					}
					
					progressLabel.Visible = false;
					stepLabel.Text = "";
					
					// Stored only here, after the final step; DidFinish and setupForTestInit read
					// it afterwards.
					_dailyCheckPass = pass;
					
					break;
			}
			
			// Every failed step lands here: it beeps if enabled, then shows a Retry/Cancel box
			// with Retry as the default.
			if (!pass)
			{
				GlobalSettings settings = Settings.Instance.GlobalSettings;
				if (settings.BuzzerSound)
				{
					buzz(Globals.StartingBuzz);
				}

				string title = Resources.CAP_BrandName;
				string messageKey = Resources.TEXT_TestFailed;
				DialogResult dr = MessageBox.Show(messageKey, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				
				// Retry turns the generator and N95 mode back on, keeps Settings and Exit
				// disabled, and restarts the task from a partial reset.
				if (dr == DialogResult.Retry)
				{
                    NebulizerTask thisNebulizer = NebulizerTask.Instance;
                    thisNebulizer.GeneratorON();

				    if ((AF9Model.ModelSel == true) && (N95checkBox.Checked == true))
				    {
				            SerialCommand.Instance.SetN95On();
				    }

					startButton.Enabled = true;
					startButton.Invalidate();
					settingsButton.Enabled = false;
					settingsButton.Invalidate();
					exitButton.Enabled = false;
					exitButton.Invalidate();
					
					_isTesting = true;
					// Reset(false) is used here, while the init, stop and cancel paths use
					// Reset(true). The difference between the two is defined by DailyCheckTask.
					_dailyCheck.Reset(false);

					System.GC.Collect();

					_dailyCheck.Start();
					
					startButton.Text = Resources.BTN_Stop;
				}
				else
				{
                    // Cancel turns the generator off, shows the overall FAILED text, and returns
                    // the buttons to their idle state. Nothing is saved.
                    NebulizerTask thisNebulizer = NebulizerTask.Instance;
                    thisNebulizer.GeneratorOFF();

					checkResultLabels.ForeColor = Globals.DailyCheckFailBackColor;
					checkResultLabels.Text = Resources.TestFAILED;
					setupForTestInit();
                    if ((AF9Model.ModelSel == true))
                    {
                        N95checkBox.Enabled = true;
                    }
				}
			}
		}
		
		/// <summary>
		/// Shows a generic exception message only when the task ended with an exception. A normal
		/// end is handled by DidFinish.
		/// </summary>
		private void dailyCheck_DidTerminate(object sender, TaskDidTerminateEventArgs e)
		{
			if (e.Exception != null)
			{
				progressLabel.Visible = false;
				stepLabel.Text = "";

				string title = Resources.CAP_BrandName;
				string message = Resources.TEXT_ValidationCheckException;
				
				MessagePanel.Show(message, title);
			}
		}
		#endregion

        /// <summary>
        /// Because the ProgressBar throws when Value is outside Minimum..Maximum, e.Value must lie
        /// between 0 and e.Maximum. Value is zeroed before the new Maximum is applied.
        /// </summary>
        private void dailyCheck_ProgressWillStart(object sender, ProgressWillStartEventArgs e)
        {
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;
            progressBar1.Maximum = e.Maximum;
            progressBar1.Value = e.Value;

            progressLabel.Visible = true;

            String phase = CommandTask.GetPhaseLabel(e.Phase);
            progressLabel.Text = String.Format("{0} ({1}/{2})", phase, e.Value, e.Maximum);
        }

        /// <summary>
        /// Moves the bar and sets the status text by phase: 1 and 3 are purge messages, 2 and 4
        /// show the ambient or mask concentration, and any other phase clears the text. The warning
        /// line is then rebuilt.
        /// </summary>
        private void dailyCheck_ProgressTick(object sender, ProgressTickEventArgs e)
        {
            progressBar1.Value = e.Value;

            String phase = CommandTask.GetPhaseLabel(e.Phase);
            progressLabel.Text = String.Format("{0} ({1}/{2})", phase, e.Value, e.Maximum);

            switch (e.Phase)
            {
                case 1:
                    statusTextBox.Text = Resources.AmbientPurge;
                    break;
                case 2:
                    // A concentration of exactly 0 uses the round-up format, 0.01 to below 1 uses
                    // the normal format, and 1 or more uses round-up. Values strictly between 0
                    // and 0.01, or negative values, leave the previous status text in place.
                    if (e.Concentration == 0.0)
                    {
                        statusTextBox.Text = Resources.AmbientSample + ": " + Concentration.NormalFormat_RoundUp(e.Concentration);                        
                    }
                    else if ((e.Concentration >= 0.01) && (e.Concentration < 1))
                    {
                        statusTextBox.Text = Resources.AmbientSample + ": " + Concentration.NormalFormat(e.Concentration);
                    }
                    else if (e.Concentration >= 1)
                    {
                        statusTextBox.Text = Resources.AmbientSample + ": " + Concentration.NormalFormat_RoundUp(e.Concentration);
                    }
                    break;
                case 3:
                    statusTextBox.Text = Resources.MaskPurge;
                    break;
                case 4:
                    if (e.Concentration == 0.0)
                    {
                        statusTextBox.Text = Resources.MaskSample + ": " + Concentration.NormalFormat_RoundUp(e.Concentration);
                    }
                    else if ((e.Concentration >= 0.01) && (e.Concentration < 1))
                    {
                        statusTextBox.Text = Resources.MaskSample + ": " + Concentration.NormalFormat(e.Concentration);
                    }
                    else if (e.Concentration >= 1)
                    {
                        statusTextBox.Text = Resources.MaskSample + ": " + Concentration.NormalFormat_RoundUp(e.Concentration);
                    }
                    break;
                default:
                    statusTextBox.Text = "";
                    break;
            }

            // Called on every tick, so the warning line always shows only the flags from the
            // latest tick.
            setupForWarning(e.WarnsHighAmbientConcentration, e.IsSerialComanndErrors);
        }

        /// <summary>
        /// Save to database.
        /// </summary>
        private void saveToDatabase()
        {
            // The form is disabled with the wait cursor showing, and Refresh paints that state
            // before the save runs.
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;
            Enabled = false;
            Refresh();

            var database = AppStatus.Current.SelectedDatabase;
            var daily = _dailyCheck.GetDaily();

            var dt = DateTime.Now;
            // The record is stamped with the local time at the moment of saving, not the time the
            // run started.
            daily.Date = dt.ToString("yyyy-MM-dd HH:mm:ss");

            // N95Compliant is only ever set to true here, when ModelSel and the checkbox are both
            // on; otherwise the record keeps whatever value it already has.
            if ((AF9Model.ModelSel == true) && (N95checkBox.Checked == true))
            {
                daily.N95Compliant = true;
            }

            FormUtils.SaveDaily(daily, database);

            Cursor.Current = Cursors.Default;
            Cursor.Hide();
            Enabled = true;
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Called by the TestStop dialog. It stops the task and waits for it before resetting, so
        /// no later event from that run acts on a fresh state. It then shows the cancelled state,
        /// re-enables N95, and turns the generator off.
        /// </summary>
        public void stopFormStopButton_Click(object sender, EventArgs e)
        {
            // stop
            _dailyCheck.Stop();
            _dailyCheck.Wait();
            _dailyCheck.Reset(true);

            setupForTestCancelled();

            if ((AF9Model.ModelSel == true))
            {
                N95checkBox.Enabled = true;
            }

            NebulizerTask thisNebulizer = NebulizerTask.Instance;
            thisNebulizer.GeneratorOFF();

            if (_stopForm != null)
            {
                progressLabel.Visible = false;
                stepLabel.Text = "";
                _stopForm.Close();
                _stopForm = null;
            }

        }

        /// <summary>
        /// Called by the TestStop dialog when the user declines to stop. The run continues, and
        /// only the Start button disabled on opening is re-enabled.
        /// </summary>
        public void stopFormCancelButton_Click(object sender, EventArgs e)
        {
            startButton.Enabled = true;
            startButton.Invalidate();

            if (_stopForm != null)
            {
                _stopForm.Close();
                _stopForm = null;
            }
        }

        /// <summary>
        /// Returns the form to its idle state after a finished or cancelled check. The Start
        /// caption becomes Restart only if the last step 2 passed.
        /// </summary>
        private void setupForTestInit()
        {
            _isTesting = false;
            _dailyCheck.Reset(true);

            statusTextBox.Text = Resources.TEXT_RemoveHEPAFilter;

            startButton.Enabled = true;
            startButton.Invalidate();
            settingsButton.Enabled = true;
            settingsButton.Invalidate();
            exitButton.Enabled = true;
            exitButton.Invalidate();

            if (_dailyCheckPass)
            {
                startButton.Text = Resources.BTN_Restart;
            }
            else
            {
                startButton.Text = Resources.BTN_Start;
            }
        }

        /// <summary>
        /// Same idle state as after a finished check, but shows the cancelled text and always uses
        /// the Start caption. It does not reset the task, because the stop handler has already done
        /// that.
        /// </summary>
        private void setupForTestCancelled()
        {
            _isTesting = false;

            checkResultLabels.ForeColor = Globals.DailyCheckFailBackColor;
            checkResultLabels.Text = Resources.TEXT_TestCancelled;
            statusTextBox.Text = Resources.TEXT_RemoveHEPAFilter;

            startButton.Enabled = true;
            startButton.Invalidate();
            settingsButton.Enabled = true;
            settingsButton.Invalidate();
            exitButton.Enabled = true;
            exitButton.Invalidate();
            startButton.Text = Resources.BTN_Start;
        }

        /// <summary>
        /// Rebuilds the warning line from scratch. Entry i of the flags array uses message i of
        /// FCommandWarnsMessage, so the messages table must have at least as many entries as the
        /// flags array. The line is shown only when some text was added.
        /// </summary>
        private void setupForWarning(bool isHighConcWarning, bool[] isSerialCommandWarns)
        {
            warningsLabel.Text = "";
            if (isHighConcWarning)
            {
                warningsLabel.Text = Resources.TEXT_HighConcWarningLevel + "; ";
            }

            for (int i = 0; i < isSerialCommandWarns.Length; i++)
            {
                if (isSerialCommandWarns[i])
                {
                    warningsLabel.Text += SerialCommandWarnsMessage.FCommandWarnsMessage[i] + "; ";
                }
            }
            if (!String.IsNullOrEmpty(warningsLabel.Text))
            {
                warningsLabel.Visible = true;
                warningsLabel.BackColor = System.Drawing.Color.LemonChiffon;
            }
            else
            {
                warningsLabel.Visible = false;
            }
        }

        /// <summary>
        /// Calls FormUtils.setDisplayStartTime when the form closes, the same call the constructor
        /// and saveToDatabase make.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Unchecking N95 on the ModelSel hardware turns N95 mode off at once. Checking it does
        /// nothing until Start sends SetN95On.
        /// </summary>
        private void N95checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (AF9Model.ModelSel == true)
            {
                if (N95checkBox.Checked == true)
                {

                }
                else
                {
                    SerialCommand.Instance.SetN95Off();
                }
            }
        }

	#region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this._startButton = new System.Windows.Forms.Button();
            this._settingsButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this.__dailyCheckResultLabels = new System.Windows.Forms.Label();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.stepLabel = new System.Windows.Forms.Label();
            this.resultLabel = new System.Windows.Forms.Label();
            this.warningsLabel = new System.Windows.Forms.Label();
            this.progressLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.N95checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // statusTextBox
            // 
            this.statusTextBox.BackColor = System.Drawing.Color.LemonChiffon;
            this.statusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.statusTextBox.Enabled = false;
            this.statusTextBox.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
            this.statusTextBox.ForeColor = System.Drawing.Color.Black;
            this.statusTextBox.Location = new System.Drawing.Point(0, 25);
            this.statusTextBox.Multiline = true;
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.Size = new System.Drawing.Size(800, 90);
            this.statusTextBox.TabIndex = 1;
            this.statusTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(5, 447);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(636, 20);
            // 
            // _startButton
            // 
            this._startButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._startButton.Location = new System.Drawing.Point(325, 147);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(150, 56);
            this._startButton.TabIndex = 17;
            this._startButton.TabStop = false;
            this._startButton.Text = "start";
            this._startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // _settingsButton
            // 
            this._settingsButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._settingsButton.Location = new System.Drawing.Point(647, 121);
            this._settingsButton.Name = "_settingsButton";
            this._settingsButton.Size = new System.Drawing.Size(150, 56);
            this._settingsButton.TabIndex = 15;
            this._settingsButton.Text = "settings";
            this._settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(647, 420);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 56);
            this._exitButton.TabIndex = 16;
            this._exitButton.Text = "exit";
            this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // __dailyCheckResultLabels
            // 
            this.__dailyCheckResultLabels.BackColor = System.Drawing.Color.White;
            this.__dailyCheckResultLabels.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.__dailyCheckResultLabels.ForeColor = System.Drawing.Color.White;
            this.__dailyCheckResultLabels.Location = new System.Drawing.Point(50, 234);
            this.__dailyCheckResultLabels.Name = "__dailyCheckResultLabels";
            this.__dailyCheckResultLabels.Size = new System.Drawing.Size(700, 150);
            this.__dailyCheckResultLabels.Text = "Daily Check Result";
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "validationCheck";
            // 
            // stepLabel
            // 
            this.stepLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.stepLabel.ForeColor = System.Drawing.Color.White;
            this.stepLabel.Location = new System.Drawing.Point(183, 119);
            this.stepLabel.Name = "stepLabel";
            this.stepLabel.Size = new System.Drawing.Size(438, 25);
            this.stepLabel.Text = " stepLabel";
            this.stepLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // resultLabel
            // 
            this.resultLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.resultLabel.ForeColor = System.Drawing.Color.White;
            this.resultLabel.Location = new System.Drawing.Point(230, 208);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(340, 25);
            this.resultLabel.Text = "Resultados de Comprabación de Validación";
            this.resultLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // warningsLabel
            // 
            this.warningsLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.warningsLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.warningsLabel.ForeColor = System.Drawing.Color.Black;
            this.warningsLabel.Location = new System.Drawing.Point(15, 390);
            this.warningsLabel.Name = "warningsLabel";
            this.warningsLabel.Size = new System.Drawing.Size(770, 25);
            this.warningsLabel.Text = "warnings";
            this.warningsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.warningsLabel.Visible = false;
            // 
            // progressLabel
            // 
            this.progressLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.Location = new System.Drawing.Point(5, 419);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(626, 25);
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // DateTimelabel
            // 
            this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
            this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.DateTimelabel.ForeColor = System.Drawing.Color.White;
            this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
            this.DateTimelabel.Name = "DateTimelabel";
            this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
            this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // N95checkBox
            // 
            this.N95checkBox.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.N95checkBox.ForeColor = System.Drawing.Color.White;
            this.N95checkBox.Location = new System.Drawing.Point(614, 204);
            this.N95checkBox.Name = "N95checkBox";
            this.N95checkBox.Size = new System.Drawing.Size(171, 27);
            this.N95checkBox.TabIndex = 18;
            this.N95checkBox.Text = "N95 Enable";
            this.N95checkBox.Visible = false;
            this.N95checkBox.CheckStateChanged += new System.EventHandler(this.N95checkBox_CheckStateChanged);
            // 
            // ValidationCheck
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.N95checkBox);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.warningsLabel);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.stepLabel);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.__dailyCheckResultLabels);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.statusTextBox);
            this.Controls.Add(this._settingsButton);
            this.Controls.Add(this._startButton);
            this.Controls.Add(this._exitButton);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ValidationCheck";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
		#endregion
	}
}
