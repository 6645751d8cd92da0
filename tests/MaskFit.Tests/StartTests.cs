using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MaskFit.Common;
using MaskFit.Forms;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    [Collection("board")]
    public class StartTests
    {
        readonly BoardFixture _board;
        public StartTests(BoardFixture board) { _board = board; }

        /// <summary>One test, one main window. Closing it would dispose SerialCommand, so it is hidden instead,
        /// its clock stopped and the task singletons it started retired, so later tests start fresh ones.</summary>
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

            var main = new NewMainWindow();
            main.Show();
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
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(shutdown.yesButton, new object[] { EventArgs.Empty });
            Assert.True(BoardFixture.PumpUntil(() => _board.State["poff_count"].AsDouble.Value > poffs, 5000));

            // Back to watching the switch, and the board powered again, for the tests that follow.
            PowerTask.Instance.CancelPowerOff();
            Assert.True(BoardFixture.PumpUntil(() => _board.State["led"].AsString == "GREEN", 5000));
            board.Reboot();
            shutdown.Close();
            main.Hide();
            ((DateTimeTask)typeof(NewMainWindow).GetField("_datetimetask", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Stop();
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
