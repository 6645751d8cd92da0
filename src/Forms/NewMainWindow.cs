using System;
using MaskFit.Common;
using MaskFit.Forms;
#pragma warning disable 108

namespace MaskFit.Forms
{
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using MaskFit.CustomControls;
    using MaskFit.Models.Database;
    using MaskFit.Models.Settings;
    using MaskFit.Models;
    using MaskFit.Properties;
    using MaskFit.Tasks;
	using System.Runtime.InteropServices;


/// <summary>
/// Summary description for MainWindow.
/// </summary>
public class NewMainWindow : Form
{
    internal enum FitTestStep
    {
        SelectPeople = 1,
        SelectRespirator = 2,
        SelectProtocol = 3,
        DoFitTest = 4,
        Finished = 5
    }

    MFButton fitTestButton;
    MFButton dailyCheckButton;
    MFButton realtimeButton;
    MFButton administratorButton;
    MFButton setupButton;
	MFButton fitcheckButton;


	BuzzerTask _buzzerTask;
	DateTimeTask _datetimetask;
	bool PCToolFlg;
	MaskFit.Common.GLanCommunication lan;
	MaskFit.Common.GWiFiCommunication wifi;

	int NebTask;
	int ViewCnt;
	bool ViewMsg = true;

	public NewMainWindow()
    {
		InitializeComponent();

		// A wait cursor is shown for the whole start-up and hidden again at the end.
		Cursor.Show();
		Cursor.Current = Cursors.WaitCursor;


		// The device is initialised before the background tasks start below.
		initializeDevice();

		fitTestButton = new MFButton(this.__fitTestButton);
        fitTestButton.Image = Resources.MENU_FIT;
        fitTestButton.Text = Resources.FitTest;
        fitTestButton.KeyColor = Globals.IconKeyColor;
        fitTestButton.HighlightColor = Globals.MenuHighlightColor;
        fitTestButton.Click += new EventHandler(fitTestButton_Click);

        dailyCheckButton = new MFButton(this.__dailyCheckButton);
        dailyCheckButton.Image = Resources.MENU_CHECK;
        ExitButton.Text = Resources.BTN_Exit;
        ExitButton.BackColor = Globals.ButtonDefaultBackColor;
        ExitButton.ForeColor = Globals.ButtonDefaultForeColor;
        ARTSExitButton.BackColor = Globals.ButtonDefaultBackColor;
        ARTSExitButton.ForeColor = Globals.ButtonDefaultForeColor;

        ExitButton.Visible = false;
        dailyCheckButton.Text = Resources.ValidationCheck;
        dailyCheckButton.KeyColor = Globals.IconKeyColor;
        dailyCheckButton.HighlightColor = Globals.MenuHighlightColor;
        dailyCheckButton.Click += new EventHandler(dailyCheckButton_Click);

        realtimeButton = new MFButton(this.__realtimeButton);
        realtimeButton.Image = Resources.MENU_RLTME;
        realtimeButton.Text = Resources.Realtime;
        realtimeButton.KeyColor = Globals.IconKeyColor;
        realtimeButton.HighlightColor = Globals.MenuHighlightColor;
        realtimeButton.Click += new EventHandler(realtimeButton_Click);

		administratorButton = new MFButton(this.__administrationButton);
        administratorButton.Image = Resources.MENU_Administration;
        administratorButton.Text = Resources.Administration;
        administratorButton.KeyColor = Globals.IconKeyColor;
        administratorButton.HighlightColor = Globals.MenuHighlightColor;
        administratorButton.Click += new EventHandler(administratorButton_Click);

		setupButton = new MFButton(this.__setupButton);
        setupButton.Image = Resources.MENU_Setup;
        setupButton.Text = Resources.Setup;
        setupButton.KeyColor = Globals.IconKeyColor;
        setupButton.HighlightColor = Globals.MenuHighlightColor;
        setupButton.Click += new EventHandler(setupButton_Click);

		
		fitcheckButton = new MFButton(this.__fitcheckButton);
		fitcheckButton.Visible = false;


		MFHiddenButton ms1 = new MFHiddenButton(this.__buttonLT);
        ms1.Click += new EventHandler(buttonLT_Click);

        MFHiddenButton ms2 = new MFHiddenButton(this.__buttonRT);
        ms2.Click += new EventHandler(buttonRT_Click);

        MFHiddenButton ms3 = new MFHiddenButton(this.__buttonLB);
        ms3.Click += new EventHandler(buttonLB_Click);

        MFHiddenButton ms4 = new MFHiddenButton(this.__buttonRB);
        ms4.Click += new EventHandler(buttonRB_Click);

		Models.Database.Database db = AppStatus.Current.SelectedDatabase;
        updateDatabaseName(db);

        // The current UI language from the registry is kept as LocalId, which decides database
        // handling for the fit check.
        AppStatus.Current.LocalId = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\MUI", "CurLang", ""));

		// The taskbar is hidden and the work area below is set to the full screen bounds, so the
		// maximized window can cover the whole display.
		IntPtr hwnd = PlatformAPI.FindWindow("HHTaskBar", null);
		PlatformAPI.ShowWindow(hwnd, 0);

		
		int td = Screen.PrimaryScreen.Bounds.Height;
		int bw =  Screen.PrimaryScreen.Bounds.Width;

		var rectWrk       = new System.Drawing.Rectangle(0, 0, bw, td);
		var rectWrkStruct = new PlatformAPI.RECT(rectWrk);
		PlatformAPI.SystemParametersInfo (PlatformAPI.SPI_SETWORKAREA, 0, ref rectWrkStruct, 26);

		inputPanel1.Enabled = false;

		_datetimetask = new DateTimeTask();
		_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
		_datetimetask.Start();

		FirstScreenPanel.Visible = false;
		ARTSPanel.Visible = false;
		startPowerTask();
		startPCToolTask();

		Settings settings = Settings.Instance;
		GlobalSettings globalSettings         = settings.GlobalSettings;

		// The nebulizer task starts only when the generator is switched on in the settings; Setup
		// can start it later.
		if (globalSettings.GeneratorON) 
		{
			startNebulizerTask();
		}


		Cursor.Current = Cursors.Default;
		Cursor.Hide();

		FormUtils.setDisplayStartTime();

	}


    [DllImport("user32.dll", EntryPoint = "SendNotifyMessage", CharSet = CharSet.Auto, SetLastError = true)]
    static extern bool SendNotifyMessage(IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam);

