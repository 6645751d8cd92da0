/*
 * Drives the Setup screens the way a user would: each test shows a form, fills controls reached by
 * name through Ui.Field, invokes handlers through Ui.Click, and reloads the settings file to see
 * what was stored. KeepingSettings wraps every test that writes settings. It restores the file and
 * hands the reloaded settings to a callback that copies one section back into Settings.Instance,
 * so later tests start from the original values. Tests that change the BoardFixture state or the
 * environment set them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Forms;
using MaskFit.Forms.Hidden;
using MaskFit.Forms.Setup;
using MaskFit.Models;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>The Setup menu's screens (and the maintenance page's time settings), each opened as its
    /// caller opens it and saved through its own buttons.</summary>
    [Collection("board")]
    public class SetupTests
    {
        const string SettingsFile = "/Storage_Card/Settings.json";
        readonly BoardFixture _board;
        public SetupTests(BoardFixture board) { _board = board; }

        /// <summary>Runs the test, then puts the settings file back and hands its reload to restore.</summary>
        static void KeepingSettings(Action<Settings> restore, Action test)
        {
            // A null marks that no settings file existed, so the finally block deletes whatever
            // the test wrote.
            string old = File.Exists(SettingsFile) ? File.ReadAllText(SettingsFile) : null;
            try { test(); }
            finally
            {
                if (old != null) File.WriteAllText(SettingsFile, old); else File.Delete(SettingsFile);
                // The forms changed the live settings in memory, so the caller copies its section
                // from a fresh load to undo that as well.
                restore(Ui.LoadSettings());
            }
        }

        /// <summary>Sets and saves the margins (inches), prints the test page; returns where its ink starts
        /// as a share of an inch.</summary>
        static PointF PrintTestPage(Printer_Setup form, decimal top, decimal left)
        {
            ((MFDecimalUpDown)Ui.Field(form, "topMarginUpDown")).Value = top;
            ((MFDecimalUpDown)Ui.Field(form, "leftMarginUpDown")).Value = left;
            // The margins are saved before printing, so the test page is laid out with them.
            Ui.Click(form, "Save_button_Click");
            string dir = Environment.GetEnvironmentVariable("MASKFIT_PRINTER_DIR");
            // Listing the existing pages first leaves exactly one new file after the print, which
            // Single picks out.
            string[] before = Directory.GetFiles(dir, "Print_Test_*");
            Ui.Click(form, "PrintTest_button_Click");
            string file = Directory.GetFiles(dir, "Print_Test_*").Except(before).Single();
            try
            {
                using (var page = new Bitmap(file))
                {
                    Func<int, int, bool> ink = (x, y) => page.GetPixel(x, y).GetBrightness() < 0.5f;
                    // Finds the first row with a dark pixel, sampling only even columns.
                    int topInk = Enumerable.Range(0, page.Height).First(y => Enumerable.Range(0, page.Width / 2).Any(x => ink(2 * x, y)));
                    // Finds the first column with a dark pixel, sampling only even rows.
                    int leftInk = Enumerable.Range(0, page.Width).First(x => Enumerable.Range(0, page.Height / 2).Any(y => ink(x, 2 * y)));
                    // A4 is 210 mm, about 8.27 inches, wide, so a page 2480 pixels wide gives
                    // about 300 pixels per inch.
                    float dpi = page.Width / (210 / 25.4f);   // A4
                    return new PointF(leftInk / dpi, topInk / dpi);
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void PrinterSetupSavesMarginsAndTheTestPageMovesWithThem()
        {
            KeepingSettings(saved => Settings.Instance.PrinterSetup = saved.PrinterSetup, () =>
            {
                string language = AppStatus.Current.LocalId;
                // The form is opened with the stored top margin of 10 under a metric locale and
                // left without saving. The locale is restored before the inch-based form below is
                // used.
                AppStatus.Current.LocalId = "1041";   // a metric device, with a small stored margin
                Settings.Instance.PrinterSetup.TopMargin = 10;
                try
                {
                    var metric = new Printer_Setup();
                    metric.Show();
                    Ui.Click(metric, "Exit_button_Click");
                }
                finally { AppStatus.Current.LocalId = language; }
                var form = new Printer_Setup();
                form.Show();
                // The two prints differ by 1.00 inch at the top and 0.80 inch at the left, so the
                // positions of their ink must differ by the same amounts.
                PointF near = PrintTestPage(form, 0.40m, 0.20m);
                PointF far = PrintTestPage(form, 1.40m, 1.00m);
                Ui.Click(form, "Exit_button_Click");
                PrinterSetup setup = Ui.LoadSettings().PrinterSetup;
                // Margins are stored in hundredths of an inch: 1.40 inches is saved as 140, and
                // 1.00 inch as 100.
                Assert.Equal(140, setup.TopMargin);
                Assert.Equal(100, setup.LeftMargin);
                // The tolerance of 0.02 inch allows for the one-pixel sampling and rounding in
                // PrintTestPage.
                Assert.InRange(far.Y - near.Y, 0.98, 1.02);
                Assert.InRange(far.X - near.X, 0.78, 0.82);
            });
        }

        [Fact]
        public void CommunicationSavesHostAndPortAndBlinksABadLanAddress()
        {
            KeepingSettings(saved => Settings.Instance.PCToolSettings = saved.PCToolSettings, () =>
            {
                var form = new PCToolSetup();
                form.Show();
                ((TextBox)Ui.Field(form, "hostTextBox")).Text = "127.0.0.1";
                ((TextBox)Ui.Field(form, "portTextBox")).Text = "5123";
                Ui.Click(form, "saveButton_Click");
                PCToolSettings pc = Ui.LoadSettings().PCToolSettings;
                Assert.Equal("127.0.0.1", pc.PCToolHost);
                Assert.Equal(5123, pc.PCToolPort);

                string before = File.ReadAllText(SettingsFile);
                var address = (TextBox)Ui.Field(form, "lanIpAddressTextBox");
                var blinks = new List<Color>();
                address.BackColorChanged += (s, e) => blinks.Add(address.BackColor);
                ((RadioButton)Ui.Field(form, "lanSpecifyIpRadioButton")).Checked = true;
                // 300 is outside the 0 to 255 range of an address part, so the LAN save must
                // reject this address.
                address.Text = "192.168.1.300";
                var lanSave = (Button)Ui.Field(form, "lanSaveButton");
                Ui.Click(form, "lanSaveButton_Click");
                // The save button comes back enabled only when the error blink has finished.
                Assert.True(BoardFixture.PumpUntil(() => lanSave.Enabled, 10000), "the blink never finished");
                // The field turns the error color three times and ends on the normal color.
                Assert.Equal(3, blinks.Count(c => c == Globals.DialogErrorBackColor));
                Assert.Equal(Globals.DialogNormalBackColor, address.BackColor);
                // A rejected address leaves both the settings file and the registry IP address
                // unchanged.
                Assert.Equal(before, File.ReadAllText(SettingsFile));
                Assert.NotEqual("192.168.1.300", Microsoft.Win32.Registry.GetValue(PCToolSettings.RegistryKeyTcpip, "IpAddress", ""));
                ((DateTimeTask)Ui.Field(form, "_datetimetask")).Stop();
                form.Close();
            });
            // The form made or reused the PCToolTask singleton without the PC-tool line (COM2) open:
            // forget it, as StartTests does, so the next user makes a fresh one.
            typeof(PCToolTask).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void GlobalSettingsSaveAndALanguageChangeRunsLanguageExe()
        {
            // Putting the stubs directory first on PATH makes the language change run the stub
            // Language.exe.
            string path = Environment.GetEnvironmentVariable("PATH"), stubs = Path.Combine(BoardFixture.Root, "stubs");
            // The Mono registry file in which the stub's language value is checked below.
            string registry = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".mono/registry/CurrentUser/mui/values.xml");
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + path);
            KeepingSettings(saved => Settings.Instance.GlobalSettings = saved.GlobalSettings, () =>
            {
                try
                {
                    bool sound = Settings.Instance.GlobalSettings.BuzzerSound;
                    // The reboot count before saving, so a restart after the language change can
                    // be seen as an increase.
                    double reboots = _board.State["reboot_count"].AsDouble.Value;
                    Settings.Instance.GlobalSettings.GeneratorONValueN95 = 2000;   // stored, its row hidden (ModelSel off)
                    var form = new Global_Settings();
                    form.Show();
                    ((CheckBox)Ui.Field(form, "soundONCheckBox")).Checked = !sound;
                    var saveMode = (ComboBox)Ui.Field(form, "saveFitTestsToDatabaseComboBox");
                    saveMode.SelectedIndex = 1;
                    ((MFDecimalUpDown)Ui.Field(form, "highConcWarningLevelUpDown")).Value = 52000;
                    ((TextBox)Ui.Field(form, "GeneratorONtextBox")).Text = "1500";
                    ((TextBox)Ui.Field(form, "GeneratorOFFtextBox")).Text = "2500";
                    var language = (ComboBox)Ui.Field(form, "languageComboBox");
                    // 1036 is a language id offered by the combo box; the save then asks to
                    // restart, and that prompt is answered yes.
                    language.SelectedValue = "1036";
                    using (Ui.AnswerYes())   // the restart the new language asks for
                        Ui.Click(form, "saveButton_Click");
                    Ui.Click(form, "exitButton_Click");

                    GlobalSettings g = Ui.LoadSettings().GlobalSettings;
                    Assert.Equal(!sound, g.BuzzerSound);
                    // The saved mode is stored as the text of the chosen item, not as its index.
                    Assert.Equal(saveMode.Items[1], g.SaveFitTestsToDatabase);
                    Assert.Equal(52000, g.HighConcWarningLevel);
                    Assert.Equal(1500, g.GeneratorONValue);
                    Assert.Equal(2500, g.GeneratorOFFValue);
                    Assert.Equal(2000, g.GeneratorONValueN95);
                    Assert.Contains(">1036<", File.ReadAllText(registry));
                    // Accepting the restart must raise the board's reboot count within five
                    // seconds.
                    Assert.True(BoardFixture.PumpUntil(() => _board.State["reboot_count"].AsDouble.Value > reboots, 5000));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                    // PATH is restored, and the stub is run with 1033 to set the registry language
                    // value back.
                    Process.Start("sh", "\"" + Path.Combine(stubs, "Language.exe") + "\" 1033").WaitForExit();
                }
            });
        }

        [Fact]
        public void DeviceInfoShowsTheBoardAndKeepsTheDueDateSaved()
        {
            // The board reports a zero-padded serial number and a version, which the form should
            // display.
            _board.Set("{\"serial\":\"0004321\",\"version\":\"7.65\"}");
            KeepingSettings(saved => Settings.Instance.DeviceInfo = saved.DeviceInfo, () =>
            {
                try
                {
                    var due = new DateTime(2027, 1, 13);
                    var form = new Device_Info();
                    form.Show();
                    // The shown serial drops the leading zeros of 0004321.
                    Assert.Equal("4321", ((Label)Ui.Field(form, "serialNumberValueLabel")).Text);
                    Assert.Contains("7.65", ((Label)Ui.Field(form, "picVersionValueLabel")).Text);
                    foreach (string editor in new[] { "custumDateTextBox", "custumCalibDateTextBox" })
                    {
                        var dateText = (MFDateText)Ui.Field(form, editor);
                        Assert.Equal(dateText.cal.Size, dateText.Size);   // all seven day columns can be tapped
                    }
                    // The label's handler is clicked five times before the due date is set in the
                    // editor.
                    for (int tap = 0; tap < 5; tap++)
                        Ui.Click(form, "labelControl1_Click_1");
                    ((MFDateText)Ui.Field(form, "custumDateTextBox")).cal.SetDate(due);
                    Ui.Click(form, "Return_button_Click");

                    // A new form reads the due date back from what the first form saved.
                    form = new Device_Info();
                    form.Show();
                    string shown = ((LabelControl)Ui.Field(form, "calibrationDueValueLabel")).Label_Value;
                    Ui.Click(form, "Return_button_Click");
                    // The date is compared in the device's configured date format, not a fixed
                    // one.
                    Assert.Equal(due.ToString(DateAndTime.ToActualDateFormat(Settings.Instance.DateAndTime.DateFormat)), shown);
                }
                finally
                {
                    // Puts back the fixture's serial and version so later tests see the usual
                    // board.
                    _board.Set("{\"serial\":\"0001234\",\"version\":\"1.00\"}");
                }
            });
        }

        [Fact]
        public void ValidationCheckTimeSettingSavesTheTimes()
        {
            KeepingSettings(saved => Settings.Instance.ValidationCheckSettings = saved.ValidationCheckSettings, () =>
            {
                string[] boxes = { "_Min_MaskPurgeUpDown", "_Min_MaskSampleUpDown", "_Zero_MaskPurgeUpDown", "_Zero_MaskSampleUpDown",
                    "_Max_AmbientPurgeUpDown", "_Max_AmbientSampleUpDown", "_Max_MaskPurgeUpDown", "_Max_MaskSampleUpDown" };
                var form = new ValidationCheckTimeSetting();
                form.Show();
                for (int i = 0; i < boxes.Length; i++)
                    ((NumericUpDown)Ui.Field(form, boxes[i])).Value = 31 + i;
                Ui.Click(form, "saveButton_Click_1");
                Ui.Click(form, "exitButton_Click_1");
                ValidationCheckSettings v = Ui.LoadSettings().ValidationCheckSettings;
                Assert.Equal(Enumerable.Range(31, 8), new[] { v.MinMaskPurgeTime, v.MinMaskSampleTime, v.ZeroMaskPurgeTime, v.ZeroMaskSampleTime,
                    v.MaxAmbientPurgeTime, v.MaxAmbientSampleTime, v.MaxMaskPurgeTime, v.MaxMaskSampleTime });
            });
        }

        [Fact]
        public void TouchScreenYesStartsTheTouchCalibration()
        {
            var setup = new SetupWindow();
            setup.Show();
            // Console.Error is captured to catch the message that the touch calibration request
            // writes.
            TextWriter errors = Console.Error;
            var written = new StringWriter();
            Console.SetError(written);
            try
            {
                using (Ui.AnswerYes())
                    Ui.Click(setup, "touchScreenCalibrationButton_Click");
            }
            finally
            {
                Console.SetError(errors);
                // Back is clicked even when the click above fails, so the setup window is always
                // closed.
                Ui.Click(setup, "backButton_Click");
            }
            Assert.Contains("touch calibration requested", written.ToString());
        }
    }
}
