/*
 * Drives the main window's screens end to end: each test sets the board's readings through the
 * shared BoardFixture, opens a form, calls its click handlers by name through Ui, and pumps
 * messages with BoardFixture.PumpUntil until an expected state appears. The tests change
 * process-wide singletons (Settings.Instance, AppStatus.Current, NebulizerTask, Databases), so
 * each saves what it changes and puts it back in a finally block, and SD databases from
 * Ui.NewSdDatabase are deleted there too. Results are read from the form's private fields, from
 * the database reloaded through Databases.Instance, or from the board's State after the screen has
 * sent its commands. Being in the "board" collection keeps these tests from running in parallel
 * with other classes using the same board.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MaskFit.Forms;
using MaskFit.Forms.Activities;
using MaskFit.Forms.Database;
using MaskFit.Forms.Hidden;
using MaskFit.Forms.Setup;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>The jobs of the main window's screens, run through their own forms and tasks against the
    /// board stand-in, into a database on the SD-card folder.</summary>
    [Collection("board")]
    public class JobTests
    {
        /// <summary>
        /// Injected by xUnit for the "board" collection. The tests expect Set to leave keys it is
        /// not given: the validation check still expects ambient 3000 after setting only fitfactor.
        /// </summary>
        readonly BoardFixture _board;
        public JobTests(BoardFixture board) { _board = board; }

        /// <summary>Runs the demo database's first protocol (1-second phases) from the fit-test screen as the
        /// fit-test wizard leaves it, on a new SD database with the given save mode and board settings, then
        /// hands the screen and the database to check before Exit.</summary>
        void RunFitTest(string board, GlobalSettings.SaveFitTestsToDatabaseIndex saveMode, Action<Form, Database> check)
        {
            // The readings are set before the database and form exist, so the first samples the
            // run takes already have them.
            _board.Set(board);
            GlobalSettings g = Settings.Instance.GlobalSettings;
            // The save mode is stored as a string taken from ValidSaveFitTestsToDatabase by the
            // enum's index; the old string goes back in finally.
            string oldSaveMode = g.SaveFitTestsToDatabase;
            g.SaveFitTestsToDatabase = GlobalSettings.ValidSaveFitTestsToDatabase[(int)saveMode];
            // A new SD database, so its first person, respirator and protocol are known rows and
            // its fit-test list starts empty; finally deletes it even when a check fails.
            var db = Ui.NewSdDatabase();
            try
            {
                // The verify form runs its test from AppStatus.Current, so these selections must
                // be in place before it is created.
                var status = AppStatus.Current;
                status.SelectedPeople = db.People_Data[0];
                status.SelectedRespirator = db.Respirator_Data[0];
                status.SelectedProtocol = db.Protocol_Data[0];
                status.MaskSize = "M";
                status.Operator = "op";
                // The due date is kept as a yyyy-MM-dd string, one year from today.
                status.DueDate = DateTime.Today.AddYears(1).ToString("yyyy-MM-dd");
                var p = status.SelectedProtocol;
                // The chained assignment sets all three purge and ambient-sample times to 1
                // second; only the first two steps' mask samples are shortened.
                p.AmbientPurge = p.AmbientSample = p.MaskPurge = 1;
                p.Step[0].MaskSample = p.Step[1].MaskSample = 1;

                var form = new Verify_Employee_and_Respirator_Infomation();
                form.Show();
                Ui.Click(form, "startButton_Click");
                // The run is over once the form holds a result in _lastestFitTestResult; up to 60
                // seconds are allowed for it.
                Assert.True(BoardFixture.PumpUntil(() => Ui.Field(form, "_lastestFitTestResult") != null, 60000));
                // The check runs while the form is still open, because Exit closes it.
                check(form, db);
                Ui.Click(form, "exitButton_Click");
            }
            finally
            {
                g.SaveFitTestsToDatabase = oldSaveMode;
                db.Delete();
            }
        }

        [Fact]
        public void FitTestPassesAtTheBoardsFitFactorIsSavedAndPrints()
        {
            // With ambient 3000 and fit factor 300, the board's mask level works out to 3000 / 300
            // = 10, and the saved fit factors must come back within 1% of 300.
            RunFitTest("{\"ambient\":3000,\"fitfactor\":300}", GlobalSettings.SaveFitTestsToDatabaseIndex.SaveAllFitTests, (form, db) =>
            {
                Database saved = null;
                // The save arrives later than the result, so the database is reloaded by name
                // until it holds exactly one fit test.
                Assert.True(BoardFixture.PumpUntil(() => (saved = Databases.Instance.Get(db.DatabaseName)) != null && saved.FitTest_Data.Count == 1, 5000));
                FitTest test = saved.FitTest_Data[0];
                Assert.InRange(test.OverallFitFactor, 297, 303);
                Assert.InRange(test.FitFactor1, 297, 303);
                Assert.True(test.OverallPass);
                // The test record carries the serial number reported by the board.
                Assert.Equal(_board.State["serial"].AsString, test.SerialNumber);
                // Saving also stamps today's date on the person's TestDate.
                Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), saved.People_Data[0].TestDate);

                // Printing goes to files in this folder; the one file new after the click is the
                // printed page, and Single fails on none or several.
                string printer = Environment.GetEnvironmentVariable("MASKFIT_PRINTER_DIR");
                string[] before = Directory.GetFiles(printer);
                Ui.Click(form, "printButton_Click");
                using (var page = new Bitmap(Directory.GetFiles(printer).Except(before).Single()))
                {
                    // Every 4th pixel in each direction is sampled and counted as ink when its
                    // brightness is under 0.5; more than 500 dark samples shows the page is not
                    // blank.
                    int ink = 0;
                    for (int y = 0; y < page.Height; y += 4)
                        for (int x = 0; x < page.Width; x += 4)
                            if (page.GetPixel(x, y).GetBrightness() < 0.5f) ink++;
                    Assert.True(ink > 500, "ink " + ink);
                }
            });
        }

        /// <summary>With "save passed fit tests only" a failed test is not saved. The generator, on, is asked ON
        /// while the ambient level is at or below the ON value and OFF once it is at or above the OFF value
        /// (the listener raises the board's level when it is asked ON).</summary>
        [Fact]
        public void FailedFitTestIsNotSavedAndTheGeneratorFollowsTheAmbient()
        {
            // Every generator setting changed below is saved here and restored in finally.
            Settings s = Settings.Instance;
            string ip = s.PCToolSettings.GeneratorIP;
            int port = s.PCToolSettings.GeneratorPort, connection = s.PCToolSettings.GeneratorConnection;
            int onValue = s.GlobalSettings.GeneratorONValue, offValue = s.GlobalSettings.GeneratorOFFValue;
            bool on = s.GlobalSettings.GeneratorON;
            // Port 0 lets the system pick a free port, read back from LocalEndpoint for the
            // generator settings.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            s.PCToolSettings.GeneratorIP = "127.0.0.1";
            s.PCToolSettings.GeneratorPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            s.PCToolSettings.GeneratorConnection = 0;
            s.GlobalSettings.GeneratorON = true;
            // With ambient 3000 at the start, 3000 ≤ 4000 gets the generator asked ON; the
            // listener then raises ambient to 6000, and 6000 ≥ 5000 gets it asked OFF.
            s.GlobalSettings.GeneratorONValue = 4000;
            s.GlobalSettings.GeneratorOFFValue = 5000;
            var lines = new List<string>();
            // Accepts one connection and reads its lines until it closes; each line raises ambient
            // to 6000 and is recorded under the lock, because the test thread reads the list while
            // this runs.
            Task.Run(() =>
            {
                using (var reader = new StreamReader(listener.AcceptTcpClient().GetStream()))
                    for (string line; (line = reader.ReadLine()) != null; )
                    {
                        _board.Set("{\"ambient\":6000}");
                        lock (lines) lines.Add(line);
                    }
            });
            NebulizerTask generator = NebulizerTask.Instance;
            generator.Start();   // as the main window starts it with the generator on
            try
            {
                RunFitTest("{\"ambient\":3000,\"fitfactor\":20}", GlobalSettings.SaveFitTestsToDatabaseIndex.SavePassedFitTestsOnly, (form, db) =>
                {
                    // With fit factor 20 the result fails, and in passed-only mode the database
                    // must stay without fit tests.
                    Assert.False(((FitTest)Ui.Field(form, "_lastestFitTestResult")).OverallPass);
                    Assert.Empty(db.FitTest_Data);
                });
                // The first two lines sent must be ON then OFF, in that order.
                Assert.True(BoardFixture.PumpUntil(() => { lock (lines) return lines.Count >= 2; }, 5000));
                lock (lines) Assert.Equal(new[] { "ON", "OFF" }, lines.Take(2));
            }
            finally
            {
                // The task is stopped and waited for before its connection is closed, and only
                // then is the listener stopped.
                generator.Stop();
                generator.Wait();
                generator.Disconnect();
                listener.Stop();
                s.PCToolSettings.GeneratorIP = ip;
                s.PCToolSettings.GeneratorPort = port;
                s.PCToolSettings.GeneratorConnection = connection;
                s.GlobalSettings.GeneratorON = on;
                s.GlobalSettings.GeneratorONValue = onValue;
                s.GlobalSettings.GeneratorOFFValue = offValue;
            }
        }

        /// <summary>The daily check as the main window opens it, with 1-second samples: a failed first step
        /// offers Retry and has saved nothing; the retried run passes and is saved with the board's values.</summary>
        [Fact]
        public void ValidationCheckRetriesAFailedStepAndSavesThePassingRun()
        {
            // A copy built from the old settings' JsonObject is changed instead of the original,
            // so putting the old object back in finally undoes everything.
            ValidationCheckSettings oldTimes = Settings.Instance.ValidationCheckSettings;
            var v = Settings.Instance.ValidationCheckSettings = new ValidationCheckSettings(oldTimes.JsonObject);
            // Purges take 0 seconds and samples 1 second, so each step of the check is short.
            v.MinMaskPurgeTime = v.ZeroMaskPurgeTime = v.MaxAmbientPurgeTime = v.MaxMaskPurgeTime = 0;
            v.MinMaskSampleTime = v.ZeroMaskSampleTime = v.MaxAmbientSampleTime = v.MaxMaskSampleTime = 1;
            var db = Ui.NewSdDatabase();
            _board.Set("{\"ambient\":500,\"fitfactor\":1}");   // filter off, ambient under the minimum 1000
            int savedAtFailure = -1;
            // A WinForms timer ticks on the UI thread while PumpUntil pumps messages, so it can
            // reach a box the check shows modally.
            var retry = new System.Windows.Forms.Timer { Interval = 100 };
            retry.Tick += (sender, e) =>
            {
                // Any visible form other than the check itself that has a Retry button is the
                // failure box.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is ValidationCheck)).ToList())
                {
                    Button button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Retry");
                    if (button == null) continue;
                    // Records how many daily rows exist when Retry is offered (−1 means it never
                    // was), raises ambient to 3000 so the retried run can pass, then retries.
                    savedAtFailure = db.Daily_Data.Count;
                    _board.Set("{\"ambient\":3000}");
                    button.PerformClick();
                }
            };
            AppStatus.Current.LocalId = "1033";   // as the main window reads it from the host at start
            var form = new ValidationCheck();
            form.Show();
            try
            {
                retry.Start();
                Ui.Click(form, "startButton_Click");
                var status = (TextBox)Ui.Field(form, "statusTextBox");
                // After the retry the run gets as far as asking for the HEPA filter.
                Assert.True(BoardFixture.PumpUntil(() => status.Text == Resources.TEXT_AttachHEPAFilter, 20000));
                // 0 shows both that the Retry box appeared and that the failed step saved nothing.
                Assert.Equal(0, savedAtFailure);
                _board.Set("{\"fitfactor\":20000}");   // HEPA filter on
                Ui.Click(form, "startButton_Click");
                Database saved = null;
                // Start is clicked again with the filter on, and the database is reloaded until it
                // holds one daily row.
                Assert.True(BoardFixture.PumpUntil(() => (saved = Databases.Instance.Get(db.DatabaseName)) != null && saved.Daily_Data.Count == 1, 20000));
                Daily daily = saved.Daily_Data[0];
                // The saved particle count is the ambient of 3000 set before Retry, and the
                // maximum fit factor is the board's 20000.
                Assert.Equal(3000, daily.Particle, 3);
                Assert.Equal(0.15, daily.Zero, 3);
                Assert.Equal(20000, daily.MaximumFitFactor, 0);
                Assert.True(daily.Pass);
            }
            finally
            {
                // The timer is disposed first, so it cannot click anything while the form closes.
                retry.Dispose();
                Ui.Click(form, "exitButton_Click");
                Settings.Instance.ValidationCheckSettings = oldTimes;
                db.Delete();
            }
        }

        /// <summary>PrintScreen on a dialog saves a PNG under the USB stick's Screenshots, the first time too
        /// on a stick with no MaskFit folder yet.</summary>
        [Fact]
        public void PrintScreenOnADialogSavesAPngOnAFreshStick()
        {
            // "/Hard Disk" is the USB stick's root; an existing MaskFit folder is moved aside, so
            // the stick has none when PrintScreen is pressed.
            const string maskFit = "/Hard Disk/MaskFit", aside = "/Hard Disk/MaskFit.aside", shots = "/Hard Disk/Screenshots";
            Directory.CreateDirectory("/Hard Disk");
            bool had = Directory.Exists(maskFit);
            if (had) Directory.Move(maskFit, aside);
            // The screenshots already there are listed, so the new one can be picked out.
            string[] before = Directory.Exists(shots) ? Directory.GetFiles(shots) : new string[0];
            var form = new MaskFit.Forms.Activities.DailyCheckSettings();
            form.Show();
            try
            {
                // Calls the form's protected OnKeyUp by reflection, the way a PrintScreen key
                // release reaches it.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.PrintScreen) });
                // Single requires exactly one new file.
                string shot = Directory.GetFiles(shots).Except(before).Single();
                Assert.EndsWith(".png", shot);
                using (var image = Image.FromFile(shot))
                    Assert.Equal(ImageFormat.Png, image.RawFormat);
            }
            finally
            {
                Ui.Click(form, "exitButton_Click");
                // The MaskFit folder made while saving the screenshot is removed before the old
                // one is moved back.
                Directory.Delete(maskFit, true);
                if (had) Directory.Move(aside, maskFit);
            }
        }

        [Fact]
        public void RealtimeTicksCarryTheBoardsConcentrationsAndFitFactor()
        {
            // Ambient 2000 and fit factor 400 give a mask concentration of 2000 / 400 = 5.
            _board.Set("{\"ambient\":2000,\"fitfactor\":400}");
            var task = new RealtimeTask(RealtimeTask.Test.FitFactor);
            ProgressTickEventArgs tick = null;
            // Only ticks that carry a fit factor are kept, and each one replaces the last.
            task.ProgressTask.ProgressTick += (s, e) => { if (e.FitFactor > 0) tick = e; };
            task.Start();
            try
            {
                Assert.True(BoardFixture.PumpUntil(() => tick != null, 45000));
            }
            finally
            {
                // The task is stopped and waited for before the checks, so tick no longer changes
                // under them.
                task.Stop();
                task.Wait();
            }
            // Ambient must be within 0.5% of 2000, concentration and fit factor within 2% and 1%.
            Assert.InRange(tick.AmbientConcentration, 1990, 2010);
            Assert.InRange(tick.Concentration, 4.9, 5.1);
            Assert.InRange(tick.FitFactor, 396, 404);
        }

        /// <summary>The maintenance page shows the board's pump, concentration and, once the pro mode is turned
        /// on in the time settings its Setting button opens, the sheath pump; Set sends the pump value.</summary>
        [Fact]
        public void MaintenancePageReadsAndSetsTheBoard()
        {
            // The page's pump box shows wp1 and its sheath-pump box shows wp4.
            _board.Set("{\"ambient\":2500,\"fitfactor\":100,\"wp1\":456,\"wp4\":3210}");
            // With the valve on ambient, the concentration box shows the ambient 2500.
            MaskFit.Common.SerialCommand.Instance.ValveToAmbient();
            ValidationCheckSettings model = Settings.Instance.ValidationCheckSettings;
            // Pro mode is turned off first, so only the settings dialog can turn it on; the old
            // value is restored in finally.
            bool proMode = model.ModelSel;
            model.ModelSel = false;
            var form = new HiddenPage();
            form.Show();
            // The Setting button opens the time-settings dialog modally; this timer marks pro mode
            // on and closes the dialog so the click returns.
            var closeSettings = new System.Windows.Forms.Timer { Interval = 100 };
            closeSettings.Tick += (sender, e) =>
            {
                foreach (var dialog in Application.OpenForms.OfType<ValidationCheckTimeSetting>().ToList())
                {
                    model.ModelSel = true;   // turned on there (its hidden box, then Save)
                    dialog.Close();
                }
            };
            // Message boxes are matched by type name and closed with OK, so the rejected input
            // below does not block.
            var closeMessages = new System.Windows.Forms.Timer { Interval = 100 };
            closeMessages.Tick += (sender, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    box.DialogResult = DialogResult.OK;
            };
            try
            {
                var concentration = (TextBox)Ui.Field(form, "Cnt0textBox");
                Assert.True(BoardFixture.PumpUntil(() => concentration.Text == "2500", 5000));
                var pump = (NumericUpDown)Ui.Field(form, "pumpUpDown");
                Assert.Equal(456, pump.Value);
                pump.Value = 321;
                Ui.Click(form, "setPumpButton_Click");
                // Set writes 321 to the board's wp1.
                Assert.True(BoardFixture.PumpUntil(() => _board.State["wp1"].AsDouble == 321, 5000));

                // The coefficient's Send takes a number only, and sends nothing but it.
                closeMessages.Start();
                var coefficient = (TextBox)Ui.Field(form, "CoefficienttextBox");
                coefficient.Text = "abc";
                Ui.Click(form, "SendBuuton_Click");
                // wp1 is moved to 400, so a resent pump value of 321 would show up in the check
                // after the coefficient is sent.
                _board.Set("{\"wp1\":400}");
                coefficient.Text = "2.5";
                Ui.Click(form, "SendBuuton_Click");
                // "abc" was turned down; only 2.5 reaches the board's coefficient.
                Assert.Equal(2.5, _board.State["coeff"].AsDouble);
                Assert.False(BoardFixture.PumpUntil(() => _board.State["wp1"].AsDouble != 400, 1000), "the pump value was sent again");

                closeSettings.Start();
                Ui.Click(form, "settingButton_Click");
                // Once pro mode is on, the sheath pump box shows the board's wp4 of 3210.
                Assert.Equal(3210, ((NumericUpDown)Ui.Field(form, "peltierUpDown")).Value);
            }
            finally
            {
                // The timer is disposed before pro mode is restored, so it cannot turn it on
                // again.
                closeSettings.Dispose();
                model.ModelSel = proMode;
                Ui.Click(form, "quitApplicationButton_Click");
                closeMessages.Dispose();
            }
        }

        [Fact]
        public void DateAndTimeSetsTheBoardsClock()
        {
            var form = new Date_and_Time();
            form.Show();
            // The date comes from the form's private setDate field, set here by reflection, and
            // the time from the time picker.
            form.GetType().GetField("setDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new DateTime(2031, 3, 4));
            ((DateTimePicker)Ui.Field(form, "timePicker")).Value = new DateTime(2031, 3, 4, 5, 6, 7);
            Ui.Click(form, "OK_button_Click");
            // Only the date, hour and minute are compared; seconds are not checked.
            Assert.StartsWith("2031-03-04 05:06", _board.State["clock"].AsString);
        }
    }
}