	/// <summary>
	/// DateTime
	/// </summary>
	private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
	{
		listBox1.Visible = false;

		Settings settings = Settings.Instance;
		DeviceInfo info = Settings.Instance.DeviceInfo;
		GlobalSettings globalSettings         = Settings.Instance.GlobalSettings;

		// Only the first tick runs the calibration check; ViewMsg is cleared at once, so the
		// warning can appear at most once per start of this window.
		if (ViewMsg)
		{
			string pattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			ViewMsg = false;

			SerialCommand serialCommand = SerialCommand.Instance;

			string CalibrationDate;
			CalibrationDate = serialCommand.GetLastCalibrationDate();

			// Only an 8-character reply from the device is used, split 4-2-2 with slashes into the
			// year/month/day text parsed below; any other length skips the whole calibration
			// check.
			if (CalibrationDate.Length == 8)
			{
				CalibrationDate = CalibrationDate.Substring(0,4) + "/" + CalibrationDate.Substring(4,2) + "/" + CalibrationDate.Substring(6,2);

				string Y;

				try
				{
					// A calibration date stored in DeviceInfo overrides the device's date. Only
					// the text before the first space is parsed; a value without a space, or one
					// that does not fit its format, throws and is caught, leaving the device date
					// in place.
					if (info.CalibrationDate != "")
					{
						Y = Utils.DateFormat(info.CalibrationDate);
						DateTime dt = DateTime.ParseExact(info.CalibrationDate.Substring(0,info.CalibrationDate.IndexOf(" ")), Y, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
						CalibrationDate = dt.ToString("yyyy/MM/dd");
					}
				}
				catch
				{
				}
				
				DateTime dtCalibrationDate = DateTime.Parse(CalibrationDate);
				// The computed due date is one year (365 days) after the calibration date, unless
				// DeviceInfo holds its own due date below.
				DateTime dtNextCalibrationDate = dtCalibrationDate.AddDays(365);
				DateTime dtExchange = dtNextCalibrationDate.Date;
				string NextCalibrationDate = dtExchange.ToString(pattern);

				// A stored due date replaces the computed one; if it cannot be parsed, the
				// computed date is kept.
				if (info.CalibrationDueDate != "")
				{
					string dueDateFormat;
					dueDateFormat = Utils.DateFormat(info.CalibrationDueDate);

					try
					{
						DateTime dt = DateTime.ParseExact(info.CalibrationDueDate.Substring(0, info.CalibrationDueDate.IndexOf(" ")), dueDateFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
						NextCalibrationDate = dt.ToShortDateString();
					}
					catch
					{
					}
				}
                var actualDateFormat = DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat);
                string toDay = DateTime.Today.ToString(actualDateFormat);
				toDay = DateTime.Today.ToString(pattern);

				// Both sides are written and read back with the same short date pattern, so only
				// the day counts, and the warning shows only from the day after the due date
				// onward.
				if (DateTime.ParseExact(toDay, pattern, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.NoCurrentDateDefault) > DateTime.ParseExact(NextCalibrationDate, pattern, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.NoCurrentDateDefault))
				{
					// CalibrationDateFlg silences the overdue warning.
					if (!info.CalibrationDateFlg)
					{		
						PastMessage f = new PastMessage();
                        f.Message = Resources.MSG_PastCalib + "\r\n\r\n" + Resources.HEAD_CalibrationDueDate + ":" + NextCalibrationDate;
                        f.CheckBoxView_Value = true;
						f.ShowDialog();
					}
				}
				else
				{
					{
						// While calibration is not overdue, the silencing flag is cleared and
						// saved, so the warning returns once the next due date passes.
						info.CalibrationDateFlg = false;
						FormUtils.Save(settings, false);
					}
				}
			}
		}

		DateTimelabel.Text = e.DateTime;
	}


	private void initializeDevice()
	{
		SerialCommand serialCommand = SerialCommand.Instance;
		serialCommand.SendESC();
		serialCommand.SetPumpOn();
		serialCommand.SetLedGreen();
		serialCommand.ValveToMask();

		GlobalSettings globalSettings = Settings.Instance.GlobalSettings;
		if (globalSettings.BuzzerSound) 
		{
			buzz(Globals.StartingBuzz);
		}
	}

	/// <summary>
	/// Waits for the previous buzzer task to finish before starting a new one, so two patterns
	/// never play at once.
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


	private void startNebulizerTask()
	{
		NebulizerTask task = NebulizerTask.Instance;
		task.DidTerminate += new DidTerminateEventHandler(NebulizerTask_DidTerminate);
		task.Start();

		NebTask = 1;
	}

	private void stopNebulizerTask()
	{
		NebulizerTask task = NebulizerTask.Instance;
		task.Stop();
		task.Wait();

		NebTask = 0;
	}

	private void NebulizerTask_DidTerminate(object sender, TaskDidTerminateEventArgs e)
	{
	}

	private void startPowerTask()
	{
		PowerTask task = PowerTask.Instance;
		task.SwitchDidPress += new PowerSwitchDidPressEventHandler(powerTask_switchDidPress);
		task.DidTerminate += new DidTerminateEventHandler(powerTask_DidTerminate);
		task.Start();
	}

	private void stopPowerTask()
	{
		PowerTask task = PowerTask.Instance;
		task.Stop();
		task.Wait();
	}

	private void powerTask_switchDidPress(object sender, PowerSwitchDidPressEventArgs e)
	{
		Shutdown frmS = new Shutdown();
		frmS.Show();
	}

	/// <summary>
	/// Restarts the power task whenever it ends, so the power switch stays monitored.
	/// </summary>
	private void powerTask_DidTerminate(object sender, TaskDidTerminateEventArgs e)
	{
		PowerTask.Instance.Start();
	}

	private void startPCToolTask()
	{
		PCToolTask task = PCToolTask.Instance;
		task.DidStartRemote += new DidStartRemoteEventHandler(pcToolTask_DidStartRemote);
		task.DidFinishRemote += new DidFinishRemoteEventHandler(pcToolTask_DidFinishRemote);
		task.DidReceiveStatus += new DidReceiveStatusEventHandler(pcToolTask_DidReceiveStatus);
		task.DidTerminate += new DidTerminateEventHandler(pcToolTask_DidTerminate);
		task.DidDisconnect += new DidDisconnectEventHandler(pcToolTask_DidDisconnect);
		task.ProgressTask.WillStart += new ProgressWillStartEventHandler(pcToolTask_ProgressWillStart);
		task.ProgressTask.ProgressTick += new ProgressTickEventHandler(pcToolTask_ProgressTick);
		task.Start();
	}	

	private void startARTSPCToolTask()
	{
		ARTSPCToolTask task = ARTSPCToolTask.Instance;
		task.DidStartRemote += new ARTSDidStartRemoteEventHandler(pcToolTask_ARTSDidStartRemote);
		task.DidFinishRemote += new ARTSDidFinishRemoteEventHandler(pcToolTask_ARTSDidFinishRemote);
		task.DidReceiveStatus += new ARTSDidReceiveStatusEventHandler(pcToolTask_ARTSDidReceiveStatus);
		task.DidTerminate += new DidTerminateEventHandler(pcToolTask_DidTerminate);
		task.DidDisconnect += new ARTSDidDisconnectEventHandler(pcToolTask_ARTSDidDisconnect);
		task.ProgressTask.WillStart += new ProgressWillStartEventHandler(pcToolTask_ProgressWillStart);
		task.ProgressTask.ProgressTick += new ProgressTickEventHandler(pcToolTask_ProgressTick);
		task.Start();
	}	

	private void restartPCToolTask()
	{
		PCToolTask task = PCToolTask.Instance;
		task.Start();
	}

	private void stopPCToolTask()
	{
		PCToolTask task = PCToolTask.Instance;
		task.Stop();
		task.Wait();
	}

	/// <summary>
	/// A new status form is made for every remote session; its label starts empty and is filled by
	/// ProgressWillStart.
	/// </summary>
	private void pcToolTask_DidStartRemote(object sender, DidStartRemoteEventArgs e)
	{
		_pcToolStatus = new PCToolStatus();
		_pcToolStatus.Info = "";
		_pcToolStatus.ProgressLabel = "";
		_pcToolStatus.Medium = e.Medium;
		_pcToolStatus.Show();
	}

	private void pcToolTask_DidFinishRemote(object sender, DidFinishRemoteEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Close();
			_pcToolStatus = null;
		}
	}

