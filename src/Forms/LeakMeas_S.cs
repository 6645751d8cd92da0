/*
 * Runs a single-exercise fit check. Start builds a one-exercise Protocol from the FitCheckSettings
 * times, appends it to the selected database, fills the AppStatus selections and starts a
 * ProtocolTask whose events drive the screen. Progress ticks fill the ambient and mask labels and
 * work out a live fit factor and leak percentage. ExerciseDidFinish writes the final values, and
 * ProtocolDidFinish judges pass or fail from those labels, restores the buttons, releases the
 * nebulizer and removes the temporary protocol. LocalId "1041" picks the pass-level text box
 * layout; any other value picks the respirator combo layout. Stop opens a TestStop form that calls
 * back through the IStopFormOwner methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Forms.Activities;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using InputPanel = MaskFit.Models.InputPanel;
using Math = System.Math;


namespace MaskFit.Forms {
	public class LeakMeas_S : Form, IStopFormOwner {
		private const int x0 = 100;
		private const int x1 = 700;
		private int _selectedIndex = -1;
		
		const int GraphDot = 3;
		
		private Stopwatch _stopwatch = new Stopwatch();

		MaskFit.Models.Settings.ValidationCheckSettings AF9Model = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings;	
		
		const int TimerUpdateMilliSec			= 1000;
		/// <summary>
		/// Set to false by the back button. While true, the realtime tick handler ignores progress.
		/// </summary>
		private bool _restarting;				// state of whether restarting or not
		/// <summary>
		/// Set to true at the end of Load and false by the back button. The realtime tick handler
		/// only updates labels while this is true.
		/// </summary>
		private bool _isstart;

		private MFRoundedButton settingButton;
		private RealtimeTask _realtimeTask;
		private RealtimeTask.Test _currentTest;
		private FitTest _lastestFitTestResult;
		private BuzzerTask _buzzerTask;
		/// <summary>
		/// A new ProtocolTask is created for each Start and set to null at the end of
		/// ProtocolDidFinish, so handlers that run outside a test cannot use it.
		/// </summary>
		private ProtocolTask _protocolTask;
		private List<Respirator> _selectedRespiratorList;
		private Respirator _selectedRespirator;
		/// <summary>
		/// Non-null only while the stop confirmation form is open. Every handler that ends or
		/// advances the test closes it and clears it, so a stale dialog cannot outlive its test.
		/// </summary>
		private TestStop _stopForm;
		/// <summary>
		/// Set to true on Start and false once the stop button has stopped the task.
		/// ProtocolDidFinish skips its fit factor recalculation and overall evaluation when this is
		/// false.
		/// </summary>
		private bool _isTesting;
		/// <summary>
		/// Scratch values for the progress tick. Both are reset to zero on every tick and only
		/// filled during phase 4.
		/// </summary>
		private double FFactor=0;
		private double  Leak=0;
		/// <summary>
		/// Set to true when Start reset the nebulizer. ProtocolDidFinish and the stop button then
		/// call Set exactly once and clear the flag, so a test that never reset the nebulizer does
		/// not release it.
		/// </summary>
		private bool TaskStop=false;
		
		private Globals globals = new Globals();		
		/// <summary>
		/// A single instance reused for every run. Start overwrites all its fields and appends it
		/// to Protocol_Data, and ProtocolDidFinish removes the last entry again.
		/// </summary>
		private Protocol FitCheckProtocol = new Protocol();
		
		public LeakMeas_S() {
			InitializeComponent();
		}
		
		//Load
		private void LeakMeas_S_Load(object sender, EventArgs e)
		{
			label2.Text 		= MaskFit.Properties.Resources.FitFactor;		   
			warningsLabel.Text 	= "";
			label5.Text 		= MaskFit.Properties.Resources.AmbientSample;     
			label6.Text 		= MaskFit.Properties.Resources.MaskSample;        
			label7.Text 		= MaskFit.Properties.Resources.LeakRate;	        
			label11.Text 		= MaskFit.Properties.Resources.Percent;	      
			label1.Text 		= "";											
			label12.Text 		= MaskFit.Properties.Resources.UNIT_Second;		
			label13.Text 		= MaskFit.Properties.Resources.PRNL_PassLevel;
			
			Models.Database.Database currDatabase = MaskFit.Models.AppStatus.Current.SelectedDatabase;
			// Every layout other than LocalId "1041" puts the database name in the title and hides
			// the leak rate row, leaving the fit factor as the only result shown.
			if (MaskFit.Models.AppStatus.Current.LocalId != "1041") {
				activitiesTabLabel.Text = MaskFit.Properties.Resources.Title_FitCheck + "(" + currDatabase.DatabaseName + ")";
				label7.Visible = false;		//Leak rate
				label11.Visible = false;	//%
				LeakLabel.Visible = false;	//Leak Value
			}
			
			checkBox1.Text 		= MaskFit.Properties.Resources.N95Enabled;
			
			backButton.Text		= MaskFit.Properties.Resources.BTN_Back;
			backButton.BackColor = Globals.ButtonDefaultBackColor;
			backButton.ForeColor = Globals.ButtonDefaultForeColor;
			backButton.Click   += __backButton_Click;
			
			startButton.Text 	= MaskFit.Properties.Resources.BTN_Start;
			startButton.BackColor = Globals.ButtonDefaultBackColor;
			startButton.ForeColor = Globals.ButtonDefaultForeColor;
			startButton.Click   += __startButton_Click;
			
			_SettingButton.Text		= MaskFit.Properties.Resources.BTN_Settings;
			settingButton = new MFRoundedButton(_SettingButton, true);
			settingButton.Click += __SettingButton_Click;
			
			Settings p = Settings.Instance;										//MaskFit.Models.Settings.Settings
			if (MaskFit.Models.AppStatus.Current.LocalId != "1041") {
				respiratorListComboBox.Visible = true;
				textBox1.Visible = false;
				label13.Text = MaskFit.Properties.Resources.RespiratorList;
				checkBox1.Visible = false;
				label3.Visible = false;
			} else {
				respiratorListComboBox.Visible = false;
				textBox1.Visible = true;
				label13.Text = MaskFit.Properties.Resources.PRNL_PassLevel;
				checkBox1.Visible = true;
				label3.Visible = true;
				// The "##.0" format always keeps one decimal but drops a leading zero, so "95"
				// shows as "95.0" and "0.5" as ".5". double.Parse throws FormatException if
				// PassLevel is not numeric.
				textBox1.Text = double.Parse(p.FitCheckSettings.PassLevel).ToString("##.0");
			}
			
			LeakLabel.Text 		= "";
			FFLabel.Text 		= "";
			ASLabel.Text 		= "";		
			MSLabel.Text 		= "";
			TimeLabel.Text 		= "";
			TaskLabel.Text 		= "";
			
			// This is the same colour as the form background, and SendToBack puts it behind the
			// other controls, so the empty result label is invisible until ProtocolDidFinish
			// colours it.
			ResultLabel.BackColor = Color.FromArgb(0,21,58);
			ResultLabel.Text 	= "";
			
			ResultLabel.SendToBack();
			
			progressBar1.Visible = false;																// hide the progress bar
			AppStatus status = AppStatus.Current;
			// Checked before setItems, which reads the database's respirator list.
			if (status.SelectedDatabase == null) {
				throw new ArgumentException("SelectedDatabase == null");
			}
			if (MaskFit.Models.AppStatus.Current.LocalId != "1041") {
				setItems(status.SelectedDatabase);
				updateSelectedState();
			}
			
			_isstart = true;
			FormUtils.setDisplayStartTime();

			inputPanel1.Enabled = false;
			InputPanel ip = new InputPanel();
			ip.SetInputPanel(20,180);
		}
		/// <summary>
		/// Binds the combo to a sorted copy of the respirators with a blank entry at index 0. The
		/// display text comes from DisplayName.
		/// </summary>
		private void setItems(Models.Database.Database currDatabase) {		// only reads Database (passed in)
			respiratorListComboBox.DataSource = createDataSource(currDatabase.Respirator_Data);
			respiratorListComboBox.ValueMember = "DisplayName";
			
		}
		private void updateSelectedState() {
			if(_selectedIndex >= 0){
			}
		}

		/// <summary>
		/// Combo index 0 is the blank entry and maps to no respirator. Indices 1..Count map to a
		/// real entry, because the combo holds Count+1 items. The combo is sorted but the database
		/// list is not, so the entry is found by matching DisplayName. For example, with database
		/// order [B, A, C] and the combo showing [blank, A, B, C], index 2 matches "B" at database
		/// position 0. With duplicate names the first match in database order wins. If nothing
		/// matches, the first database entry is used.
		/// </summary>
		private void respiratorListComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			int index = respiratorListComboBox.SelectedIndex;
			Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
			if (index > 0 && index <= currDatabase.Respirator_Data.Count) {
				Respirator respirator = currDatabase.Respirator_Data[0];
				for (int i = 0; i < currDatabase.Respirator_Data.Count; i++) {
					if (respiratorListComboBox.Text == currDatabase.Respirator_Data[i].DisplayName) {
						respirator = currDatabase.Respirator_Data[i];
						break;
					}
				}
				_selectedRespirator = respirator;
			}else{
				_selectedRespirator = null;
			}

			// The list always holds exactly one element, which is the current selection and may be
			// null.
			_selectedRespiratorList = filter();
			GC.Collect();
		}
		
		//according to the settings, select the respirator which will be used in the testing
		private List<Respirator> filter() {
			// Respirator
			_selectedRespiratorList = new List<Respirator>();
			_selectedRespiratorList.Add(_selectedRespirator);
			
			return _selectedRespiratorList;
		}
		
		/// <summary>
		/// Sorts by DisplayName into a new list, so the database's own list keeps its order, then
		/// inserts an empty Respirator at the front. For example, [C, A] becomes [blank, A, C],
		/// which lets index 0 act as the "none selected" choice in the SelectedIndexChanged
		/// handler.
		/// </summary>
		private List<Respirator> createDataSource(List<Respirator> respiratorData) {
			IOrderedEnumerable<Respirator> respirators = from rec in respiratorData orderby rec.DisplayName select rec;
			List<Respirator> result = new List<Respirator>(respirators);
			result.Insert(0, new Respirator());	// no mask
			return result;
		}
		
		/// <summary>
		/// Clears the shared AppStatus selections that Start filled, so the next activity does not
		/// inherit this run's person, respirator or protocol. Clearing _isstart makes late realtime
		/// ticks a no-op.
		/// </summary>
		private void __backButton_Click(object sender, System.EventArgs e) {
			_restarting = false;
			_isstart = false;
			AppStatus Status=AppStatus.Current;
			//清除全局共用元素,针对下个测试项目
			Status.SelectedPeople = null;
			Status.SelectedRespirator = null;
			Status.MaskSize = null;
			Status.SelectedProtocol = null;
			Status.Operator = null;
			Status.DueDate = null;
			this.Close();
		}
		
		private void __startButton_Click(object sender, System.EventArgs e) {
			// The button's text is the only start/stop state. Each branch compares it with the
			// resource strings, so both the text and the resources must stay in step with the
			// code.
			if(startButton.Text == MaskFit.Properties.Resources.BTN_Start){				//start
				//to start, must have selected a valid respirator
				if(respiratorListComboBox.Visible && _selectedRespirator == null)
					return;
				
				// From here the UI is locked: back and settings are disabled until
				// ProtocolDidFinish or ExerciseDidAbort re-enables them.
				startButton.Text 		= MaskFit.Properties.Resources.BTN_Stop;
				startButton.Refresh();
				ResultLabel.BackColor = Color.FromArgb(0,21,58);
				ResultLabel.Text 	= "";
				ResultLabel.SendToBack();				
				progressBar1.Visible 	= false;
				backButton.Enabled = false;
				backButton.Invalidate();
				settingButton.Enabled = false;
				settingButton.Invalidate();
				
				ASLabel.Text 			= "";				
    			MSLabel.Text 			= "";
				LeakLabel.Text 			= "";
				FFLabel.Text 			= "";						
				progressBar1.Visible 	= true;
				
				AppStatus status 			= AppStatus.Current;		// AppStatus object
				Models.Database.Database currTestDatabase 	= status.SelectedDatabase;	// Database object
				Settings settings 			= Settings.Instance;
				
				// Uses the first person in the database as the subject. People_Data must not be
				// empty, or indexing throws ArgumentOutOfRangeException.
				status.SelectedPeople 		= currTestDatabase.People_Data[0];
				//创建规程
				FitCheckProtocol.ProtocolName = "Fit Check";
				FitCheckProtocol.Model = "1234";
				// Each phase time is parsed from settings text with int.Parse, which throws
				// FormatException on non-integer strings.
				FitCheckProtocol.AmbientPurge = int.Parse(settings.FitCheckSettings.APTime);
				FitCheckProtocol.AmbientSample = int.Parse(settings.FitCheckSettings.ASTime);
				FitCheckProtocol.MaskPurge = int.Parse(settings.FitCheckSettings.MPTime);
				// Only exercise 1 is defined. Exercises 2 to 12 are left blank with zero sample
				// time and no exclusion.
				FitCheckProtocol.Exercise1 = "Fit Check";
				FitCheckProtocol.MaskSample1 = int.Parse(settings.FitCheckSettings.MSTime);
				FitCheckProtocol.Exclude1 = false;
				FitCheckProtocol.Exercise2 = "";
				FitCheckProtocol.MaskSample2 = 0;
				FitCheckProtocol.Exclude2 = false;
				FitCheckProtocol.Exercise3 = "";
				FitCheckProtocol.MaskSample3 = 0;
				FitCheckProtocol.Exclude3 = false;
				FitCheckProtocol.Exercise4 = "";
				FitCheckProtocol.MaskSample4 = 0;
				FitCheckProtocol.Exclude4 = false;
				FitCheckProtocol.Exercise5 = "";
				FitCheckProtocol.MaskSample5 = 0;
				FitCheckProtocol.Exclude5 = false;
				FitCheckProtocol.Exercise6 = "";
				FitCheckProtocol.MaskSample6 = 0;
				FitCheckProtocol.Exclude6 = false;			
				FitCheckProtocol.Exercise7 = "";
				FitCheckProtocol.MaskSample7 = 0;
				FitCheckProtocol.Exclude7 = false;
				FitCheckProtocol.Exercise8 = "";
				FitCheckProtocol.MaskSample8 = 0;
				FitCheckProtocol.Exclude8 = false;
				FitCheckProtocol.Exercise9 = "";
				FitCheckProtocol.MaskSample9 = 0;
				FitCheckProtocol.Exclude9 = false;
				FitCheckProtocol.Exercise10 = "";
				FitCheckProtocol.MaskSample10 = 0;
				FitCheckProtocol.Exclude10 = false;
				FitCheckProtocol.Exercise11 = "";
				FitCheckProtocol.MaskSample11 = 0;
				FitCheckProtocol.Exclude11 = false;
				FitCheckProtocol.Exercise12 = "";
				FitCheckProtocol.MaskSample12 = 0;
				FitCheckProtocol.Exclude12 = false;
				FitCheckProtocol.Period = 12;
				FitCheckProtocol.EndOnExFitFactorFail = false;
				FitCheckProtocol.Algorithm = 2;
				
				// The protocol is appended and then selected as the list's last element.
				// ProtocolDidFinish removes it again with RemoveAt(Count-1), so nothing else may
				// be appended to Protocol_Data while the test runs.
				currTestDatabase.Protocol_Data.Add(FitCheckProtocol);
				status.SelectedProtocol 	= currTestDatabase.Protocol_Data[currTestDatabase.Protocol_Data.Count-1];
				status.Operator 			= "";
				// The due date is one year after today, written in the configured date format.
				status.DueDate = DateTime.Today.AddDays(365).Date.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat));
				
				// The combo layout uses the respirator picked in the list. The text box layout
				// always tests the database's first respirator, with its Class set from the N95
				// checkbox.
				if(respiratorListComboBox.Visible)
				{
					status.SelectedRespirator 	= _selectedRespirator;
				}
				else{
					status.SelectedRespirator = currTestDatabase.Respirator_Data[0];
					status.SelectedRespirator.FitFactorPassLevel 	= status.SelectedRespirator.FitFactorPassLevel;
					if (checkBox1.Checked){
						status.SelectedRespirator.Class = true;
					}else{
						status.SelectedRespirator.Class = false;
					}
				}
				
				// Handlers are attached to a fresh task on every Start. Because the old task is
				// dropped at finish, handlers do not pile up on one instance.
				_protocolTask = new ProtocolTask(AppStatus.Current);
				_protocolTask.ProtocolWillStart	+= protocolTask_ProtocolWillStart;
				_protocolTask.ProtocolDidFinish	+= protocolTask_ProtocolDidFinish;
				_protocolTask.ExerciseWillStart	+= protocolTask_ExerciseWillStart;
				_protocolTask.ExerciseDidRecalc	+= protocolTask_ExerciseDidRecalc;
				_protocolTask.ExerciseDidAbort	+= protocolTask_ExerciseDidAbort;
				_protocolTask.ExerciseDidFinish	+= protocolTask_ExerciseDidFinish;
				_protocolTask.ProgressTask.WillStart += protocolTaskProgress_WillStart;
				_protocolTask.ProgressTask.ProgressTick += protocolTaskProgress_ProgressTick;
				
				_isTesting = true;
				
				GlobalSettings globalData = Settings.Instance.GlobalSettings;
				// When the generator is on, the nebulizer is reset before the protocol starts, and
				// TaskStop remembers that it must be released later.
				if(globalData.GeneratorON)
				{
					NebulizerTask task = NebulizerTask.Instance; 
					task.Reset(true);
					TaskStop = true;
				}
				_protocolTask.Start();
			}else if(startButton.Text == MaskFit.Properties.Resources.BTN_Stop){		//stop
				startButton.Text 		= MaskFit.Properties.Resources.BTN_Stop;
				startButton.Refresh();
				_stopForm = new TestStop(this);
				_stopForm.InfoText = AppStatus.Current.GetTestInfo();
				_stopForm.Show();
			}
		}
		
		#region SettingButton
		/// <summary>
		/// Shows the settings dialog modally, then re-reads PassLevel so the text box reflects any
		/// change, using the same "##.0" format as Load.
		/// </summary>
		private void __SettingButton_Click(object sender, EventArgs e) {
			FitCheck_Setup x = new FitCheck_Setup();
			x.TopMost = true;
			x.Top = 50;
			x.Left = 150;
			x.ShowDialog();
			Settings p = Settings.Instance;
			textBox1.Text = double.Parse(p.FitCheckSettings.PassLevel).ToString("##.0");
		}
		#endregion
		
		#region BuzzerTask
		// used to beep
		private void buzz(params int[] periods) {
			if(_buzzerTask != null)
				_buzzerTask.Wait();
			
			_buzzerTask = new BuzzerTask();
			_buzzerTask.SetPeriods(periods);
			_buzzerTask.Start();
		}
		#endregion
		
		#region RealtimeTask
		private void realtimeTask_WillStart(object sender, RealtimeWillStartEventArgs e) {
		}

		private void realtimeTask_TestWillStart(object sender, RealtimeTestWillStartEventArgs e) {
		}
		
		private void realtimeTask_TestDidFinish(object sender, RealtimeTestDidFinishEventArgs e) {
		}
		
		private void realtimeTask_ProgressWillStart(object sender, ProgressWillStartEventArgs e) {
			progressBar1.Minimum = 0;
			progressBar1.Maximum = e.Maximum;
			progressBar1.Value = 0;
			
			string text = CommandTask.GetPhaseLabel(e.Phase);
		}
		
		private void realtimeTask_ProgressTick(object sender, ProgressTickEventArgs e) {
			if(_restarting || !_isstart){
				return;
			}else{
				progressBar1.Value = e.Value;
				
				TimeLabel.Text = (e.Maximum - e.Value).ToString("###0.0");				//progress limit - time. shows only seconds. only for the left of the bar
				switch(_realtimeTask.GetTest()){
					case RealtimeTask.Test.FitFactor:
						int phase = e.Phase; //新的测试规程是顺序排序的，不是分组排序的
						switch(phase){
							case RealtimeTask.FFPhase.AmbientPurge:		//第一相位，环境清洗段
								TaskLabel.Text = MaskFit.Properties.Resources.AmbientPurge;
								if (e.Concentration < 1.0)
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
									break;
							
							case RealtimeTask.FFPhase.AmbientOne:		//第二相位，环境取样1段 Phase == 2
								TaskLabel.Text = MaskFit.Properties.Resources.Ambient;
								if (e.Concentration < 1.0)
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);							
								break;
	
							case RealtimeTask.FFPhase.MaskPurge:		//第三相位，面罩清洗段
								TaskLabel.Text = MaskFit.Properties.Resources.MaskPurge;
								if (e.AmbientConcentration < 1.0)
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.AmbientConcentration);
								else
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.AmbientConcentration);
								
								if (e.Concentration < 1.0)
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								_realtimeTask.ResetSampler();	//还是需要，这是采样周期控制机制
								break;
							
							case RealtimeTask.FFPhase.MaskSample:		//第四相位，面罩抽样段
								TaskLabel.Text = MaskFit.Properties.Resources.MaskSample;
								if (e.Concentration < 1.0)
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
							
								if (e.FitFactor < 1.0)
									{
										if (checkBox1.Checked)
											LeakLabel.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), true, false);
										else
											LeakLabel.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), false, false);
							
									}
									else
									{
										if(checkBox1.Checked)
											LeakLabel.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), true, false);
										else
											LeakLabel.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), false, false);
										
									}
								
								_realtimeTask.ResetSampler();	//还是需要，这是采样周期控制机制
							
								break;
						}
						break;
					
					case RealtimeTask.Test.AmbientParticle:
						int phase1 = e.Phase;
						switch(phase1){
							case RealtimeTask.APPhase.AmbientPurge:
								MSLabel.Text = "-";
								if (e.Concentration < 1.0)
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
									_realtimeTask.ResetSampler();
								break;
								
							case RealtimeTask.APPhase.AmbientSample:
								if (e.Concentration < 1.0)
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
									
								_realtimeTask.ResetSampler();
								break;
						}
						break;
					
					case RealtimeTask.Test.RealtimeParticle:
						int phase2 = e.Phase;
						switch(phase2){
							case RealtimeTask.RTPPhase.MaskPurge:			//面罩清洗段
								ASLabel.Text = "-";

								if (e.Concentration < 1.0)
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
								else
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
							
								_realtimeTask.ResetSampler();
								break;
							
							case RealtimeTask.RTPPhase.MaskSample:			//面罩抽样段
								if (e.Concentration < 1.0)
								{
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
									LeakLabel.Text = Concentration.NormalFormat(Math.Ceiling(e.Concentration));
								}
								else
								{
									MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
									LeakLabel.Text = Concentration.NormalFormat(Math.Ceiling(e.Concentration));
								}

								_realtimeTask.ResetSampler();
								break;
						}
						break;
				}			
				long cur = _stopwatch.ElapsedMilliseconds / 1000;
			}
			setupForWarning(e.WarnsHighAmbientConcentration, e.IsSerialComanndErrors);
		}
		
		/// <summary>
		/// Rebuilds the warning text from scratch on every tick. It adds the high-concentration
		/// message first, then one message for each true flag, taken from FCommandWarnsMessage at
		/// the same index, each followed by "; ". For example, flags [false, true] give only
		/// message 1. FCommandWarnsMessage must have at least as many entries as there are flags.
		/// The label is shown only when some text was added.
		/// </summary>
		private void setupForWarning(bool isHighConcWarning, bool[] isSerialCommandWarns){
			warningsLabel.Text = "";
			if(isHighConcWarning){
				warningsLabel.Text = MaskFit.Properties.Resources.TEXT_HighConcWarningLevel + "; ";
			}

			for(int i=0; i<isSerialCommandWarns.Length; i++){
				if(isSerialCommandWarns[i]){
					warningsLabel.Text += SerialCommandWarnsMessage.FCommandWarnsMessage[i] + "; ";
				}
			}

			if(!String.IsNullOrEmpty(warningsLabel.Text)){
				warningsLabel.Visible = true;
				return;
			}
			warningsLabel.Visible = false;
		}
		#endregion
		
		#region ProtocolTask
		private void protocolTask_ProtocolWillStart(object sender, ProtocolWillStartEventArgs e) {
		}

		/// <summary>
		/// Runs once the whole protocol is over, in this order: recalculate the fit factor, close
		/// the stop dialog, beep, take the FitTest, judge the result from the labels, reset the
		/// controls, release the nebulizer, switch the valve, and remove the temporary protocol.
		/// </summary>
		private void protocolTask_ProtocolDidFinish(object sender, ProtocolDidFinishEventArgs e) {
			Protocol selProtocol = AppStatus.Current.SelectedProtocol;
			ProtocolTask protocol = sender as ProtocolTask;
			if (selProtocol.Uses2AmbientSamples) {
				int exerciseIX;
				for (exerciseIX=0; exerciseIX<protocol.ValidExerciseCount; exerciseIX++) {
					if (selProtocol.Step[exerciseIX].Exclude || !_isTesting)
						continue;
					double fitFactor = protocol.RecalcFitFactor(exerciseIX);
				}
			} else {
				// With one ambient sample only the last valid exercise is recalculated and
				// evaluated. Its index is ValidExerciseCount - 1, so it is 0 for this one-exercise
				// protocol.
				int exerciseIX = protocol.ValidExerciseCount - 1;
				if ( !selProtocol.Step[exerciseIX].Exclude && _isTesting) {
					double fitFactor = protocol.RecalcFitFactor(exerciseIX);
					evaluate(exerciseIX, fitFactor, false);
				}
			}
			
			if (_isTesting) {
				double resultOverallFitFactor = protocol.CalcOverallFitFactor();
				bool doesPass = protocol.DoesPassOverall(resultOverallFitFactor);
			}
			
			if(_stopForm != null) {
				_stopForm.Close();
				_stopForm = null;
			}
			
			bool pass = protocol.AllPassed();			// search thru all Exercises, and a Fail means, pass = false
			
			GlobalSettings globalData = Settings.Instance.GlobalSettings;
			if (pass) {			// pass
				if (globalData.BuzzerSound) buzz(Globals.StartingBuzz);
			} else {
				if (globalData.BuzzerSound) buzz(Globals.StartingBuzz);
			}
			GC.Collect();//回收垃圾

			FitTest fitTest = protocol.GetFitTest();
			AppStatus status = AppStatus.Current;
			Models.Database.Database currDatabase = status.SelectedDatabase;
			try
			{
				string SaveLeakLabel = "";
				// The combo layout passes when the displayed fit factor reaches the respirator's
				// pass level. A leading ">" is cut off before parsing. double.Parse's default
				// style accepts group separators, so ">1,200,000" becomes 1200000, which passes a
				// level of 100.
				if(respiratorListComboBox.Visible)//for FitChack and FitTest
				{
					if(FFLabel.Text.IndexOf(">") != -1)//>1,200,000
					{
						SaveLeakLabel = FFLabel.Text.Substring(1, FFLabel.Text.Length - 1);
					}
					else
					{
						SaveLeakLabel = FFLabel.Text;
					}
					if(double.Parse(SaveLeakLabel) >= status.SelectedRespirator.FitFactorPassLevel)//一定要转换成数值类型再来比较，比如文字串的话，92.8 > 800
					{
						ResultLabel.BackColor = Color.FromArgb(0, 255, 0);
						ResultLabel.Text = MaskFit.Properties.Resources.PASS;
						ResultLabel.BringToFront();
						progressBar1.Visible = true;
					}
					else
					{
						ResultLabel.BackColor = Color.FromArgb(255, 0, 0);
						ResultLabel.Text = MaskFit.Properties.Resources.FAILED;
						ResultLabel.BringToFront();
						progressBar1.Visible = true;
					}
				}
				else//for previous FitCheck
				{
					// The text box layout passes on a low leak rate. For example, a leak of 0.8
					// compared with a pass level of 5.0 gives PASS, and 6.2 gives FAILED.
					SaveLeakLabel = LeakLabel.Text;
					if(double.Parse(SaveLeakLabel) <= double.Parse(textBox1.Text))
					{
						ResultLabel.BackColor = Color.FromArgb(0, 255, 0);
						ResultLabel.Text = MaskFit.Properties.Resources.PASS;
						ResultLabel.BringToFront();
						progressBar1.Visible = true;
					}
					else
					{
						ResultLabel.BackColor = Color.FromArgb(255, 0, 0);
						ResultLabel.Text = MaskFit.Properties.Resources.FAILED;
						ResultLabel.BringToFront();
						progressBar1.Visible = true;
					}
				}
			}
			catch
			{
				 // Any failure while parsing the labels or comparing values, such as an empty
				 // label, leaves the result label hidden and only shows the progress bar.
				 progressBar1.Visible = true;
			}
			
			progressBar1.Value = 0;
			TaskLabel.Text = "";
			TimeLabel.Text = "";
			
			// Restores the Start text, which is the state the start button handler checks.
			startButton.Text = MaskFit.Properties.Resources.BTN_Start;
			startButton.Enabled = true;
			startButton.Invalidate();
			backButton.Enabled = true;
			backButton.Invalidate();
			settingButton.Enabled = true;
			settingButton.Invalidate();
			
			_lastestFitTestResult = fitTest;
			
			_protocolTask = null;
			selProtocol = null;
			protocol = null;
			GC.Collect();
			if(TaskStop == true){
				NebulizerTask task = NebulizerTask.Instance;
				task.Set();
				TaskStop = false;
			}
			MaskFit.Common.SerialCommand.Instance.ValveToMask();
			// Removes the protocol that Start appended, which is the last entry as long as nothing
			// else was added meanwhile.
			currDatabase.Protocol_Data.RemoveAt(currDatabase.Protocol_Data.Count-1);
		}

		private void protocolTask_ExerciseWillStart(object sender, ExerciseWillStartEventArgs e) {
		}
		
		/// <summary>
		/// Evaluates the recalculated fit factor and then blanks both result labels, so values from
		/// the previous calculation are not left on screen.
		/// </summary>
		private void protocolTask_ExerciseDidRecalc(object sender, ExerciseDidRecalcEventArgs e) {
			int index = e.ExerciseIndex;
			double FF = e.FitFactor;
			evaluate(index, FF, true);
			LeakLabel.Text = "";
			FFLabel.Text = "";
		}

		/// <summary>
		/// Ends the run early: stops the task, beeps, and shows the Err_lowAmbient message. It then
		/// re-enables the controls and hides the result label without running the ProtocolDidFinish
		/// judgement.
		/// </summary>
		private void protocolTask_ExerciseDidAbort(object sender, ExerciseDidAbortEventArgs e) {
				if(_stopForm != null) {
					_stopForm.Close();
					_stopForm = null;
				}
				_protocolTask.Stop();
				GlobalSettings globalData = Settings.Instance.GlobalSettings;
				if (globalData.BuzzerSound) buzz(Globals.StartingBuzz);
    				string title = MaskFit.Properties.Resources.CAP_BrandName;
    				string str = MaskFit.Properties.Resources.Err_lowAmbient;
				MaskFit.Forms.Common.MessagePanel.Show(str, title);

				startButton.Enabled = true;
				startButton.Invalidate();
				backButton.Enabled = true;
				backButton.Invalidate();
				settingButton.Enabled = true;
				settingButton.Invalidate();
				ResultLabel.BackColor = Color.FromArgb(0, 21, 58);
				ResultLabel.Text = "";
				ResultLabel.SendToBack();				
				TaskLabel.Text = "";					
				progressBar1.Visible = false;

				globalData = null;
				GC.Collect();
		}
		
		private void protocolTask_ExerciseDidFinish(object sender, ExerciseDidFinishEventArgs e) {
			Settings settings = Settings.Instance;
			GlobalSettings globalData = settings.GlobalSettings;
			double leakRate = 0;
			ProtocolTask protocol = sender as ProtocolTask;
			// An aborted exercise is handled by ExerciseDidAbort, so nothing is shown here.
			if ( e.ExercizeAborted ) return;
			// The exercise ended on its own, so any open stop dialog is no longer needed.
			if(_stopForm != null) {
				_stopForm.Close();
				_stopForm = null;
				startButton.Enabled = true;
				startButton.Invalidate();
			}
			
			if (!e.Exclude) 
					{
						int exerciseIX = e.ExerciseIndex;
						
						// When the N95 checkbox is set and the fit factor is between 0.01 and 1,
						// the N95 flag comes from protocol.GetN95Mode(). Otherwise the checkbox
						// alone decides. In every case the value is rounded up before formatting.
						double fitFactor = _protocolTask.CalcFitFactor(exerciseIX);						
						if ( fitFactor >= 0.01 && fitFactor < 1.0) {
							if(checkBox1.Checked)
								FFLabel.Text = FitFactor.NormalFormat(Math.Ceiling(fitFactor), protocol.GetN95Mode(), false);
							else
								FFLabel.Text = FitFactor.NormalFormat(Math.Ceiling(fitFactor), false, false);
						} else {
							if(checkBox1.Checked)
								FFLabel.Text = FitFactor.NormalFormat(Math.Ceiling(fitFactor), true, false); 
							else
								FFLabel.Text = FitFactor.NormalFormat(Math.Ceiling(fitFactor), false, false);
						}						
						// The leak rate is 100 divided by the fit factor. For example, FF 200
						// gives 0.5 and shows "0.5", and FF 40 gives "2.5". A zero fit factor is
						// shown as a leak of 0.0 rather than dividing by zero.
						if (fitFactor != 0)
						{
			    			leakRate = (1 / fitFactor) * 100;
			    		}
						else
						{
			    			leakRate = 0;
		    			}
  			
			    		LeakLabel.Text = leakRate.ToString("##0.0");
			}
			// The task is started once per exercise. While exercises remain, it beeps and starts
			// again, and ProtocolDidFinish handles the final one.
			if (!_protocolTask.HasFinished) {
				GC.Collect();
				
				if (globalData.BuzzerSound) buzz(Globals.StartingBuzz);
				globalData = null;
				GC.Collect();
				_protocolTask.Start();
			}
		}
		
		/// <summary>
		/// Asks the task whether the fit factor passes for this exercise and returns at once when
		/// it does.
		/// </summary>
		private void evaluate(int index, double fitFactor, bool inProgress) {
			if (_protocolTask.DoesPass(index, fitFactor))
				return;
			bool doesPass = false;
			if (inProgress) {
				if ( doesPass) {
						if(_stopForm != null){ 
							_stopForm.Close();
							_stopForm = null;
							startButton.Enabled = true;
							startButton.Invalidate();
						}
						_protocolTask.Stop();
						
						GlobalSettings globalData = Settings.Instance.GlobalSettings;
						if (globalData.BuzzerSound) buzz(Globals.StartingBuzz);
					globalData = null;
				}	
			}
		}
		#endregion
		
		#region ProtocolTaskProgress
		/// <summary>
		/// The bar's range comes from the phase length in e.Maximum, and the label shows the phase
		/// name from CommandTask.
		/// </summary>
		private void protocolTaskProgress_WillStart(object sender, ProgressWillStartEventArgs e) {
			progressBar1.Minimum = 0;
			progressBar1.Maximum = e.Maximum;
			progressBar1.Value = 0;
			
			string text = CommandTask.GetPhaseLabel(e.Phase);
			TaskLabel.Text = text;
		}
		
		/// <summary>
		/// Remaining time is Maximum minus Value, so Maximum 30 and Value 12 show "18.0". Phase 2
		/// ticks update the ambient label, and phase 4 ticks update the mask label and derive the
		/// live results.
		/// </summary>
		private void protocolTaskProgress_ProgressTick(object sender, ProgressTickEventArgs e) {
			progressBar1.Value = e.Value;
			string text = CommandTask.GetPhaseLabel(e.Phase);
			TaskLabel.Text = text;
			TimeLabel.Text = (e.Maximum - e.Value).ToString("###0.0");
			FFactor =0;
			Leak = 0;
			if(e.Phase == 2){
				ASLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
			}else if(e.Phase == 4){
				MSLabel.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
				// The fit factor is computed from the label texts, so it uses the rounded,
				// formatted concentrations. ASLabel must already hold a number from the phase 2
				// ticks. For example, AS "1200" and MS "6" give FF 200 and a leak of 0.5%.
				// Math.Ceiling then turns 199.2 into 200 for display.
				if(double.Parse(MSLabel.Text) != 0){
				 FFactor = double.Parse(ASLabel.Text)/double.Parse(MSLabel.Text);
				}else{
				 FFactor = 0.0;
				}
				if(checkBox1.Checked)
					FFLabel.Text = FitFactor.NormalFormat(Math.Ceiling(FFactor), true, false); //N95 ON
				else
					FFLabel.Text = FitFactor.NormalFormat(Math.Ceiling(FFactor), false, false);
				if(FFactor != 0){
					Leak = 1/FFactor*100;
				}else{
					Leak = 0.0;
				}
					LeakLabel.Text = Leak.ToString("##0.0");
			}	
			setupForWarning(e.WarnsHighAmbientConcentration, e.IsSerialComanndErrors);	
		}
		#endregion
		#region IStopFormOwner Members
		//on test stop
		public void stopFormStopButton_Click(object sender, EventArgs e) {
			if (FormUtils.IsDisableClick()) return;
				_protocolTask.Stop();
				_protocolTask.Wait();
				//在该程序结束时，再复位雾化器合作计数器的值为0，以便于其它程序的操作
				if(TaskStop == true){
					NebulizerTask task = NebulizerTask.Instance;
					task.Set();
					TaskStop = false;
				}
				if(_stopForm != null) {
					_stopForm.Close();
					_stopForm = null;
				}
			_isTesting = false;
		}
		
		/// <summary>
		/// Only closes the dialog, and the test keeps running with the Stop text still on the start
		/// button.
		/// </summary>
		public void stopFormCancelButton_Click(object sender, EventArgs e) {
			if (FormUtils.IsDisableClick()) {
				return;
			}
			if(_stopForm != null) {
				_stopForm.Close();
				_stopForm = null;
			}
		}
		
		/// <summary>
		/// Pressing Enter in the pass-level box disables the input panel again.
		/// </summary>
		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') {
				inputPanel1.Enabled = false;
			}
		}
		#endregion

		#region Windows Forms Designer generated code
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label activitiesTabLabel;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label LeakLabel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label MSLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label ASLabel;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label TimeLabel;
		/// <summary>
		/// The designer colour and text are replaced in Load, and the label stays hidden behind the
		/// others until a result is judged.
		/// </summary>
		private System.Windows.Forms.Label ResultLabel;
		private System.Windows.Forms.Label TaskLabel;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBox1;
		
		private System.Windows.Forms.ComboBox respiratorListComboBox;
		
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label FFLabel;
		private System.Windows.Forms.Label warningsLabel;
		private System.Windows.Forms.Label label3; //localID = '1041'
		private System.Windows.Forms.Button _SettingButton;
		
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		#endregion
		/// <summary>
		/// The designer texts such as "button1", "1200" and "&gt;1200000" are placeholders: Load
		/// overwrites or blanks each one before the form is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.activitiesTabLabel = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.LeakLabel = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.MSLabel = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.ASLabel = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label12 = new System.Windows.Forms.Label();
			this.TimeLabel = new System.Windows.Forms.Label();
			this.ResultLabel = new System.Windows.Forms.Label();
			this.TaskLabel = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.respiratorListComboBox = new System.Windows.Forms.ComboBox();
			this.startButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.FFLabel = new System.Windows.Forms.Label();
			this.warningsLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._SettingButton = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			// 
			// activitiesTabLabel
			// 
			this.activitiesTabLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
			this.activitiesTabLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.activitiesTabLabel.ForeColor = System.Drawing.Color.White;
			this.activitiesTabLabel.Location = new System.Drawing.Point(0, 0);
			this.activitiesTabLabel.Name = "activitiesTabLabel";
			this.activitiesTabLabel.Size = new System.Drawing.Size(800, 24);
			this.activitiesTabLabel.Text = "Fit Check";
			this.activitiesTabLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.label11.ForeColor = System.Drawing.Color.White;
			this.label11.Location = new System.Drawing.Point(549, 199);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(28, 20);
			this.label11.Text = "%";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Location = new System.Drawing.Point(84, 185);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(259, 40);
			this.label7.Text = "Leak rate";
			// 
			// LeakLabel
			// 
			this.LeakLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(150)))));
			this.LeakLabel.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.LeakLabel.ForeColor = System.Drawing.Color.White;
			this.LeakLabel.Location = new System.Drawing.Point(361, 185);
			this.LeakLabel.Name = "LeakLabel";
			this.LeakLabel.Size = new System.Drawing.Size(174, 43);
			this.LeakLabel.Text = ">1200000";
			this.LeakLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.label10.ForeColor = System.Drawing.Color.White;
			this.label10.Location = new System.Drawing.Point(549, 158);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(88, 27);
			this.label10.Text = "カウント";
			this.label10.Visible = false;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.label6.ForeColor = System.Drawing.Color.White;
			this.label6.Location = new System.Drawing.Point(84, 145);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(259, 40);
			this.label6.Text = "Mask Sample";
			// 
			// MSLabel
			// 
			this.MSLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(150)))));
			this.MSLabel.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.MSLabel.ForeColor = System.Drawing.Color.White;
			this.MSLabel.Location = new System.Drawing.Point(361, 145);
			this.MSLabel.Name = "MSLabel";
			this.MSLabel.Size = new System.Drawing.Size(174, 40);
			this.MSLabel.Text = "1200";
			this.MSLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.label9.ForeColor = System.Drawing.Color.White;
			this.label9.Location = new System.Drawing.Point(549, 119);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 26);
			this.label9.Text = "カウント";
			this.label9.Visible = false;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(84, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(259, 41);
			this.label5.Text = "Ambient Sample";
			// 
			// ASLabel
			// 
			this.ASLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(150)))));
			this.ASLabel.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.ASLabel.ForeColor = System.Drawing.Color.White;
			this.ASLabel.Location = new System.Drawing.Point(361, 104);
			this.ASLabel.Name = "ASLabel";
			this.ASLabel.Size = new System.Drawing.Size(174, 41);
			this.ASLabel.Text = "1200";
			this.ASLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(17, 366);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(761, 22);
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.label12.ForeColor = System.Drawing.Color.White;
			this.label12.Location = new System.Drawing.Point(433, 403);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(44, 28);
			this.label12.Text = "sec";
			// 
			// TimeLabel
			// 
			this.TimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(150)))));
			this.TimeLabel.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular);
			this.TimeLabel.ForeColor = System.Drawing.Color.White;
			this.TimeLabel.Location = new System.Drawing.Point(348, 398);
			this.TimeLabel.Name = "TimeLabel";
			this.TimeLabel.Size = new System.Drawing.Size(79, 38);
			this.TimeLabel.Text = "30.0";
			this.TimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ResultLabel
			// 
			this.ResultLabel.BackColor = System.Drawing.Color.Red;
			this.ResultLabel.Font = new System.Drawing.Font("Segoe UI", 48F, System.Drawing.FontStyle.Regular);
			this.ResultLabel.ForeColor = System.Drawing.Color.Black;
			this.ResultLabel.Location = new System.Drawing.Point(297, 275);
			this.ResultLabel.Name = "ResultLabel";
			this.ResultLabel.Size = new System.Drawing.Size(214, 88);
			this.ResultLabel.Text = "Failed";
			this.ResultLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// TaskLabel
			// 
			this.TaskLabel.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular);
			this.TaskLabel.ForeColor = System.Drawing.Color.Red;
			this.TaskLabel.Location = new System.Drawing.Point(132, 330);
			this.TaskLabel.Name = "TaskLabel";
			this.TaskLabel.Size = new System.Drawing.Size(541, 33);
			this.TaskLabel.Text = "label13";
			this.TaskLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// checkBox1
			// 
			this.checkBox1.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.checkBox1.ForeColor = System.Drawing.Color.White;
			this.checkBox1.Location = new System.Drawing.Point(549, 48);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(215, 25);
			this.checkBox1.TabIndex = 52;
			this.checkBox1.Text = "N95 Mode";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.label13.ForeColor = System.Drawing.Color.White;
			this.label13.Location = new System.Drawing.Point(31, 45);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(150, 32);
			this.label13.Text = "Pass Level";
			// 
			// textBox1
			// 
			this.textBox1.Enabled = false;
			this.textBox1.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.textBox1.Location = new System.Drawing.Point(187, 42);
			this.textBox1.MaxLength = 4;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(113, 38);
			this.textBox1.TabIndex = 54;
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// respiratorListComboBox
			// 
			this.respiratorListComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.respiratorListComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.respiratorListComboBox.Location = new System.Drawing.Point(187, 45);
			this.respiratorListComboBox.Name = "respiratorListComboBox";
			this.respiratorListComboBox.Size = new System.Drawing.Size(577, 28);
			this.respiratorListComboBox.TabIndex = 72;
			this.respiratorListComboBox.Visible = false;
			this.respiratorListComboBox.SelectedIndexChanged += new System.EventHandler(this.respiratorListComboBox_SelectedIndexChanged);
			// 
			// startButton
			// 
			this.startButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.startButton.Location = new System.Drawing.Point(17, 413);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(150, 56);
			this.startButton.TabIndex = 74;
			this.startButton.Text = "button1";
			// 
			// backButton
			// 
			this.backButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this.backButton.Location = new System.Drawing.Point(628, 413);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(150, 56);
			this.backButton.TabIndex = 75;
			this.backButton.Text = "button2";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(549, 242);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(28, 20);
			this.label1.Text = "%";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(84, 222);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(259, 40);
			this.label2.Text = "Fit Factor";
			// 
			// FFLabel
			// 
			this.FFLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(150)))));
			this.FFLabel.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular);
			this.FFLabel.ForeColor = System.Drawing.Color.White;
			this.FFLabel.Location = new System.Drawing.Point(361, 222);
			this.FFLabel.Name = "FFLabel";
			this.FFLabel.Size = new System.Drawing.Size(174, 43);
			this.FFLabel.Text = ">1200000";
			this.FFLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// warningsLabel
			// 
			this.warningsLabel.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
			this.warningsLabel.ForeColor = System.Drawing.Color.Red;
			this.warningsLabel.Location = new System.Drawing.Point(173, 442);
			this.warningsLabel.Name = "warningsLabel";
			this.warningsLabel.Size = new System.Drawing.Size(449, 27);
			this.warningsLabel.Text = "label3";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular);
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(319, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(28, 20);
			this.label3.Text = "%";
			// 
			// _SettingButton
			// 
			this._SettingButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._SettingButton.Location = new System.Drawing.Point(628, 222);
			this._SettingButton.Name = "_SettingButton";
			this._SettingButton.Size = new System.Drawing.Size(150, 56);
			this._SettingButton.TabIndex = 94;
			this._SettingButton.Text = "button1";
			// 
			// LeakMeas_S
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.ResultLabel);
			this.Controls.Add(this._SettingButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.warningsLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.FFLabel);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.TaskLabel);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.TimeLabel);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.LeakLabel);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.MSLabel);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ASLabel);
			this.Controls.Add(this.activitiesTabLabel);
			this.Controls.Add(this.respiratorListComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LeakMeas_S";
			this.Text = "ReakMeas_S";
			this.Load += new System.EventHandler(this.LeakMeas_S_Load);
			this.ResumeLayout(false);
		}
	}
}
