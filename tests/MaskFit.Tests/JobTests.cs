using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MaskFit.Forms;
using MaskFit.Forms.Activities;
using MaskFit.Forms.Database;
using MaskFit.Forms.Hidden;
using MaskFit.Forms.Setup;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>The jobs of the main window's screens, run through their own forms and tasks against the
    /// board stand-in, into a database on the SD-card folder.</summary>
    [Collection("board")]
    public class JobTests
    {
        readonly BoardFixture _board;
        public JobTests(BoardFixture board) { _board = board; }

        FitTest RunFitTest(double fitFactor)
        {
            _board.Set("{\"ambient\":3000,\"fitfactor\":" + fitFactor + "}");
            GlobalSettings g = Settings.Instance.GlobalSettings;
            string saveMode = g.SaveFitTestsToDatabase;
            g.SaveFitTestsToDatabase = GlobalSettings.ValidSaveFitTestsToDatabase[(int)GlobalSettings.SaveFitTestsToDatabaseIndex.SaveAllFitTests];
            var db = Ui.NewSdDatabase();
            try
            {
                var status = AppStatus.Current;
                status.SelectedPeople = db.People_Data[0];
                status.SelectedRespirator = db.Respirator_Data[0];
                status.SelectedProtocol = db.Protocol_Data[0];
                status.MaskSize = "M";
                status.Operator = "op";
                status.DueDate = DateTime.Today.AddYears(1).ToString("yyyy-MM-dd");
                var p = status.SelectedProtocol;
                p.AmbientPurge = p.AmbientSample = p.MaskPurge = 1;
                p.Step[0].MaskSample = p.Step[1].MaskSample = 1;

                var form = new Verify_Employee_and_Respirator_Infomation();
                form.Show();
                Ui.Click(form, "startButton_Click");
                Assert.True(BoardFixture.PumpUntil(() => Ui.Field(form, "_lastestFitTestResult") != null, 60000));
                Database saved = null;
                Assert.True(BoardFixture.PumpUntil(() => (saved = Databases.Instance.Get(db.DatabaseName)) != null && saved.FitTest_Data.Count == 1, 5000));
                Ui.Click(form, "exitButton_Click");
                Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), saved.People_Data[0].TestDate);
                return saved.FitTest_Data[0];
            }
            finally
            {
                g.SaveFitTestsToDatabase = saveMode;
                db.Delete();
            }
        }

        [Fact]
        public void FitTestPassesAtTheBoardsFitFactor()
        {
            FitTest test = RunFitTest(300);
            Assert.InRange(test.OverallFitFactor, 297, 303);
            Assert.InRange(test.FitFactor1, 297, 303);
            Assert.True(test.OverallPass);
        }

        [Fact]
        public void FitTestFailsBelowTheRespiratorsPassLevel()
        {
            FitTest test = RunFitTest(50);    // the demo respirator passes at 100
            Assert.InRange(test.OverallFitFactor, 49, 51);
            Assert.False(test.OverallPass);
        }

        [Fact]
        public void RealtimeTicksCarryTheBoardsConcentrationsAndFitFactor()
        {
            _board.Set("{\"ambient\":2000,\"fitfactor\":400}");
            var task = new RealtimeTask(RealtimeTask.Test.FitFactor);
            ProgressTickEventArgs tick = null;
            task.ProgressTask.ProgressTick += (s, e) => { if (e.FitFactor > 0) tick = e; };
            task.Start();
            try
            {
                Assert.True(BoardFixture.PumpUntil(() => tick != null, 45000));
            }
            finally
            {
                task.Stop();
                task.Wait();
            }
            Assert.InRange(tick.AmbientConcentration, 1990, 2010);
            Assert.InRange(tick.Concentration, 4.9, 5.1);
            Assert.InRange(tick.FitFactor, 396, 404);
        }

        [Fact]
        public void PersonAddedInPeopleEditIsInTheReloadedDatabase()
        {
            var db = Ui.NewSdDatabase();
            using (Ui.AnswerYes())
            {
                var form = new PeopleEdit(true);
                form.Show();
                ((TextBox)Ui.Field(form, "lastNameTextBox")).Text = "Roe";
                ((TextBox)Ui.Field(form, "firstNameTextBox")).Text = "Rita";
                ((TextBox)Ui.Field(form, "idNumberTextBox")).Text = "ID-77";
                Ui.Click(form, "Save_button_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            var reloaded = Databases.Instance.Get(db.DatabaseName);
            db.Delete();
            Assert.Contains(reloaded.People_Data, p => p.LastName == "Roe" && p.FirstName == "Rita" && p.IdNumber == "ID-77");
        }

        [Fact]
        public void MaintenancePageReadsAndSetsTheBoard()
        {
            _board.Set("{\"ambient\":2500,\"fitfactor\":100}");
            MaskFit.Common.SerialCommand.Instance.ValveToAmbient();
            var form = new HiddenPage();
            form.Show();
            try
            {
                var ldMonitor = ((Label[])Ui.Field(form, "adcValues"))[0];
                Assert.True(BoardFixture.PumpUntil(() => ldMonitor.Text != "", 5000));   // the first report
                Assert.Equal("2.50V", ldMonitor.Text);
                Assert.Equal("2500", ((TextBox)Ui.Field(form, "Cnt0textBox")).Text);
                ((NumericUpDown)Ui.Field(form, "pumpUpDown")).Value = 321;
                Ui.Click(form, "setPumpButton_Click");
                Assert.True(BoardFixture.PumpUntil(() => _board.State["wp1"].AsDouble == 321, 5000));
            }
            finally
            {
                Ui.Click(form, "quitApplicationButton_Click");
            }
        }

        [Fact]
        public void DateAndTimeSetsTheBoardsClock()
        {
            var form = new Date_and_Time();
            form.Show();
            form.GetType().GetField("setDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new DateTime(2031, 3, 4));
            ((DateTimePicker)Ui.Field(form, "timePicker")).Value = new DateTime(2031, 3, 4, 5, 6, 7);
            Ui.Click(form, "OK_button_Click");
            Assert.StartsWith("2031-03-04 05:06", _board.State["clock"].AsString);
        }
    }
}