	private void pcToolTask_DidReceiveStatus(object sender, DidReceiveStatusEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Status = e.Status;

			SetFramesForExerciseName(_pcToolStatus.Status);
			UpdateExerciseImage();

			_pcToolStatus.Info = e.ExNo;
			_pcToolStatus.ProgressLabel = e.ProgressLabel;
		}
	}

	bool _keepingSerialCommand = false;

	/// <summary>
	/// Holds at most one SerialCommand lock for this form. If it is already held, this returns true
	/// without locking again; if another holder has it, it returns false and the caller skips its
	/// dialog.
	/// </summary>
	private bool tryLockSerialCommand()
	{
		if (_keepingSerialCommand) 
		{
			return true;
		}

		SerialCommand serialCommand = SerialCommand.Instance;
		if (serialCommand.TryLock()) 
		{
			_keepingSerialCommand = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Does nothing unless this form holds the lock, so callers such as OnClosed may call it
	/// without checking.
	/// </summary>
	private void releaseSerialCommand()
	{
		if (_keepingSerialCommand) 
		{
			_keepingSerialCommand = false;

			SerialCommand serialCommand = SerialCommand.Instance;
			serialCommand.Unlock();
		}
	}

	/// <summary>
	/// Any open status form is closed before the task is restarted, because it belongs to the
	/// remote session that ended.
	/// </summary>
	private void pcToolTask_DidTerminate(object sender, TaskDidTerminateEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Close();
			_pcToolStatus = null;
		}

		restartPCToolTask();
	}

	/// <summary>
	/// The disconnect message is shown only when a remote session status form was open.
	/// </summary>
	private void pcToolTask_DidDisconnect(object sender, DidDisconnectEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Close();
			_pcToolStatus = null;

			string caption = Resources.CAP_BrandName;
			string message = Resources.TEXT_PCToolDidDisconnect;
			MessageBox.Show(message, caption);
		}
	}

	private void pcToolTask_ARTSDidStartRemote(object sender, ARTSDidStartRemoteEventArgs e)
	{
		_pcToolStatus = new PCToolStatus();
		_pcToolStatus.Info = "";
		_pcToolStatus.ProgressLabel = "";
		_pcToolStatus.Medium = e.Medium;
		_pcToolStatus.Show();
	}

