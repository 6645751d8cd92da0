using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MaskFit.Common;
using MaskFit.Forms;
using MaskFit.Models.Json;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    [Collection("board")]
    public class StartTests
    {
        readonly BoardFixture _board;
        public StartTests(BoardFixture board) { _board = board; }

        [Fact]
        public void MainWindowStartsBoardAndPowerSwitchShutsDown()
        {
            string powsw = Path.GetFullPath("powsw");
            File.WriteAllText(powsw, "1");
            Environment.SetEnvironmentVariable("MASKFIT_POWSW", powsw);
            SerialCommand board = SerialCommand.Instance;
            board.SetPumpOff();
            board.ValveToAmbient();
            board.SetLedRed();
            Assert.Equal("ambient", _board.State["valve_name"].AsString);

            string warning;
            var main = Start(false, out warning);
            var state = _board.State;
            Assert.True(state["pump"].AsBool.Value);
            Assert.Equal("GREEN", state["led"].AsString);
            Assert.Equal("mask", state["valve_name"].AsString);

            // A press of the power switch opens Shutdown; Yes makes PowerTask send the power-off command.
            double poffs = _board.State["poff_count"].AsDouble.Value;
            File.WriteAllText(powsw, "0");
            Assert.True(BoardFixture.PumpUntil(() => Application.OpenForms.OfType<Shutdown>().Any(), 5000));
            File.WriteAllText(powsw, "1");
            Shutdown shutdown = Application.OpenForms.OfType<Shutdown>().First();
            Tap(shutdown.yesButton);
            Assert.True(BoardFixture.PumpUntil(() => _board.State["poff_count"].AsDouble.Value > poffs, 5000));

            // Back to watching the switch, and the board powered again, for the tests that follow.
            PowerTask.Instance.CancelPowerOff();
            Assert.True(BoardFixture.PumpUntil(() => _board.State["led"].AsString == "GREEN", 5000));
            board.Reboot();
            shutdown.Close();
            Stop(main);
        }

        [Fact]
        public void CalibrationWarningAtStartShowsTheDueDateUntilTheBoxIsTicked()
        {
            string stored = _board.State["cdate"].AsString;
            DateTime calibrated = DateTime.Today.AddDays(-400);
            _board.Set("{\"cdate\":\"" + calibrated.ToString("yyyyMMdd") + "\"}");
            // The board's date counts only while no date was saved in Device Info.
            DeviceInfo info = Settings.Instance.DeviceInfo;
            string savedDate = info.CalibrationDate, savedDueDate = info.CalibrationDueDate;
            info.CalibrationDate = info.CalibrationDueDate = "";
            try
            {
                string warning;
                Stop(Start(true, out warning));
                Assert.Contains(calibrated.AddDays(365).ToShortDateString(), warning);
                Assert.True(CalibrationDateFlg());
                Stop(Start(false, out warning));
                Assert.Null(warning);

                // Not due: no warning, and the ticked box is cleared for the next due date.
                _board.Set("{\"cdate\":\"" + DateTime.Today.ToString("yyyyMMdd") + "\"}");
                Stop(Start(false, out warning));
                Assert.Null(warning);
                Assert.False(CalibrationDateFlg());
            }
            finally
            {
                _board.Set("{\"cdate\":\"" + stored + "\"}");
                info.CalibrationDate = savedDate;
                info.CalibrationDueDate = savedDueDate;
                FormUtils.Save(Settings.Instance, false);
            }
        }

        static bool CalibrationDateFlg()
        {
            return Value.Parse(File.ReadAllText("/Storage_Card/Settings.json"))["DeviceInfo"]["CalibrationDateFlg"].AsBool.Value;
        }

        /// <summary>Opens the main window and answers the calibration warning that its first clock tick may show,
        /// as the user does: the box ticked or not, then OK. The warning's text comes back, null when none showed.</summary>
        static NewMainWindow Start(bool tickTheBox, out string warning)
        {
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.OfType<PastMessage>().Where(f => f.Visible && shown == null).ToList())
                {
                    shown = f.Message;
                    if (tickTheBox)
                        Tap((Control)Ui.Field(f, "checkBox1"));
                    Ui.Click(f, "noButton_Click");
                }
            };
            timer.Start();
            var main = new NewMainWindow();
            main.Show();
            Assert.True(BoardFixture.PumpUntil(() => !(bool)Ui.Field(main, "ViewMsg"), 5000));
            timer.Dispose();
            warning = shown;
            return main;
        }

        static void Tap(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Closing the main window would dispose SerialCommand, so it is hidden instead, its clock stopped
        /// and the task singletons it started retired, so later tests start fresh ones.</summary>
        static void Stop(NewMainWindow main)
        {
            main.Hide();
            ((DateTimeTask)Ui.Field(main, "_datetimetask")).Stop();
            Retire(PowerTask.Instance);
            Retire(PCToolTask.Instance);
        }

        /// <summary>Drops the task's handlers (so nothing restarts it), stops it and forgets the singleton.</summary>
        static void Retire(CommandTask task)
        {
            for (Type t = task.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(task, null);
            task.Stop();
            task.Wait();
            task.GetType().GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
