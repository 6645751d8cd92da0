/*
 * Runs the realtime measurement screen. The constructor wires the rounded-button wrappers, the
 * graph and a RealtimeTask, then starts the task and a stopwatch at once. Each ProgressTick from
 * the task updates the ambient, respirator and result labels, plots one value, and refreshes the
 * elapsed time and the warning line. The three graph buttons choose which test runs next and call
 * restart, which goes through stop first, so the task is stopped, waited on and reset before it
 * starts again. The _restarting and _isstart flags gate the tick handler while the task is down,
 * and TaskStop pairs each nebulizer Reset(true) with one later Set(). Exit stops everything, sends
 * ValveToMask and closes the form.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using MaskFit.Common;
using MaskFit.Models.Settings;
using MaskFit.Models;
using MaskFit.Properties;
using MaskFit.Tasks;
using MaskFit.CustomControls;

namespace MaskFit.Forms.Activities
{
    /// <summary>
    /// 参照：Realtime.cs
    /// 
    /// 現在のデータ．
    /// 
    /// MFFormへの表示レイアウト
    ///
    /// TOPBAR（機種・シリアル番号）
    /// 
    /// Datetime       Realtime Data Display(title)
    /// ---------------------------------------------------------------------
    /// 
    /// infomation(status)
    /// 
    /// 
    /// 
    /// warnings(毎秒 )
    /// 
    /// 
    /// 
    /// - - - - - - - - - - +                                     +----------
    /// |                   |                                     |
    /// |Processing Graph    |                     1,000,000  100  |
    /// |                   |                       100,000   50  |
    /// |                   |                        10,000   75  |処理
    /// |                   |                         1,000   10  |
    /// |                   |                           100    0  |
    /// |                   |                            10    0  |
    /// |                   |                                     |
    ///  - - - - - - - - - +                                     +----------
    ///                                                Remains
    ///                                                 Time
    /// ---------------------------------------------------------------------
    /// Ambient  0.00              RIGHT CHOICE ON^OFF 100 1000
    /// 
    /// Respirator  0.00           RIGHT CHOICE ON^OFF 100 1000
    /// 
    /// Test  0.00                 RIGHT CHOICE ON^OFF 100 1000
    /// 
    ///   START            EXIT
    ///   1: oooo     2:oooo     3:oooo      4:oooo
    ///   
    /// 
    /// 
    /// MFFormへの表示レイアウト
    /// 
    /// </summary>
    public partial class Realtime : Form
    {
        private const int TimerUpdateMilliSec = 1000;

        /// <summary>
        /// Measures elapsed run time. timerStart resets and restarts it, timerStop pauses it, and
        /// the tick handler reads it to fill timerLabel.
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// FitFactor計算表示（On/OFF切替用）
        /// </summary>
        private Boolean FFOnOff = true;

        /// <summary>
        /// AF9追加
        /// </summary>
        private readonly ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;

        /// <summary>
        /// Rounded-button wrappers around the designer buttons. The handlers enable, disable and
        /// relabel these wrappers rather than the designer buttons.
        /// </summary>
        private MFRoundedButton startButton;
        private MFRoundedButton ambientPCGraphButton;
        private MFRoundedButton realtimePCGraphButton;
        private MFRoundedButton fitFactorGraphButton;
        private MFRoundedButton exitButton;
        /// <summary>
        /// Draws plotted values into the __graph panel. restart clears it with ResetGraph, and the
        /// radio buttons set its Threshold.
        /// </summary>
        private MFGraph graph;

        /// <summary>
        /// The one task that drives measurement. Both stop and exit call Stop and then Wait on it
        /// before anything else happens to it.
        /// </summary>
        private RealtimeTask _realtimeTask;
        /// <summary>
        /// Test chosen by the last graph button. stop hands it to _realtimeTask.Reset before the
        /// next Start.
        /// </summary>
        private RealtimeTask.Test _currentTest;
        /// <summary>
        /// Feeds DateTimelabel on each DateTimeTick. It is started in the constructor and stopped
        /// only in exitButton_Click, so it keeps ticking across every stop and restart.
        /// </summary>
        private DateTimeTask _datetimetask;

        /// <summary>
        /// Set by stop and cleared by restart after Start returns. While it is true the tick
        /// handler ignores incoming progress.
        /// </summary>
        private bool _restarting;
        /// <summary>
        /// True while a run is active. startButton_Click uses it to choose between restart and
        /// stop, and the tick handler ignores progress while it is false.
        /// </summary>
        private bool _isstart;
        private int ExceCycles;
        private ICommunication _comm;
        /// <summary>
        /// True when this form has called NebulizerTask.Reset(true) and not yet the matching Set().
        /// stop and exit check it so Set() runs once per Reset, and restart checks it so it does
        /// not issue a second Reset.
        /// </summary>
        private bool TaskStop;
        /// <summary>
        /// Counts presses of the hidden button. The third press reveals the moving-average check
        /// box.
        /// </summary>
        private int hiddenCount;

        /// <summary>
        /// Sets texts and button wrappers, applies generator timing, resets the nebulizer, then
        /// starts the stopwatch and a FitFactor RealtimeTask before returning. The screen is
        /// therefore already measuring when it is first shown.
        /// </summary>
        public Realtime()
        {
            InitializeComponent();

            // The wait cursor covers only construction. The cursor is hidden again at the end of
            // the constructor.
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            // set language
            titleBarLabel.Text = (Resources.RealtimeDataDisplay);
            infoLabel.Text = (Resources.MSG_RealTime);
            ambientConcentLabel.Text = (Resources.Ambient);
            respiratorConcentLabel.Text = (Resources.Respirator);
            fitFactorConcentLabel.Text = (Resources.FitFactor);

            warningsLabel.Text = "";
            warningsLabel.Visible = false;

            // init buttons
            startButton = new MFRoundedButton(_startButton, true);
            startButton.Click += startButton_Click;

            exitButton = new MFRoundedButton(_exitButton, true);
            exitButton.Click += exitButton_Click;

            ambientPCGraphButton = new MFRoundedButton(_ambientPCGraphButton, true);
            ambientPCGraphButton.Click += ambientPCGraphButton_Click;

            realtimePCGraphButton = new MFRoundedButton(_realtimePCGraphButton, true);
            realtimePCGraphButton.Click += realtimePCGraphButton_Click;

            fitFactorGraphButton = new MFRoundedButton(_fitFactorGraphButton, true);
            fitFactorGraphButton.Click += fitFactorGraphButton_Click;

            // Labelled Stop because the constructor starts the task itself. The first press of
            // this button therefore takes the stop path in startButton_Click.
            startButton.Text = (Resources.BTN_Stop);
            exitButton.Text = (Resources.BTN_Exit);
            ambientPCGraphButton.Text = (Resources.BTN_RealTimeGraph1);
            ambientPCGraphButton.Enabled = true;
            ambientPCGraphButton.Invalidate();

            realtimePCGraphButton.Text = (Resources.BTN_RealTimeGraph2);
            realtimePCGraphButton.Enabled = true;
            realtimePCGraphButton.Invalidate();

            fitFactorGraphButton.Text = (Resources.BTN_RealTimeGraph3);
            // Disabled because FitFactor is the test already running. Each graph button disables
            // itself and enables the other two.
            fitFactorGraphButton.Enabled = false;
            fitFactorGraphButton.Invalidate();

            // No reference to the wrapper is kept. Its Click only counts presses in
            // buttonRT_Click.
            MFHiddenButton tRealTimeButton = new MFHiddenButton(__buttonRT);
            tRealTimeButton.Click += buttonRT_Click;

            // 某Model等でのMovingAverage機能非表示
            movingaverageCheckBox.Text = (Resources.movingaverage);
            // Hidden until the hidden button is pressed three times. It is still checked below, so
            // moving averaging is on by default.
            movingaverageCheckBox.Visible = false;

            // AF9追加
            if (AF9Model.ModelSel)
            {
                N95checkBox.Visible = true;
                N95checkBox.Text = Resources.N95Enabled;
            }
            // Set before the task starts so the first progress ticks pass the tick handler's
            // guard.
            _isstart = true;

            // Setting Checked raises CheckStateChanged before _realtimeTask exists, which is why
            // that handler checks for null. The value is copied to the task explicitly once the
            // task is created.
            movingaverageCheckBox.Checked = true;
            // set up graph display
            graph = new MFGraph(__graph);

            // バッグ穴を塞ぐので、左ボタンを押すまで表示しない．
            FormUtils.setDisplayStartTime();

            // init the tasks
            _realtimeTask = new RealtimeTask(RealtimeTask.Test.FitFactor);
            // Only ProgressTick does any work; the other four handlers are empty.
            _realtimeTask.RealtimeWillStart += realtimeTask_WillStart;
            _realtimeTask.TestWillStart += realtimeTask_TestWillStart;
            _realtimeTask.TestDidFinish += realtimeTask_TestDidFinish;
            _realtimeTask.ProgressTask.WillStart += realtimeTask_ProgressWillStart;
            _realtimeTask.ProgressTask.ProgressTick += realtimeTask_ProgressTick;
            _realtimeTask.movingaverage = movingaverageCheckBox.Checked;

            _datetimetask = new DateTimeTask();                                     //SelfTest切り出し
            _datetimetask.DateTimeTick += datetimetask_DateTimeTick;                //SelfTest切り出し

            _datetimetask.Start();                                                  //SelfTest切り出し

            // AF9追加
            Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValue;
            // The test ON/OFF values default to the normal generator values. They are replaced by
            // the N95 values only when both the model flag and the N95 box are set. restart and
            // N95checkBox_CheckStateChanged repeat the same sequence.
            Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValue;

            //  N95ボタンチェック有りの場合は、N95専用のタイマセットココマンドを送信する。
            if (AF9Model.ModelSel && N95checkBox.Checked)
            {
                SerialCommand.Instance.SetN95On();

                Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValueN95;
                Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValueN95;
            }

            // Nebulizerコマンド送信　出力の有無はGeneratorON
            GlobalSettings GS = Settings.Instance.GlobalSettings;
            // The nebulizer is reset only when the generator is enabled. TaskStop records the
            // reset so a later stop or exit calls Set() to match it.
            if (GS.GeneratorON)
            {
                NebulizerTask NbT = NebulizerTask.Instance;
                NbT.Reset(true);                                    //AF9追加
                TaskStop = true;                                    // AF9追加
            }

            // start timer
            timerStart();

            // start realtime task
            _realtimeTask.Start();

            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        /// <summary>
        /// 起動時のカウントを開始する
        /// </summary>
        // バッグ穴を塞ぐので、左ボタンを押すまで表示しない．
        private void Realtime_Activated(object sender, EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }


        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)          //SelfTest切り出し
        {
          DateTimelabel.Text = e.DateTime;
        }

        private void realtimeTask_WillStart(object sender, RealtimeWillStartEventArgs e)
        {
        }

        private void realtimeTask_TestWillStart(object sender, RealtimeTestWillStartEventArgs e)
        {
        }

        private void realtimeTask_TestDidFinish(object sender, RealtimeTestDidFinishEventArgs e)
        {
        }

        private void realtimeTask_ProgressWillStart(object sender, ProgressWillStartEventArgs e)
        {
        }

        /// <summary>
        /// Turns one progress sample into label text and at most one graph point. Which phases are
        /// handled depends on the task's own test. Any phase not listed still refreshes the timer
        /// and the warnings at the end.
        /// </summary>
        private void realtimeTask_ProgressTick(object sender, ProgressTickEventArgs e)
        {
            // ここも止める

            // Stop
            if (_restarting || !_isstart) return;

            // Dispatches on the test reported by the task itself, not on _currentTest.
            switch (_realtimeTask.GetTest())
            {
                case RealtimeTask.Test.FitFactor:
                    switch (e.Phase)
                    {
                        // Phases 1 and 2 show only the phase label in the result field, and
                        // nothing is plotted for them.
                        case 1: // at outside
                            {
                                fitFactorConcentValue.Text = "(" + CommandTask.GetPhaseLabel(e.Phase) + ")";
                                break;
                            }
                        case 2: // unknown
                            {
                                // Values below 1 and values of 1 or more both take the same
                                // NormalFormat_RoundUp path, here and in the similar checks below.
                                if (e.Concentration < 1)
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                else
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                fitFactorConcentValue.Text = "(" + CommandTask.GetPhaseLabel(e.Phase) + ")";
                                break;
                            }
                        // Phase 3 shows the ambient and respirator concentrations side by side and
                        // plots the fit factor. ResetSampler follows every plotted point in each
                        // plotting case.
                        case 3: // at inside
                            {
                                if (e.AmbientConcentration < 1)
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.AmbientConcentration);
                                }
                                else
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.AmbientConcentration);
                                }
                                if (e.Concentration < 1)
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                else
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                fitFactorConcentValue.Text = "(" + CommandTask.GetPhaseLabel(e.Phase) + ")";

                                // Values at or above FitFactor.Infinity are plotted as their
                                // excess over Infinity, so Infinity + 250 plots 250. A value
                                // exactly equal to Infinity has 0 excess and, like long.MaxValue,
                                // is plotted at 999999.
                                if (e.FitFactor >= FitFactor.Infinity)
                                {
                                    // A fit factor of exactly long.MaxValue is plotted at the fixed
                                    // height 999999.
                                    if (e.FitFactor == long.MaxValue)     //AF9追加
                                    {
                                        graph.AddValue(999999);
                                    }
                                    else if ((e.FitFactor - FitFactor.Infinity) <= 0)
                                    {
                                        graph.AddValue(999999);
                                    }
                                    else
                                    {
                                        graph.AddValue(e.FitFactor - FitFactor.Infinity);
                                    }
                                }
                                else
                                {
                                    graph.AddValue(e.FitFactor);
                                }
                                _realtimeTask.ResetSampler();
                                break;
                            }
                        // Phase 4 also writes the numeric fit factor to the result field.
                        // Math.Ceiling rounds it up before formatting, so 12.3 becomes 13 and 0.4
                        // becomes 1.
                        case 4: // after RightTest
                            {
                                // M&C use
                                if (e.Concentration < 1)
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                else
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                if (e.FitFactor < 1)
                                {
                                    // The N95 box state is passed to NormalFormat only when the
                                    // model flag is set; otherwise false is passed.
                                    if (AF9Model.ModelSel)
                                    {
                                        fitFactorConcentValue.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), N95checkBox.Checked, false);
                                    }
                                    else
                                    {
                                        fitFactorConcentValue.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), false, false);
                                    }
                                }
                                else
                                {
                                    //（単位M）（参考）1≦FF≦9.99 --> *.*M
                                    //（単位M）（参考）10.0　≦FF≦    --> **M
                                    if (AF9Model.ModelSel)
                                    {
                                        fitFactorConcentValue.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), N95checkBox.Checked, false);
                                    }
                                    else
                                    {
                                        fitFactorConcentValue.Text = FitFactor.NormalFormat(Math.Ceiling(e.FitFactor), false, false);
                                    }
                                }
                                // Plotted with the same Infinity rule as phase 3.
                                if (e.FitFactor >= FitFactor.Infinity)
                                {
                                    if (e.FitFactor == long.MaxValue)     //AF9追加
                                    {
                                        graph.AddValue(999999);
                                    }
                                    else if ((e.FitFactor - FitFactor.Infinity) <= 0)
                                    {
                                        graph.AddValue(999999);
                                    }
                                    else
                                    {
                                        graph.AddValue(e.FitFactor - FitFactor.Infinity);
                                    }
                                }
                                else
                                {
                                    graph.AddValue(e.FitFactor);
                                }
                                _realtimeTask.ResetSampler();
                                break;
                            }
                    }
                    break;
                // The ambient-particle test uses phases 5 and 6. It plots the raw concentration
                // and shows a dash in the respirator field.
                case RealtimeTask.Test.AmbientParticle:
                    switch (e.Phase)
                    {
                        case 5:
                            {
                                respiratorConcentValue.Text = "-";
                                if (e.Concentration < 1)
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                else
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                fitFactorConcentValue.Text = "(" + CommandTask.GetPhaseLabel(e.Phase) + ")";
                                graph.AddValue(e.Concentration);
                                _realtimeTask.ResetSampler();
                                break;
                            }
                        case 6:
                            {
                                if (e.Concentration < 1)
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                else
                                {
                                    ambientConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                // Phase 6 also puts the concentration in the result field, whose
                                // caption ambientPCGraphButton_Click switched to the Concentrarion
                                // resource.
                                fitFactorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                graph.AddValue(e.Concentration);
                                _realtimeTask.ResetSampler();
                                break;
                            }
                    }
                    break;
                // The realtime-particle test reuses phase numbers 3 and 4. It plots the respirator
                // concentration instead of a fit factor and shows a dash in the ambient field.
                case RealtimeTask.Test.RealtimeParticle:
                    switch (e.Phase)
                    {
                        case 3: // after LeftTest
                            {
                                ambientConcentValue.Text = "-";
                                if (e.Concentration < 1)
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                else
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                }
                                fitFactorConcentValue.Text = "(" + CommandTask.GetPhaseLabel(e.Phase) + ")";
                                graph.AddValue(e.Concentration);
                                _realtimeTask.ResetSampler();
                                break;
                            }
                        case 4: // after RightTest
                            {
                                if (e.Concentration < 1)
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                    // The result field gets the ceiling of the concentration
                                    // through Concentration.NormalFormat. The respirator field
                                    // uses NormalFormat_RoundUp on the unrounded value.
                                    fitFactorConcentValue.Text = Concentration.NormalFormat(Math.Ceiling(e.Concentration));
                                }
                                else
                                {
                                    respiratorConcentValue.Text = Concentration.NormalFormat_RoundUp(e.Concentration);
                                    fitFactorConcentValue.Text = Concentration.NormalFormat(Math.Ceiling(e.Concentration));
                                }
                                graph.AddValue(e.Concentration);
                                _realtimeTask.ResetSampler();
                                break;
                            }
                    }
                    break;
            }

            // Whole seconds elapsed, split into minutes and seconds. For example, 125,400 ms gives
            // t = 125, which is passed to FMT2_Timer as 2 and 5.
            long t = _stopwatch.ElapsedMilliseconds / 1000;
            timerLabel.Text = string.Format(Resources.FMT2_Timer, t / 60, t % 60);

            // The warning line is rebuilt on every tick, so a warning disappears as soon as a tick
            // stops reporting it.
            setupForWarning(e.WarnsHighAmbientConcentration, e.IsSerialComanndErrors);
        }

        /// <summary>
        /// Toggles between stopping and restarting the selected test. Both buttons are disabled
        /// while this runs and re-enabled at the end on either path.
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
        {
            // IsDisableClick can swallow the press before any state changes.
            if (FormUtils.IsDisableClick()) return;

            startButton.Enabled = false;
            startButton.Invalidate();

            exitButton.Enabled = false;
            exitButton.Invalidate();

            // When no run is active, restart still runs stop first and then starts the selected
            // test.
            if (!_isstart)
            {
                // AF9変更
                restart();
            }
            else
            {
                // Start -> Stop

                if (AF9Model.ModelSel)
                {
                    startButton.Enabled = false;
                    startButton.Invalidate();
                }

                // AF9変更
                stop();

                // AF9追加
                if (AF9Model.ModelSel)
                {
                    Cursor.Show();
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Current = Cursors.Default;
                    Cursor.Hide();
                    startButton.Enabled = true;
                    startButton.Invalidate();

                }
            }

            startButton.Enabled = true;
            startButton.Invalidate();

            exitButton.Enabled = true;
            exitButton.Invalidate();
        }

        /// <summary>
        /// Shuts the screen down without calling stop(). It clears both flags, pauses the
        /// stopwatch, stops and waits for the task, sends ValveToMask, balances any outstanding
        /// nebulizer Reset with Set, stops the date-time task and closes the form.
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;

            startButton.Enabled = false;
            startButton.Invalidate();

            exitButton.Enabled = false;
            exitButton.Invalidate();

            // SetN95Off is sent under the same condition used before sending SetN95On.
            if (AF9Model.ModelSel && N95checkBox.Checked)
            {
                SerialCommand.Instance.SetN95Off();
            }

            // With _isstart false the tick handler still drops late ticks, even though _restarting
            // is cleared.
            _restarting = false;
            _isstart = false;

            timerStop();

            _realtimeTask.Stop();
            _realtimeTask.Wait();
            // Sent only after Wait returns, so the task has ended when the valve command goes out.
            SerialCommand.Instance.ValveToMask();

            if (AF9Model.ModelSel)
            {
                Cursor.Show();
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Current = Cursors.Default;
                Cursor.Hide();
            }

            if (TaskStop)
            {
                NebulizerTask NbT = NebulizerTask.Instance;
                NbT.Set();
                TaskStop = false;
            }

            _datetimetask.Stop();                                                  //AF9追加
            _datetimetask = null;                                                  //AF9追加

            Close();
        }

        /// <summary>
        /// Each graph button relabels the result caption, records the chosen test, disables itself,
        /// enables the other two and restarts. The counters and the graph then begin from zero for
        /// the new test.
        /// </summary>
        private void fitFactorGraphButton_Click(object sender, EventArgs e)
        {
            fitFactorConcentLabel.Text = Resources.FitFactor;

            _currentTest = RealtimeTask.Test.FitFactor;

            fitFactorGraphButton.Enabled = false;
            fitFactorGraphButton.Invalidate();
            ambientPCGraphButton.Enabled = true;
            ambientPCGraphButton.Invalidate();
            realtimePCGraphButton.Enabled = true;
            realtimePCGraphButton.Invalidate();

            restart();
        }

        private void ambientPCGraphButton_Click(object sender, EventArgs e)
        {
            fitFactorConcentLabel.Text = Resources.Concentrarion;

            _currentTest = RealtimeTask.Test.AmbientParticle;

            fitFactorGraphButton.Enabled = true;
            fitFactorGraphButton.Invalidate();
            ambientPCGraphButton.Enabled = false;
            ambientPCGraphButton.Invalidate();
            realtimePCGraphButton.Enabled = true;
            realtimePCGraphButton.Invalidate();

            restart();
        }

        private void realtimePCGraphButton_Click(object sender, EventArgs e)
        {
            fitFactorConcentLabel.Text = Resources.Concentrarion;

            _currentTest = RealtimeTask.Test.RealtimeParticle;

            fitFactorGraphButton.Enabled = true;
            fitFactorGraphButton.Invalidate();
            ambientPCGraphButton.Enabled = true;
            ambientPCGraphButton.Invalidate();
            realtimePCGraphButton.Enabled = false;
            realtimePCGraphButton.Invalidate();

            restart();
        }

        /// <summary>
        /// AF9　変更
        /// </summary>
        private void restart()
        {
            stop();

            respiratorConcentValue.Text = "0";
            ambientConcentValue.Text = "0";
            fitFactorConcentValue.Text = "0";

            // AF9追加
            Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValue;
            Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValue;

            //  N95ボタンチェック有りの場合は、N95専用のタイマセットココマンドを送信する。
            if (AF9Model.ModelSel && N95checkBox.Checked)
            {
                SerialCommand.Instance.SetN95On();

                Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValueN95;
                Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValueN95;
            }

            // Nebulizerコマンド送信　出力の有無はGeneratorON
            GlobalSettings GS = Settings.Instance.GlobalSettings;
            // stop has just cleared TaskStop after calling Set(). With the generator on, this
            // issues a fresh Reset(true) for the new run.
            if (GS.GeneratorON && !TaskStop)
            {
                NebulizerTask NbT = NebulizerTask.Instance;
                NbT.Reset(true);                        //AF9追加
                TaskStop = true;                        // AF9追加
            }

            graph.ResetGraph();

            timerStart();

            _realtimeTask.Start();

            // Cleared only after Start returns, so the tick handler's guard drops any tick that
            // arrives before this point.
            _restarting = false;
            _isstart = true;

            startButton.Text = (Resources.BTN_Stop);
        }

        /// <summary>
        /// Raises the guard flags before stopping, so ticks raised while the task winds down are
        /// ignored. Reset to _currentTest is applied only after Wait returns.
        /// </summary>
        private void stop()
        {
            _restarting = true;
            _isstart = false;

            timerStop();

            _realtimeTask.Stop();
            _realtimeTask.Wait();
            _realtimeTask.Reset(_currentTest);

            startButton.Text = (Resources.BTN_Start);

            if (TaskStop)                                               //AF9追加
            {
                NebulizerTask NbT = NebulizerTask.Instance;             //AF9追加
                NbT.Set();                                              //AF9追加
                TaskStop = false;                                       //AF9追加
            }
        }

        /// <summary>
        /// Each radio button sets the graph threshold and shows only the red marker label that
        /// matches it.
        /// </summary>
        private void radio100Button_CheckedChanged(object sender, EventArgs e)
        {
            graph.Threshold = 100;
            t100Label.Visible = true;
            t500Label.Visible = false;
            t1kLabel.Visible = false;
        }

        private void radio500Button_CheckedChanged(object sender, EventArgs e)
        {
            graph.Threshold = 500;
            t100Label.Visible = false;
            t500Label.Visible = true;
            t1kLabel.Visible = false;
        }

        private void radio1000Button_CheckedChanged(object sender, EventArgs e)
        {
            graph.Threshold = 1000;
            t100Label.Visible = false;
            t500Label.Visible = false;
            t1kLabel.Visible = true;
        }

        /// <summary>
        /// Restarts elapsed time at zero. The label text set here is replaced on the next tick by
        /// the FMT2_Timer output.
        /// </summary>
        private void timerStart()
        {
            _stopwatch.Reset();
            _stopwatch.Start();
            timerLabel.Text = "0:00";
        }

        private void timerStop()
        {
            _stopwatch.Stop();
        }

        /// <summary>
        /// Builds the warning line: the high-concentration text first, then one
        /// FCommandWarnsMessage entry per true flag at the same index, each followed by "; ". For
        /// example, flags {false, true} with no concentration warning give FCommandWarnsMessage[1]
        /// + "; ". isSerialCommandWarns must be non-null and no longer than FCommandWarnsMessage,
        /// because its Length drives the loop.
        /// </summary>
        private void setupForWarning(bool isHighConcWarning, bool[] isSerialCommandWarns)
        {
            warningsLabel.Text = "";

            if (isHighConcWarning)
            {
                warningsLabel.Text = (Resources.TEXT_HighConcWarningLevel + "; ");
            }

            for (int i = 0; i < isSerialCommandWarns.Length; i++)
            {
                if (isSerialCommandWarns[i])
                {
                    warningsLabel.Text += (SerialCommandWarnsMessage.FCommandWarnsMessage[i] + "; ");
                }
            }

            // Hidden when nothing was appended, so an empty warning never leaves a blank tinted
            // bar on screen.
            if (!string.IsNullOrEmpty(warningsLabel.Text))
            {
                warningsLabel.Visible = true;
            }
            else
            {
                warningsLabel.Visible = false;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // バッグ穴を塞ぐので、左ボタンを押すまで表示しない．
            FormUtils.setDisplayStartTime();
        }

        private void movingaverageCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (_realtimeTask != null)
            {
                _realtimeTask.movingaverage = movingaverageCheckBox.Checked;
            }
        }

        private void buttonRT_Click(object sender, EventArgs e)
        {
            hiddenCount++;
            // Because this is an equality test, only the third press acts; later presses keep
            // counting but change nothing.
            if (hiddenCount == 3)
            {
                movingaverageCheckBox.Visible = true;
            }
        }

        /// <summary>
        /// Reapplies generator timing as soon as the box is toggled and sends SetN95On or
        /// SetN95Off, without restarting the run. When the model flag is off, only the normal
        /// values are set.
        /// </summary>
        private void N95checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            // AF9追加
            Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValue;
            Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValue;

            //  N95ボタンチェック有りの場合は、N95専用のタイマセットココマンドを送信する。
            if (AF9Model.ModelSel)
            {
                if (N95checkBox.Checked)
                {
                    SerialCommand.Instance.SetN95On();

                    Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValueN95;
                    Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValueN95;
                }
                else
                {
                    SerialCommand.Instance.SetN95Off();
                }
            }
        }
    }
} /* end of namespace Forms.Activities */