	private void pcToolTask_ARTSDidFinishRemote(object sender, ARTSDidFinishRemoteEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Close();
			_pcToolStatus = null;
		}
	}

	private void pcToolTask_ARTSDidReceiveStatus(object sender, ARTSDidReceiveStatusEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Status = e.Status;
			
			SetFramesForExerciseName(_pcToolStatus.Status);
			UpdateExerciseImage();

			_pcToolStatus.Info = e.ExNo;
			_pcToolStatus.ProgressLabel = e.ProgressLabel;
		}
	}

	private void pcToolTask_ARTSDidDisconnect(object sender, ARTSDidDisconnectEventArgs e)
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.Close();
			_pcToolStatus = null;

			string caption = Resources.CAP_BrandName;
			string message = Resources.TEXT_PCToolDidDisconnect;
			MessageBox.Show(message, caption);
		}
	}

	DialogResult showSelectDatabase(string ButtonName)
	{
        var dlg = new Forms.Database.Select_database();
        dlg.Owner = this;
		dlg.Location = new Point(20, 25);
		dlg.DatabaseChanged += new Forms.Database.DatabaseChangedEventHandler(selectDatabase_Changed);
		dlg.ExitButtonName = ButtonName;
		return dlg.ShowDialog();
	}

	private void selectDatabase_Changed(object sender, Forms.Database.DatabaseChangedEventArgs e)
	{
		updateDatabaseName(e.Database);
	}

	/// <summary>
	/// With no database, the header shows the "no database selected" text.
	/// </summary>
	private void updateDatabaseName(Models.Database.Database newDatabase)
	{
		string newText;
		if (newDatabase != null) 
		{
			newText = newDatabase.DatabaseName;
		}
		else 
		{
			newText = Resources.NoDatabaseSelected;
		}

		this.activitiesTabLabel.Text = newText;
	}

	private void fitTestButton_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		AppStatus appStatus = AppStatus.Current;
		if (appStatus.SelectedDatabase == null) 
		{
			DialogResult result = showSelectDatabase(Resources.FitTest);
			if (result != DialogResult.OK) 
			{
				return;
			}
		}

		Models.Database.Database database = appStatus.SelectedDatabase;


		// At one million or more fit test records the operator must confirm; the default button is
		// Cancel, so Enter does not start the test.
		if(database.FitTest_Data.Count >= 1000000)
		{
			string caption = Resources.CAP_BrandName;
			string message = Resources.TEXT_FitTestFull;

			DialogResult r = MessageBox.Show(message, caption,MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
			if (r != DialogResult.OK)
			{
				return;
			}
		}

		if (tryLockSerialCommand()) 
		{
			try 
			{

				// When no daily check is recorded for today, the operator is asked. After a Yes
				// the fit test goes on only if the check was then recorded; any other answer goes
				// on without one.
				if (!database.HasDaily(DateTimeUtil.MFToday, true)) 
				{
					DialogResult r = showNoDailyCheck();
					if (r == DialogResult.Yes) 
					{
						Forms.Activities.ValidationCheck dialog = new Forms.Activities.ValidationCheck();
						dialog.Owner = this;
						dialog.fittestflag = true;
						dialog.ShowDialog();

						if (!database.HasDaily(DateTimeUtil.MFToday, true)) {
							return;
						}
					}
				}
				// Wizard loop: in each step Cancel goes back one step, OK goes forward, and any
				// other result clears every selection in AppStatus and ends the fit test. The loop
				// ends only when the verify step returns OK.
				FitTestStep step = FitTestStep.SelectPeople;
				while (step < FitTestStep.Finished) {
					switch (step) 
					{
					case FitTestStep.SelectPeople: 
					{
						var dlg = new Forms.Database.PeopleSelect(true);
						dlg.Text = getStepTitle(step);
						dlg.SelectedPeople = appStatus.SelectedPeople;
						DialogResult r = dlg.ShowDialog();
						// On the first step there is no earlier step, so Cancel too clears all
						// selections and ends the fit test.
						if (r != DialogResult.OK) 
						{
							appStatus.SelectedPeople = null;
							appStatus.SelectedRespirator = null;
							appStatus.MaskSize = null;
							appStatus.SelectedProtocol = null;
							appStatus.Operator = null;
							appStatus.DueDate = null;
							return;
						}
						
						appStatus.SelectedPeople = dlg.SelectedPeople;
						dlg.Dispose();
						step = FitTestStep.SelectRespirator;
					}
						break;
					case FitTestStep.SelectRespirator: 
					{
						var dlg = new Forms.Database.RespiratorsSelect(true);
						dlg.Text = getStepTitle(step);
						dlg.SelectedRespirator = appStatus.SelectedRespirator;
						DialogResult r = dlg.ShowDialog();
						if (r == DialogResult.Cancel) 
						{
							step = FitTestStep.SelectPeople;
						}
						else if (r != DialogResult.OK) 
						{
							appStatus.SelectedPeople = null;
							appStatus.SelectedRespirator = null;
							appStatus.MaskSize = null;
							appStatus.SelectedProtocol = null;
							appStatus.Operator = null;
							appStatus.DueDate = null;
							return;
						}
						else 
						{
							appStatus.SelectedRespirator = dlg.SelectedRespirator;
							step = FitTestStep.SelectProtocol;
						}
						dlg.Dispose();
					}
						break;
					case FitTestStep.SelectProtocol: 
					{
						var dlg = new Forms.Database.ProtocolsSelect(true);
						dlg.Text = getStepTitle(step);
						dlg.SelectedProtocol = appStatus.SelectedProtocol;
						dlg.Operator = appStatus.Operator;
						dlg.ResetChangeStatus();
						DialogResult r = dlg.ShowDialog();
						if (r == DialogResult.Cancel) 
						{
							step = FitTestStep.SelectRespirator;
						}
						else if (r != DialogResult.OK) 
						{
							appStatus.SelectedPeople = null;
							appStatus.SelectedRespirator = null;
							appStatus.MaskSize = null;
							appStatus.SelectedProtocol = null;
							appStatus.Operator = null;
							appStatus.DueDate = null;
							return;
						}
						else 
						{
							appStatus.SelectedProtocol = dlg.SelectedProtocol;
							appStatus.Operator = dlg.Operator;
							appStatus.DueDate = dlg.DueDate;
							step = FitTestStep.DoFitTest;
						}
						dlg.Dispose();
					}
						break;

					case FitTestStep.DoFitTest: 
					{
						Forms.Activities.Verify_Employee_and_Respirator_Infomation dlg = new Forms.Activities.Verify_Employee_and_Respirator_Infomation();
						dlg.Text = getStepTitle(step);
                        
						DialogResult r = dlg.ShowDialog();
						// Retry from the verify step starts again at person selection; Cancel
						// returns to protocol selection. Earlier choices stay in AppStatus and are
						// offered again as the preselection.
						if (r == DialogResult.Retry)
						{
							step = FitTestStep.SelectPeople;
						}
						else if (r == DialogResult.Cancel)
						{
							step = FitTestStep.SelectProtocol;
						}
						else if (r != DialogResult.OK)
						{
							appStatus.SelectedPeople = null;
							appStatus.SelectedRespirator = null;
							appStatus.MaskSize = null;
							appStatus.SelectedProtocol = null;
							appStatus.Operator = null;
							appStatus.DueDate = null;
							return;
						}
						else // OK
						{
							step = FitTestStep.Finished;
						}
						dlg.Dispose();
					}
						break;

					}
				}
			}
			finally 
			{
				releaseSerialCommand();
			}
		}
	}

	/// <summary>
	/// Finished is 5, so the step count is always shown as out of 4; for example SelectRespirator
	/// gives step 2 of 4. Assumes a database is selected, which every caller ensures first.
	/// </summary>
	private string getStepTitle(FitTestStep step) {
		return Resources.FitTest + ": " + string.Format(Resources.FMT2_StepNOfM, (int)step, (int)FitTestStep.Finished - 1) + " | " + AppStatus.Current.SelectedDatabase.DatabaseName;
	
	}

	DialogResult showNoDailyCheck()
	{
		MaskFit.Forms.Activities.ValidationCheckConfirm dlg = new MaskFit.Forms.Activities.ValidationCheckConfirm();
		return dlg.ShowDialog();	
	}

	private void dailyCheckButton_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		AppStatus appStatus = AppStatus.Current;
		if (appStatus.SelectedDatabase == null) 
		{
			DialogResult result = showSelectDatabase(Resources.ValidationCheck);
			if (result != DialogResult.OK) 
			{
				return;
			}
		}

		if (tryLockSerialCommand()) 
		{
			try 
			{
				Forms.Activities.ValidationCheck dlg = new Forms.Activities.ValidationCheck();
				dlg.Owner = this;
				dlg.fittestflag = false;
				dlg.ShowDialog();
				dlg.Dispose();
			}
			finally 
			{
				releaseSerialCommand();
			}
		}
	}

	private void realtimeButton_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		if (tryLockSerialCommand()) 
		{
			try {
				Forms.Activities.Realtime dlg = new Forms.Activities.Realtime();
				dlg.Owner = this;
 				dlg.ShowDialog();
			}
			finally 
			{
				releaseSerialCommand();
			}
		}
	}

	private void administratorButton_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		if (tryLockSerialCommand()) 
		{
			try 
			{
				AdministrationWindow dlg = new AdministrationWindow();
				dlg.Owner = this;
				dlg.ShowDialog();

				// Administration may change the selected database, so the header label is
				// refreshed afterwards.
				Models.Database.Database database = AppStatus.Current.SelectedDatabase;
				updateDatabaseName(database);
			}
			finally 
			{
				releaseSerialCommand();
			}
		}
	}

