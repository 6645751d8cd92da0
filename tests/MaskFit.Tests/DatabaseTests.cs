/*
 * These tests drive the database screens from the administration menu. Each test shows a form,
 * starts a Dialogs script for the modal dialogs a tap will open, and then calls the tap's handler
 * through Ui.Click. That call returns only after those dialogs close. Results are checked against
 * a fresh load from Databases.Instance, so a test proves what reached the .mfdb file in the
 * SD-card or USB folder, not what the form holds in memory. Tests share
 * AppStatus.Current.SelectedDatabase and the storage folders, and each removes the files it
 * created.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MaskFit.Forms;
using MaskFit.Forms.Database;
using MaskFit.Forms.Setup;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>The database screens of the administration menu, run through their own forms and the
    /// dialogs they open, into databases on the SD-card and USB folders.</summary>
    [Collection("board")]
    public class DatabaseTests
    {
        public DatabaseTests(BoardFixture board) { }

        /// <summary>Acts on the dialogs a tap opens: each step runs on the newest open form once it is of
        /// the step's type and takes clicks. After a failing step, or 20 s, it closes the open dialogs
        /// so that the tap returns.</summary>
        sealed class Dialogs : Timer
        {
            /// <summary>
            /// Each step pairs a form's type name with the action to run on it, in the order the
            /// dialogs are expected to appear.
            /// </summary>
            readonly (string form, Action<Form> act)[] _steps;
            /// <summary>
            /// The clock starts at construction, so the 20 s limit counts from before the tap, not
            /// from the first dialog.
            /// </summary>
            readonly Stopwatch _time = Stopwatch.StartNew();
            /// <summary>
            /// Index of the next step to run; it equals _steps.Length once every step has been
            /// taken.
            /// </summary>
            int _next;
            /// <summary>
            /// The first exception a step threw, kept so that AssertDone reports it on the test
            /// thread.
            /// </summary>
            Exception _error;

            /// <summary>
            /// The timer starts at once, so the script must be built before the tap whose handler
            /// blocks while its dialogs are open.
            /// </summary>
            public Dialogs(params (string form, Action<Form> act)[] steps)
            {
                _steps = steps;
                Interval = 100;
                Tick += OnTick;
                Start();
            }

            /// <summary>
            /// Call this after the tap returns: it fails if any step threw, or if a dialog never
            /// appeared and steps were left over.
            /// </summary>
            public void AssertDone()
            {
                Assert.Null(_error);
                Assert.Equal(_steps.Length, _next);
            }

            void OnTick(object sender, EventArgs e)
            {
                // Application.OpenForms lists forms in the order they opened, so the last visible
                // one is the dialog on top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null) return;
                // Once a step has failed or time is up, only modal forms are closed, one per tick,
                // so the form the test showed stays open while each nested tap returns.
                if (_error != null || _time.ElapsedMilliseconds > 20000)
                {
                    if (top.Modal) top.Close();
                    return;
                }
                // The tick waits while the top form is not the expected type or clicks are
                // disabled. A dialog that opens after the last step is left alone.
                if (_next == _steps.Length || top.GetType().Name != _steps[_next].form || FormUtils.IsDisableClick()) return;
                // The index advances before the action runs, so a tick that fires while the action
                // is still queued cannot take the same step twice.
                Action<Form> act = _steps[_next++].act;
                // The step is posted to the form's queue so the tick handler returns first. An
                // exception is stored for AssertDone instead of escaping into the message loop.
                top.BeginInvoke(new Action(() => { try { act(top); } catch (Exception x) { _error = x; } }));
            }
        }

        /// <summary>
        /// Sets the private text box's Text directly, which raises its change events as typing
        /// would.
        /// </summary>
        static void Enter(Form form, string textBox, string text) { ((TextBox)Ui.Field(form, textBox)).Text = text; }

        /// <summary>
        /// Adds "Older" and then "Latest", so FitTest_Data[1] is the latest test. DataTouched must
        /// be set for Synchronize to write the records. The database is then loaded anew and
        /// selected.
        /// </summary>
        static Database SdDatabaseWithTwoFitTests()
        {
            var db = Ui.NewSdDatabase();
            db.FitTest_Data.Add(new FitTest { LastName = "Older", FirstName = "Ann", TestDate = "2026-01-05 09:00:00", DueDate = "2027-01-05", Exercise1 = "NORMAL BREATHING", FitFactor1 = 150, OverallFitFactor = 150 });
            db.FitTest_Data.Add(new FitTest { LastName = "Latest", FirstName = "Bob", TestDate = "2026-02-07 10:30:00", DueDate = "2027-02-07", Exercise1 = "NORMAL BREATHING", FitFactor1 = 420, OverallFitFactor = 420, OverallPass = true });
            db.DataTouched = true;
            Assert.True(db.Synchronize());
            return AppStatus.Current.SelectedDatabase = Databases.Instance.Get(db.DatabaseName);
        }

        [Fact]
        public void NewRespiratorIsSavedWithItsPassLevel()
        {
            var db = Ui.NewSdDatabase();
            // The constructor argument is passed as the administration screens pass it.
            var form = new RespiratorsSelect(false);
            form.Show();
            // AnswerYes clears the confirmation panels that Save and Exit may show; disposing it
            // stops the timer.
            using (Ui.AnswerYes())
            using (var dialogs = new Dialogs(("RespiratorsEdit", f =>
            {
                Enter(f, "manufacturerTextBox", "Acme");
                Enter(f, "modelTextBox", "R7");
                Enter(f, "typeTextBox", "Full");
                Enter(f, "passValueTextBox", "250.5");
                Ui.Click(f, "saveButton_Click");
            })))
            {
                // This call returns only after RespiratorsEdit has saved and closed.
                Ui.Click(form, "newButton_Click");
                dialogs.AssertDone();
            }
            // The demo database's "Maker M1 Half" sorts after the new respirator; the new one is selected.
            Assert.Equal("Acme", ((Respirator)((ComboBox)Ui.Field(form, "respiratorListComboBox")).SelectedItem).Manufacturer);
            Ui.Click(form, "exitButton_Click");
            // The database is reloaded after Exit and read before Delete. The assertion comes
            // after Delete, so the file is removed even if this last check fails.
            var reloaded = Databases.Instance.Get(db.DatabaseName);
            db.Delete();
            // The pass level is typed as "250.5" and must come back as the number 250.5.
            Assert.Contains(reloaded.Respirator_Data, r => r.Manufacturer == "Acme" && r.Model == "R7" && r.MaskStyle == "Full" && r.FitFactorPassLevel == 250.5);
        }

        [Fact]
        public void PersonAddedInPeopleEditIsInTheReloadedDatabase()
        {
            var db = Ui.NewSdDatabase();
            var form = new PeopleSelect(false);
            form.Show();
            using (Ui.AnswerYes())
            using (var dialogs = new Dialogs(("PeopleEdit", f =>
            {
                Enter(f, "lastNameTextBox", "Abara");
                Enter(f, "firstNameTextBox", "Rita");
                Enter(f, "idNumberTextBox", "ID-77");
                Ui.Click(f, "Save_button_Click");
            })))
            {
                Ui.Click(form, "New_button_Click");
                dialogs.AssertDone();
            }
            // The demo database's "Doe, Jane" sorts after the new person; the new one is selected.
            Assert.Equal("Abara", ((People)((ComboBox)Ui.Field(form, "peopleComboBox")).SelectedItem).LastName);
            Ui.Click(form, "Exit_button_Click");
            var reloaded = Databases.Instance.Get(db.DatabaseName);
            db.Delete();
            Assert.Contains(reloaded.People_Data, p => p.LastName == "Abara" && p.FirstName == "Rita" && p.IdNumber == "ID-77");
        }

        [Fact]
        public void NewProtocolWithTwoExercisesIsSavedAndItsNameIsNotTakenTwice()
        {
            var db = Ui.NewSdDatabase();
            // The same name action is used in both runs, so the second run asks for a name that is
            // already taken.
            Action<Form> name = f => { Enter(f, "protocolNameTextBox", "Job protocol"); Ui.Click(f, "okButton_Click"); };
            Action<Form> append = f => Ui.Click(f, "Appendbutton_Click");
            // Builds a ProtocolsExercise step that sets the mask sample time in seconds and
            // confirms the exercise name.
            Func<string, int, Action<Form>> exercise = (exerciseName, seconds) => f =>
            {
                ((MaskFit.CustomControls.MFDecimalUpDown)Ui.Field(f, "maskSampleTimeUpDown")).Value = seconds;
                Enter(f, "newExerciseNameTextBox", exerciseName);
                Ui.Click(f, "okButton_Click");
            };
            using (Ui.AnswerYes())    // Exit and Back confirm discarding the changes
            {
                var form = new ProtocolsSelect(false);
                form.Show();
                // Each Append from ProtocolsDetail opens ProtocolsExercise, so SQUAT and BEND are
                // added in that order before Save and Exit.
                using (var dialogs = new Dialogs(("ProtocolsNew", name),
                    ("ProtocolsDetail", append), ("ProtocolsExercise", exercise("SQUAT", 30)),
                    ("ProtocolsDetail", append), ("ProtocolsExercise", exercise("BEND", 45)),
                    ("ProtocolsDetail", f => { Ui.Click(f, "Savebutton_Click"); Ui.Click(f, "exitButton_Click"); })))
                {
                    Ui.Click(form, "newButton_Click");
                    dialogs.AssertDone();
                }
                // The repeated name brings up a MessageBoxForm, answered OK. ProtocolsNew then
                // stays open and is left through its Exit.
                using (var dialogs = new Dialogs(("ProtocolsNew", name),
                    ("MessageBoxForm", f => f.DialogResult = DialogResult.OK),
                    ("ProtocolsNew", f => Ui.Click(f, "exitButton_Click"))))
                {
                    Ui.Click(form, "newButton_Click");
                    dialogs.AssertDone();
                }
                Ui.Click(form, "backButton_Click");
            }
            var reloaded = Databases.Instance.Get(db.DatabaseName);
            db.Delete();
            var saved = Assert.Single(reloaded.Protocol_Data, p => p.ProtocolName == "Job protocol");
            // The third step must be empty with 0 s, which shows that only the two exercises were
            // saved.
            Assert.Equal(new[] { "SQUAT:30", "BEND:45", ":0" }, saved.Step.Take(3).Select(s => s.Exercise + ":" + s.MaskSample));
        }

        [Fact]
        public void FitTestReportsPreselectTheLatestAndPrintItsPage()
        {
            var db = SdDatabaseWithTwoFitTests();
            // Print output goes to this folder. The listing taken before lets the test count and
            // delete only the pages it made.
            string printer = Environment.GetEnvironmentVariable("MASKFIT_PRINTER_DIR") ?? "/tmp/maskfit-printer";
            Directory.CreateDirectory(printer);
            string[] before = Directory.GetFiles(printer);
            var form = new Fit_Test_ReportsSelect();
            form.Show();
            try
            {
                var list = (ComboBox)Ui.Field(form, "fitTestReportsComboBox");
                // The list starts with a blank entry whose LastName is null, then holds the
                // records in database order.
                Assert.Equal(new[] { "", "Older", "Latest" }, list.Items.Cast<FitTest>().Select(t => t.LastName ?? ""));
                Assert.Equal("Latest", ((FitTest)Ui.Field(form, "_selectedFitTest")).LastName);
                Ui.Click(form, "printButton_Click");
                // The same record is printed directly so its page can be compared byte for byte
                // with the page the button printed.
                Assert.True(FormUtils.Print(db.FitTest_Data[1], false, "Latest record"));   // the same record printed for comparison
                // New pages are sorted by path. The first must carry the Fit_Test_Report_ prefix
                // and both must match.
                string[] pages = Directory.GetFiles(printer).Except(before).OrderBy(f => f).ToArray();
                Assert.Equal(2, pages.Length);
                Assert.StartsWith("Fit_Test_Report_", Path.GetFileName(pages[0]));
                Assert.Equal(File.ReadAllBytes(pages[1]), File.ReadAllBytes(pages[0]));
            }
            finally
            {
                // Cleanup in finally closes the form and removes the database and pages even when
                // an assertion failed.
                Ui.Click(form, "exitButton_Click");
                db.Delete();
                foreach (string page in Directory.GetFiles(printer).Except(before))
                    File.Delete(page);
            }
        }

        [Fact]
        public void SelectDatabaseLoadsFromTheSdCardAndTheUsbFolder()
        {
            var sd = Ui.NewSdDatabase();
            string usbName = sd.DatabaseName + "Usb";
            Assert.True(Databases.Instance.GetDemoDatabase().Save(usbName, DataSource.UsbStorage));
            var admin = new AdministrationWindow();
            admin.Show();
            // Load picks the storage-qualified entry in Select_database, loads it and exits. It
            // then checks both the selected database and the name shown on the administration
            // window.
            void Load(string name, DataSource source)
            {
                string item = Database.GetDatabaseNameWithStorage(name, source);
                using (var dialogs = new Dialogs(
                    ("Select_database", f => { ((ComboBox)Ui.Field(f, "databaseNameCombo")).SelectedItem = item; Ui.Click(f, "loadButton_Click"); }),
                    ("Select_database", f => Ui.Click(f, "exitButton_Click"))))
                {
                    Ui.Click(admin, "selectDatabaseButton_Click");
                    dialogs.AssertDone();
                }
                Assert.Equal(item, AppStatus.Current.SelectedDatabase.DatabaseNameWithStorage);
                Assert.Equal(name, ((Label)Ui.Field(admin, "activitiesTabLabel")).Text);
            }
            try
            {
                Load(usbName, DataSource.UsbStorage);
                // A stick copy changed since it was loaded is warned of once, then written over.
                string usbFile = "/Hard Disk/MaskFit/" + usbName + ".mfdb";
                DateTime loaded = File.GetLastWriteTime(usbFile);
                // Moving the file time back 5 minutes makes the file differ from the time recorded
                // at load, so the next save sees an outside change.
                File.SetLastWriteTime(usbFile, loaded.AddMinutes(-5));
                int warnings = 0;
                using (var answer = new Timer { Interval = 100 })
                {
                    answer.Tick += (s, e) =>
                    {
                        foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        {
                            // On a second warning the original time is restored so the save can
                            // finish; the count of 1 checked after the save then fails.
                            if (++warnings > 1) File.SetLastWriteTime(usbFile, loaded);   // ends a repeating warning
                            box.DialogResult = DialogResult.OK;
                        }
                    };
                    answer.Start();
                    // SavePeople blocks while its warning box is open. The timer answers it from
                    // inside that modal loop.
                    Assert.True(FormUtils.SavePeople(new People { LastName = "Usb", FirstName = "Una", IdNumber = "U-1" }, AppStatus.Current.SelectedDatabase));
                }
                Assert.Equal(1, warnings);
                Assert.Contains(Databases.Instance.Get(usbName).People_Data, p => p.LastName == "Usb");
                Load(sd.DatabaseName, DataSource.InternalSdCard);
            }
            finally
            {
                Ui.Click(admin, "backButton_Click");
                sd.Delete();
                File.Delete("/Hard Disk/MaskFit/" + usbName + ".mfdb");
                // Copies that this database left in the Restore folder start with its name and are
                // removed here.
                foreach (string backup in Directory.GetFiles("/Hard Disk/MaskFit/Restore", usbName + "*"))
                    File.Delete(backup);
            }
        }

        /// <summary>
        /// Fills SaveDatabaseDialog with the name, chooses the SD card and saves, so the new file
        /// lands in /Storage_Card/MaskFit.
        /// </summary>
        static Dialogs SaveAs(string name)
        {
            return new Dialogs(("SaveDatabaseDialog", f =>
            {
                Enter(f, "databaseNameTextBox", name);
                ((RadioButton)Ui.Field(f, "sdRadioButton")).PerformClick();
                Ui.Click(f, "saveButton_Click");
            }));
        }

        [Fact]
        public void ToolsCopyCleanCopyCountAndDeleteTheDatabase()
        {
            var db = SdDatabaseWithTwoFitTests();
            string copy = db.DatabaseName + "Copy", clean = db.DatabaseName + "Clean";
            var tools = new Advanced_Database_Tools();
            tools.Show();
            try
            {
                // Copy and CleanCopy each open their own SaveDatabaseDialog, one button per pass.
                foreach (var (button, name) in new[] { ("Copy_button_Click", copy), ("CleanCopy_button_Click", clean) })
                    using (var dialogs = SaveAs(name))
                    {
                        Ui.Click(tools, button);
                        dialogs.AssertDone();
                    }
                Database copied = Databases.Instance.Get(copy), cleaned = Databases.Instance.Get(clean);
                // Expected counts: the full copy keeps 1 person and 2 fit tests, while the clean
                // copy keeps the person and drops the fit tests.
                Assert.Equal(new[] { 1, 2, 1, 0 }, new[] { copied.People_Data.Count, copied.FitTest_Data.Count, cleaned.People_Data.Count, cleaned.FitTest_Data.Count });
                Ui.Click(tools, "Statistics_button_Click");
                // The statistics text is built from the resource formats, so the checks use the
                // same formats with the expected counts.
                Assert.Contains(string.Format(Resources.FMT1_People, 1), ((Label)Ui.Field(tools, "statisticsLeftLabel")).Text);
                Assert.Contains(string.Format(Resources.FMT1_FitTestResults, 2), ((Label)Ui.Field(tools, "statisticsRightLabel")).Text);

                ((ComboBox)Ui.Field(tools, "availableDatabasesComboBox")).SelectedItem = Database.GetDatabaseNameWithStorage(copy, DataSource.InternalSdCard);
                // Delete asks for confirmation in a MessageBoxForm, which is answered Yes.
                using (var dialogs = new Dialogs(("MessageBoxForm", f => f.DialogResult = DialogResult.Yes)))
                {
                    Ui.Click(tools, "Delete_button_Click");
                    dialogs.AssertDone();
                }
                Assert.Null(Databases.Instance.Get(copy));
            }
            finally
            {
                Ui.Click(tools, "Exit_button_Click");
                // The files are removed directly. File.Delete does not throw for a file that is
                // already gone, such as the deleted copy.
                foreach (string name in new[] { db.DatabaseName, copy, clean })
                    File.Delete("/Storage_Card/MaskFit/" + name + ".mfdb");
            }
        }

        [Fact]
        public void CreateNewRefusesTheEmptyNameAndSavesAnEmptyDatabase()
        {
            // No database is selected, so Create New starts without a current database.
            AppStatus.Current.SelectedDatabase = null;
            string name = "Job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var tools = new Advanced_Database_Tools();
            tools.Show();
            try
            {
                // a tap reaches the Save button only while it is enabled
                using (var dialogs = new Dialogs(("SaveDatabaseDialog", f =>
                    Ui.Click(f, ((Control)Ui.Field(f, "saveButton")).Enabled ? "saveButton_Click" : "cancelButton_Click"))))
                {
                    Ui.Click(tools, "CreateNew_button_Click");
                    dialogs.AssertDone();
                }
                // A save with an empty name would have written a file named only ".mfdb" to one of
                // the two folders.
                Assert.False(File.Exists("/Hard Disk/MaskFit/.mfdb") || File.Exists("/Storage_Card/MaskFit/.mfdb"));
                using (var dialogs = SaveAs(name))
                {
                    Ui.Click(tools, "CreateNew_button_Click");
                    dialogs.AssertDone();
                }
                var created = Databases.Instance.Get(name);
                // The SD radio button chosen in SaveAs decides the data source of the created
                // database.
                Assert.Equal(DataSource.InternalSdCard, created.DataSource);
                Assert.Empty(created.People_Data);
            }
            finally
            {
                Ui.Click(tools, "Exit_button_Click");
                File.Delete("/Storage_Card/MaskFit/" + name + ".mfdb");
                // Any empty-name files from the first attempt are removed as well.
                File.Delete("/Hard Disk/MaskFit/.mfdb");
                File.Delete("/Storage_Card/MaskFit/.mfdb");
            }
        }
    }
}