#if ADMIN_SETTINGS // wired to no button; FrmPassword and Admin_Settings are not in this tree
	private void administratorButtonUK_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		if (tryLockSerialCommand()) 
		{
			try 
			{

				Forms.Database.FrmPassword dlg = new MaskFit.Forms.Database.FrmPassword();
				dlg.ShowDialog();

				if (dlg.DialogResult == DialogResult.OK) 
				{
					Forms.Database.Admin_Settings dlg2 = new MaskFit.Forms.Database.Admin_Settings();
					dlg2.Owner = this;
					dlg2.ShowDialog();
				}

			}
			finally 
			{
				releaseSerialCommand();
			}
		}
	}
#endif

	private void setupButton_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		if (tryLockSerialCommand()) 
		{
			try 
			{
				MaskFit.Forms.SetupWindow dlg = new MaskFit.Forms.SetupWindow();
				dlg.Owner = this;
				dlg.ShowDialog();

				Settings settings = Settings.Instance;
				GlobalSettings globalSettings  = settings.GlobalSettings;

				// NebTask records the nebulizer state as this form uses it: 0 not started, 1
				// running, 2 reset after GeneratorON was turned off. Setup changes move between
				// these states, starting the task only once.
				if (globalSettings.GeneratorON)
				{
					if (NebTask == 0)
					{
						startNebulizerTask();
						NebTask = 1;
					}
					else
					{
						if (NebTask == 2)
						{
							NebulizerTask.Instance.Set();
							NebTask = 1;
						}
					}
				}
				else
				{
					if(NebTask != 0)
					{
						if (NebTask == 1)
						{
							NebulizerTask.Instance.Reset(true);
							NebTask = 2;
						}
					}
				}
			}
			finally 
			{
				Settings settings = Settings.Instance;
				GlobalSettings globalSettings  = settings.GlobalSettings;
				if (globalSettings.GeneratorON)
				{
				}
				else
				{
					releaseSerialCommand();
				}
			}
		}
	}

	private void fitcheckButton_Click(object sender, EventArgs e)
	{
		if ( FormUtils.IsDisableClick() == true)
		{
			return;
		}
		AppStatus appStatus = AppStatus.Current;

		// For LocalId "1041" the demo database is always selected, replacing any current one,
		// instead of asking for a database.
		if(AppStatus.Current.LocalId != "1041")
		{
			if (appStatus.SelectedDatabase == null) 
			{
				DialogResult result = showSelectDatabase(Resources.Title_FitCheck);
				if (result != DialogResult.OK) 
				{
					return;
				}
			}
		}
		else
		{
			Databases adb = Databases.Instance;
			Models.Database.Database DemoDatabase = adb.GetDemoDatabase();
			AppStatus.Current.SelectedDatabase = DemoDatabase;
		}

		if (tryLockSerialCommand()) 
		{
			try 
			{
				LeakMeas_S dlg = new LeakMeas_S();
				dlg.Owner = this;
				dlg.ShowDialog();
			}
			finally 
			{
				releaseSerialCommand();
			}
		}
	}

	private void buttonLT_Click(object sender, EventArgs e) 
	{
		hiddenSequence = "";
	}

	private void buttonRT_Click(object sender, EventArgs e) 
	{
		checkSequence("1");
	}

	private void buttonLB_Click(object sender, EventArgs e) 
	{
		checkSequence("2");
	}

	private void buttonRB_Click(object sender, EventArgs e) 
	{
		checkSequence("3");
	}

	/// <summary>
	/// Each corner press appends a digit; LT clears the sequence. The page opens only when the
	/// presses since the last LT are RT, RB, LB in that order; any other press leaves a sequence
	/// that cannot match until LT is pressed again.
	/// </summary>
	private void checkSequence(string newItem) 
	{
		hiddenSequence += newItem;
		if (hiddenSequence == "132") {
			if (tryLockSerialCommand()) {
				try {
					OpenHiddenPage();
				} finally {
					releaseSerialCommand();
				}
			}
		}
	}

	/// <summary>
	/// Cancel from the maintenance page closes the application.
	/// </summary>
	private void OpenHiddenPage(){
		MaskFit.Forms.Hidden.HiddenPage hidden = new Forms.Hidden.HiddenPage();
		DialogResult result = hidden.ShowDialog();
		if (result == DialogResult.Cancel) {
			QuitApplication();
		}
	}

	/// <summary>
	/// Shows again the taskbar hidden in the constructor before closing the window.
	/// </summary>
	private void QuitApplication() {
		IntPtr hwnd = PlatformAPI.FindWindow("HHTaskBar", null);
		PlatformAPI.ShowWindow(hwnd, 5);
		Close();

	}

	/// <summary>
	/// Background tasks are stopped and waited for before the serial command object is released and
	/// disposed, so none of them is still running when it goes away.
	/// </summary>
	protected override void OnClosed(EventArgs e) {
		base.OnClosed(e);

		stopPCToolTask();
		stopPowerTask();
		stopNebulizerTask();

		Settings settings = Settings.Instance;
		GlobalSettings globalSettings  = settings.GlobalSettings;
		PCToolSettings pcToolSettings  = settings.PCToolSettings;

		if (globalSettings.GeneratorON) 
		{
			NebulizerTask.Instance.Disconnect();
		}


		releaseSerialCommand();
		SerialCommand serialCommand = SerialCommand.Instance;
		serialCommand.Dispose();
	}

	#region PCTool progress

	private void pcToolTask_ProgressWillStart(object sender, ProgressWillStartEventArgs e) 
	{
		if (_pcToolStatus != null) {
			_pcToolStatus.progressBar_Minimum = 0;
			_pcToolStatus.progressBar_Maximum = e.Maximum;
			_pcToolStatus.progressBar_Value = e.Value;

			string dPhase = CommandTask.GetPhaseLabel(e.Phase);
			_pcToolStatus.ProgressLabel = GetTimeRemainingString(dPhase, e.Maximum, e.Value);
		}
	}

	private void pcToolTask_ProgressTick(object sender, ProgressTickEventArgs e) 
	{
		if (_pcToolStatus != null) 
		{
			_pcToolStatus.progressBar_Value = e.Value;

			string dPhase = CommandTask.GetPhaseLabel(e.Phase);
			// The time label is refreshed only once ProgressWillStart has set it; while it is
			// still empty, ticks move only the bar.
			if (_pcToolStatus.ProgressLabel != "") 
			{
				_pcToolStatus.ProgressLabel = GetTimeRemainingString(dPhase, e.Maximum, e.Value);
			}
			UpdateExerciseImage();
		}
	}

	/// <summary>
	/// The phase label is not used in the text. Example: total 60 and elapsed 45 give "Time
	/// remaining: 15s".
	/// </summary>
	string GetTimeRemainingString(string phase, int secondsTotal, int secondsElapsed)
	{
		return string.Format("Time remaining: {0}s", secondsTotal - secondsElapsed);
	}
	#endregion

	#region Exercise image management
	
	void SetFramesForExerciseName(string exerciseName)
	{
        var frames = FormUtils.GetFramesForExercise(exerciseName);
        currentExerciseFrames = frames;
        currentExerciseFullWidth = ShouldBeFullWidth(exerciseName);
	}

	/// <summary>
	/// Each call shows the current frame and moves to the next one, so calls from progress ticks
	/// animate the exercise.
	/// </summary>
	void UpdateExerciseImage()
	{
		_pcToolStatus.PictureBoxImage     = GetNewExerciseImage(currentExerciseFrames);
        _pcToolStatus.PictureBoxFullWidth = currentExerciseFullWidth;
        currentExerciseFrameIndex++;
    }

    /// <summary>
    /// Exercise names containing "talk", in any letter case, are shown full width.
    /// </summary>
    bool ShouldBeFullWidth(string exerciseName)
    {
        if (exerciseName.ToLower().Contains("talk"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With no frames the fallback image is shown and the index is reset. Otherwise the index wraps
    /// to 0 past the last frame; with 3 frames successive calls show 0, 1, 2, 0.
    /// </summary>
    Image GetNewExerciseImage(Image[] imageFrames)
    {
        if (imageFrames == null || imageFrames.Length == 0)
        {
            currentExerciseFrameIndex = 0;
            return Resources.Melnelix_navy;
        }

        if (currentExerciseFrameIndex > (imageFrames.Length - 1))
        {
            currentExerciseFrameIndex = 0;
        }

        return imageFrames[currentExerciseFrameIndex];
    }
	#endregion

    private string hiddenSequence = "";

	System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
	PCToolStatus _pcToolStatus;
	private int currentExerciseFrameIndex;
	private Image[] currentExerciseFrames;
    private bool currentExerciseFullWidth;

	/// <summary>
	/// The panel is enlarged to cover the whole area under the 24-pixel header while shown.
	/// </summary>
	private void ExitButton_Click(object sender, System.EventArgs e)
	{
		FirstScreenPanel.Visible = true;
		FirstScreenPanel.Size = new System.Drawing.Size(800, 456);
		FirstScreenPanel.Location = new System.Drawing.Point(0, 24);
	}

	/// <summary>
	/// The panel is shrunk back to a small size when hidden.
	/// </summary>
	private void RTSButton_Click_1(object sender, System.EventArgs e)
	{
		FirstScreenPanel.Visible = false;
		FirstScreenPanel.Size = new System.Drawing.Size(151, 184);
	}

	private void ARTSButton_Click(object sender, System.EventArgs e)
	{
		ARTSPanel.Visible = true;
		ARTSPanel.Size = new System.Drawing.Size(800, 456);
		ARTSPanel.Location = new System.Drawing.Point(0, 24);
	}

	private void ARTSExitButton_Click(object sender, System.EventArgs e)
	{
		ARTSPanel.Visible =false;
		ARTSPanel.Size = new System.Drawing.Size(151, 184);
	}

	/// <summary>
	/// Holding a press on the form for 5 seconds toggles the maintenance button; releasing earlier
	/// stops the timer before it fires.
	/// </summary>
	private void NewMainWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		timer.Interval = 5000;
		timer.Tick += new EventHandler(Timer_Tick);
		timer.Enabled = true;
	}

	private void Timer_Tick(object Sender, EventArgs e)
	{
		if(timer.Enabled)
		{
			timer.Enabled = false;
			if(MaintenanceButton.Visible)
				MaintenanceButton.Visible = false;
			else                     
				MaintenanceButton.Visible = true;
		}
	}

	private void NewMainWindow_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		timer.Enabled = false;
	}

	private void button1_Click(object sender, System.EventArgs e)
	{
		if (tryLockSerialCommand()) 
		{
			try 
			{
				OpenHiddenPage();
			} 
			finally 
			{
				releaseSerialCommand();
			}
		}
	}

	#region Windows Form Designer generated code

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label label1;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
	private System.Windows.Forms.Button __buttonRT;
	private System.Windows.Forms.Label activitiesTabLabel;
	private System.Windows.Forms.Button __buttonLT;
	private System.Windows.Forms.Button __buttonLB;
	private System.Windows.Forms.Button __buttonRB;
	private System.Windows.Forms.Button __realtimeButton;
	private System.Windows.Forms.Button __dailyCheckButton;
	private System.Windows.Forms.Button __fitTestButton;
	private System.Windows.Forms.Button __administrationButton;
	private System.Windows.Forms.Button __setupButton;
	private System.Windows.Forms.Label DateTimelabel;
	private System.Windows.Forms.Button ExitButton;
	private System.Windows.Forms.Panel FirstScreenPanel;
	private System.Windows.Forms.Button ARTSButton;
	private System.Windows.Forms.Button RTSButton;
	private System.Windows.Forms.Panel ARTSPanel;
	private System.Windows.Forms.Label ExitMsgLabel;
	private System.Windows.Forms.Label ModeLlabel;
	private System.Windows.Forms.Button ARTSExitButton;
	private System.Windows.Forms.Label PCConnectLabel;
	private System.Windows.Forms.ListBox listBox1;
	private System.Windows.Forms.Button MaintenanceButton;
	private System.Windows.Forms.Button __fitcheckButton;
	private System.Windows.Forms.PictureBox _logoPictureBox;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewMainWindow));
		this.__buttonRT = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
		this.activitiesTabLabel = new System.Windows.Forms.Label();
		this.__buttonLT = new System.Windows.Forms.Button();
		this.__buttonLB = new System.Windows.Forms.Button();
		this.__buttonRB = new System.Windows.Forms.Button();
		this.__realtimeButton = new System.Windows.Forms.Button();
		this.__dailyCheckButton = new System.Windows.Forms.Button();
		this.__fitTestButton = new System.Windows.Forms.Button();
		this.__administrationButton = new System.Windows.Forms.Button();
		this.__setupButton = new System.Windows.Forms.Button();
		this.DateTimelabel = new System.Windows.Forms.Label();
		this.ExitButton = new System.Windows.Forms.Button();
		this.FirstScreenPanel = new System.Windows.Forms.Panel();
		this.ARTSButton = new System.Windows.Forms.Button();
		this.RTSButton = new System.Windows.Forms.Button();
		this.ARTSPanel = new System.Windows.Forms.Panel();
		this.PCConnectLabel = new System.Windows.Forms.Label();
		this.ExitMsgLabel = new System.Windows.Forms.Label();
		this.ModeLlabel = new System.Windows.Forms.Label();
		this.ARTSExitButton = new System.Windows.Forms.Button();
		this.listBox1 = new System.Windows.Forms.ListBox();
		this.MaintenanceButton = new System.Windows.Forms.Button();
		this.__fitcheckButton = new System.Windows.Forms.Button();
		this._logoPictureBox = new System.Windows.Forms.PictureBox();
		this.FirstScreenPanel.SuspendLayout();
		this.ARTSPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// __buttonRT
		// 
		this.__buttonRT.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__buttonRT.Location = new System.Drawing.Point(768, 24);
		this.__buttonRT.Name = "__buttonRT";
		this.__buttonRT.Size = new System.Drawing.Size(32, 32);
		this.__buttonRT.TabIndex = 20;
		this.__buttonRT.Tag = "MFHiddenButton";
		this.__buttonRT.Text = "button1";
		this.__buttonRT.Click += new System.EventHandler(this.buttonRT_Click);
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(0, 0);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(100, 20);
		this.label1.Text = "label1";
		// 
		// activitiesTabLabel
		// 
		this.activitiesTabLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
		this.activitiesTabLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
		this.activitiesTabLabel.ForeColor = System.Drawing.Color.White;
		this.activitiesTabLabel.Location = new System.Drawing.Point(0, 0);
		this.activitiesTabLabel.Name = "activitiesTabLabel";
		this.activitiesTabLabel.Size = new System.Drawing.Size(800, 24);
		this.activitiesTabLabel.Text = "No Database Selected";
		this.activitiesTabLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// __buttonLT
		// 
		this.__buttonLT.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__buttonLT.Location = new System.Drawing.Point(0, 24);
		this.__buttonLT.Name = "__buttonLT";
		this.__buttonLT.Size = new System.Drawing.Size(32, 32);
		this.__buttonLT.TabIndex = 20;
		this.__buttonLT.Tag = "MFHiddenButton";
		this.__buttonLT.Text = "button1";
		// 
		// __buttonLB
		// 
		this.__buttonLB.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__buttonLB.Location = new System.Drawing.Point(0, 448);
		this.__buttonLB.Name = "__buttonLB";
		this.__buttonLB.Size = new System.Drawing.Size(32, 32);
		this.__buttonLB.TabIndex = 20;
		this.__buttonLB.Tag = "MFHiddenButton";
		this.__buttonLB.Text = "button1";
		// 
		// __buttonRB
		// 
		this.__buttonRB.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__buttonRB.Location = new System.Drawing.Point(768, 448);
		this.__buttonRB.Name = "__buttonRB";
		this.__buttonRB.Size = new System.Drawing.Size(32, 32);
		this.__buttonRB.TabIndex = 20;
		this.__buttonRB.Tag = "MFHiddenButton";
		this.__buttonRB.Text = "button2";
		// 
		// __realtimeButton
		// 
		this.__realtimeButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__realtimeButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
		this.__realtimeButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.__realtimeButton.Location = new System.Drawing.Point(580, 117);
		this.__realtimeButton.Name = "__realtimeButton";
		this.__realtimeButton.Size = new System.Drawing.Size(160, 160);
		this.__realtimeButton.TabIndex = 20;
		this.__realtimeButton.TabStop = false;
		this.__realtimeButton.Tag = "MFButton";
		this.__realtimeButton.Text = "Realtime";
		// 
		// __dailyCheckButton
		// 
		this.__dailyCheckButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__dailyCheckButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
		this.__dailyCheckButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.__dailyCheckButton.Location = new System.Drawing.Point(320, 117);
		this.__dailyCheckButton.Name = "__dailyCheckButton";
		this.__dailyCheckButton.Size = new System.Drawing.Size(160, 160);
		this.__dailyCheckButton.TabIndex = 20;
		this.__dailyCheckButton.TabStop = false;
		this.__dailyCheckButton.Tag = "MFButton";
		this.__dailyCheckButton.Text = "Daily Check";
		// 
		// __fitTestButton
		// 
		this.__fitTestButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__fitTestButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
		this.__fitTestButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.__fitTestButton.Location = new System.Drawing.Point(60, 117);
		this.__fitTestButton.Name = "__fitTestButton";
		this.__fitTestButton.Size = new System.Drawing.Size(160, 160);
		this.__fitTestButton.TabIndex = 20;
		this.__fitTestButton.TabStop = false;
		this.__fitTestButton.Tag = "MFButton";
		this.__fitTestButton.Text = "Fit Test";
		// 
		// __administrationButton
		// 
		this.__administrationButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__administrationButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
		this.__administrationButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.__administrationButton.Location = new System.Drawing.Point(60, 296);
		this.__administrationButton.Name = "__administrationButton";
		this.__administrationButton.Size = new System.Drawing.Size(160, 160);
		this.__administrationButton.TabIndex = 20;
		this.__administrationButton.TabStop = false;
		this.__administrationButton.Tag = "MFButton";
		this.__administrationButton.Text = "Administration";
		// 
		// __setupButton
		// 
		this.__setupButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__setupButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
		this.__setupButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.__setupButton.Location = new System.Drawing.Point(320, 296);
		this.__setupButton.Name = "__setupButton";
		this.__setupButton.Size = new System.Drawing.Size(160, 160);
		this.__setupButton.TabIndex = 20;
		this.__setupButton.TabStop = false;
		this.__setupButton.Tag = "MFButton";
		this.__setupButton.Text = "Setup";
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
		// ExitButton
		// 
		this.ExitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
		this.ExitButton.Location = new System.Drawing.Point(590, 353);
		this.ExitButton.Name = "ExitButton";
		this.ExitButton.Size = new System.Drawing.Size(150, 56);
		this.ExitButton.TabIndex = 22;
		this.ExitButton.Text = "Exit";
		this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
		// 
		// FirstScreenPanel
		// 
		this.FirstScreenPanel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.FirstScreenPanel.Controls.Add(this.ARTSButton);
		this.FirstScreenPanel.Controls.Add(this.RTSButton);
		this.FirstScreenPanel.Location = new System.Drawing.Point(0, 312);
		this.FirstScreenPanel.Name = "FirstScreenPanel";
		this.FirstScreenPanel.Size = new System.Drawing.Size(151, 190);
		this.FirstScreenPanel.Visible = false;
		// 
		// ARTSButton
		// 
		this.ARTSButton.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular);
		this.ARTSButton.Location = new System.Drawing.Point(290, 270);
		this.ARTSButton.Name = "ARTSButton";
		this.ARTSButton.Size = new System.Drawing.Size(220, 63);
		this.ARTSButton.TabIndex = 8;
		this.ARTSButton.Text = "ARTS";
		this.ARTSButton.Click += new System.EventHandler(this.ARTSButton_Click);
		// 
		// RTSButton
		// 
		this.RTSButton.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular);
		this.RTSButton.Location = new System.Drawing.Point(290, 145);
		this.RTSButton.Name = "RTSButton";
		this.RTSButton.Size = new System.Drawing.Size(220, 63);
		this.RTSButton.TabIndex = 7;
		this.RTSButton.Text = "RTS";
		this.RTSButton.Click += new System.EventHandler(this.RTSButton_Click_1);
		// 
		// ARTSPanel
		// 
		this.ARTSPanel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.ARTSPanel.Controls.Add(this.PCConnectLabel);
		this.ARTSPanel.Controls.Add(this.ExitMsgLabel);
		this.ARTSPanel.Controls.Add(this.ModeLlabel);
		this.ARTSPanel.Controls.Add(this.ARTSExitButton);
		this.ARTSPanel.Location = new System.Drawing.Point(176, 312);
		this.ARTSPanel.Name = "ARTSPanel";
		this.ARTSPanel.Size = new System.Drawing.Size(168, 184);
		this.ARTSPanel.Visible = false;
		// 
		// PCConnectLabel
		// 
		this.PCConnectLabel.Font = new System.Drawing.Font("Segoe UI", 28F, System.Drawing.FontStyle.Regular);
		this.PCConnectLabel.ForeColor = System.Drawing.Color.White;
		this.PCConnectLabel.Location = new System.Drawing.Point(13, 288);
		this.PCConnectLabel.Name = "PCConnectLabel";
		this.PCConnectLabel.Size = new System.Drawing.Size(772, 49);
		this.PCConnectLabel.Text = "Connected to PC";
		this.PCConnectLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// ExitMsgLabel
		// 
		this.ExitMsgLabel.Font = new System.Drawing.Font("Segoe UI", 28F, System.Drawing.FontStyle.Regular);
		this.ExitMsgLabel.ForeColor = System.Drawing.Color.White;
		this.ExitMsgLabel.Location = new System.Drawing.Point(4, 199);
		this.ExitMsgLabel.Name = "ExitMsgLabel";
		this.ExitMsgLabel.Size = new System.Drawing.Size(796, 53);
		this.ExitMsgLabel.Text = "Press [EXIT] to Return to Main Menu";
		this.ExitMsgLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// ModeLlabel
		// 
		this.ModeLlabel.Font = new System.Drawing.Font("Segoe UI", 36F, System.Drawing.FontStyle.Regular);
		this.ModeLlabel.ForeColor = System.Drawing.Color.White;
		this.ModeLlabel.Location = new System.Drawing.Point(3, 124);
		this.ModeLlabel.Name = "ModeLlabel";
		this.ModeLlabel.Size = new System.Drawing.Size(794, 72);
		this.ModeLlabel.Text = "ARTS MODE";
		this.ModeLlabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// ARTSExitButton
		// 
		this.ARTSExitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
		this.ARTSExitButton.Location = new System.Drawing.Point(612, 391);
		this.ARTSExitButton.Name = "ARTSExitButton";
		this.ARTSExitButton.Size = new System.Drawing.Size(150, 56);
		this.ARTSExitButton.TabIndex = 23;
		this.ARTSExitButton.Text = "Exit";
		this.ARTSExitButton.Click += new System.EventHandler(this.ARTSExitButton_Click);
		// 
		// listBox1
		// 
		this.listBox1.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.listBox1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
		this.listBox1.ForeColor = System.Drawing.Color.White;
		this.listBox1.Location = new System.Drawing.Point(537, 260);
		this.listBox1.Name = "listBox1";
		this.listBox1.Size = new System.Drawing.Size(239, 86);
		this.listBox1.TabIndex = 25;
		this.listBox1.Visible = false;
		// 
		// MaintenanceButton
		// 
		this.MaintenanceButton.Location = new System.Drawing.Point(666, 24);
		this.MaintenanceButton.Name = "MaintenanceButton";
		this.MaintenanceButton.Size = new System.Drawing.Size(96, 30);
		this.MaintenanceButton.TabIndex = 30;
		this.MaintenanceButton.Text = "Maintenance";
		this.MaintenanceButton.Visible = false;
		this.MaintenanceButton.Click += new System.EventHandler(this.button1_Click);
		// 
		// __fitcheckButton
		// 
		this.__fitcheckButton.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.__fitcheckButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
		this.__fitcheckButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.__fitcheckButton.Location = new System.Drawing.Point(580, 296);
		this.__fitcheckButton.Name = "__fitcheckButton";
		this.__fitcheckButton.Size = new System.Drawing.Size(160, 160);
		this.__fitcheckButton.TabIndex = 35;
		this.__fitcheckButton.TabStop = false;
		this.__fitcheckButton.Tag = "MFButton";
		this.__fitcheckButton.Text = "Fit Check";
		// 
		// _logoPictureBox
		// 
		this._logoPictureBox.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this._logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_logoPictureBox.Image")));
		this._logoPictureBox.Location = new System.Drawing.Point(265, 38);
		this._logoPictureBox.Name = "_logoPictureBox";
		this._logoPictureBox.Size = new System.Drawing.Size(271, 52);
		this._logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		// 
		// NewMainWindow
		// 
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.AutoScroll = true;
		this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
		this.ClientSize = new System.Drawing.Size(640, 480);
		this.ControlBox = false;
		this.Controls.Add(this._logoPictureBox);
		this.Controls.Add(this.__fitcheckButton);
		this.Controls.Add(this.MaintenanceButton);
		this.Controls.Add(this.listBox1);
		this.Controls.Add(this.ARTSPanel);
		this.Controls.Add(this.FirstScreenPanel);
		this.Controls.Add(this.ExitButton);
		this.Controls.Add(this.DateTimelabel);
		this.Controls.Add(this.__setupButton);
		this.Controls.Add(this.__administrationButton);
		this.Controls.Add(this.__realtimeButton);
		this.Controls.Add(this.__dailyCheckButton);
		this.Controls.Add(this.__fitTestButton);
		this.Controls.Add(this.__buttonRB);
		this.Controls.Add(this.__buttonLB);
		this.Controls.Add(this.__buttonLT);
		this.Controls.Add(this.activitiesTabLabel);
		this.Controls.Add(this.__buttonRT);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "NewMainWindow";
		this.Text = "MainWindow";
		this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NewMainWindow_MouseUp);
		this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NewMainWindow_MouseDown);
		this.FirstScreenPanel.ResumeLayout(false);
		this.ARTSPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion
}
}
