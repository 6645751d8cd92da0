using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using MaskFit.Common;
using MaskFit.Forms.Common;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using MaskFit.Tasks;

namespace MaskFit.Forms
{
    /// <summary>
    /// Helpers shared by the screens: the tap guard after a window opens, centring, the common
    /// questions, saving settings and database records, printing a fit test, and the exercise
    /// animation frames. Every write to the SD card or USB stick holds PowerTask's ShutdownLock,
    /// so a power-off waits until the file is written.
    /// </summary>
    public static class FormUtils
    {
        /// <summary>
        /// Taps that arrive this soon after a window opened or closed belong to the press that
        /// opened or closed it and are ignored.
        /// </summary>
        private const int DisableClickMilliseconds = 500;

        private static int _displayStartTime = Environment.TickCount - DisableClickMilliseconds;

        private static readonly Dictionary<string, Image[]> _exerciseFrames = new Dictionary<string, Image[]>();

        public static void setDisplayStartTime()
        {
            _displayStartTime = Environment.TickCount;
        }

        /// <summary>
        /// True while the last window change is less than DisableClickMilliseconds old. The
        /// subtraction stays right when TickCount wraps.
        /// </summary>
        public static bool IsDisableClick()
        {
            return unchecked(Environment.TickCount - _displayStartTime) < DisableClickMilliseconds;
        }

        /// <summary>
        /// Places the form in the middle of the screen.
        /// </summary>
        public static void SetupWindowCenter(Form form)
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(screen.X + (screen.Width - form.Width) / 2,
                                      screen.Y + (screen.Height - form.Height) / 2);
        }

        /// <summary>
        /// Asks whether unsaved changes may be thrown away. No is the default.
        /// </summary>
        public static bool ConfirmDisposeChanges()
        {
            DialogResult result = MessagePanel.Show(Resources.TEXT_ChangesNotSaved, Resources.CAP_BrandName,
                MessagePanelButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Asks whether to restart the device now so that a new setting takes effect.
        /// </summary>
        public static bool ShowRebootMessage()
        {
            DialogResult result = MessagePanel.Show(Resources.TEXT_WaitReboot, Resources.CAP_BrandName,
                MessagePanelButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            return result == DialogResult.Yes;
        }

        //------------------------------------------------------------------
        // Settings
        //------------------------------------------------------------------

        /// <summary>
        /// Writes the settings file. With showsMessage a failure is reported to the user; callers
        /// on a worker thread pass false.
        /// </summary>
        public static bool Save(Settings settings, bool showsMessage)
        {
            bool saved;
            lock (PowerTask.Instance.ShutdownLock)
            {
                saved = settings.Synchronize();
            }
            if (!saved && showsMessage)
            {
                MessagePanel.Show(Resources.ERR_FailedSavingSettings, Resources.CAP_BrandName);
            }
            return saved;
        }

        //------------------------------------------------------------------
        // Database records
        //------------------------------------------------------------------

        /// <summary>
        /// People are data: DataTouched only.
        /// </summary>
        public static bool SavePeople(People people, Models.Database.Database database)
        {
            database.People_Data.Add(people);
            database.DataTouched = true;
            return synchronize(database, true);
        }

        /// <summary>
        /// Respirators and protocols are definitions, which a USB database also copies to the SD
        /// card, and part of the database's data.
        /// </summary>
        public static bool SaveRespirator(Respirator respirator, Models.Database.Database database)
        {
            database.Respirator_Data.Add(respirator);
            database.DataTouched = true;
            database.DefsTouched = true;
            return synchronize(database, true);
        }

        /// <summary>
        /// A new protocol is appended; an existing one has already been edited in place.
        /// </summary>
        public static void SaveProtocol(Protocol protocol, Models.Database.Database database, bool isNew, bool showsMessage)
        {
            if (isNew)
            {
                database.Protocol_Data.Add(protocol);
            }
            database.DataTouched = true;
            database.DefsTouched = true;
            synchronize(database, showsMessage);
        }

        public static void DeleteProtocol(int index, Models.Database.Database database, bool showsMessage)
        {
            database.Protocol_Data.RemoveAt(index);
            database.DataTouched = true;
            database.DefsTouched = true;
            synchronize(database, showsMessage);
        }

        public static void SaveDaily(Daily daily, Models.Database.Database database)
        {
            database.Daily_Data.Add(daily);
            database.DataTouched = true;
            synchronize(database, true);
        }

        /// <summary>
        /// Appends the fit test at once and writes the database on its own thread, so the result
        /// screen stays responsive. The thread is a foreground one, so the program does not end in
        /// the middle of the write; a failure is reported on the window that was active.
        /// </summary>
        public static void SaveFitTest_Thread(FitTest fitTest, Models.Database.Database database)
        {
            database.FitTest_Data.Add(fitTest);
            database.DataTouched = true;
            if (database.DataSource == DataSource.DemoDatabase)
            {
                synchronize(database, true);
                return;
            }

            Form owner = Form.ActiveForm;
            var thread = new Thread(() =>
            {
                bool saved = false;
                try
                {
                    saved = synchronize(database, false);
                }
                catch (Exception)
                {
                    // The lists changed while they were written; DataTouched is still set, so the
                    // next save writes them again.
                }
                if (!saved && owner != null && !owner.IsDisposed && owner.IsHandleCreated)
                {
                    owner.BeginInvoke(new MethodInvoker(() => showFailedSavingDatabase(database)));
                }
            });
            thread.IsBackground = false;
            thread.Start();
        }

        /// <summary>
        /// The demo database is never written: its records stay in memory, which the user is told
        /// and which counts as saved. Other failures are reported when showsMessage is set.
        /// </summary>
        private static bool synchronize(Models.Database.Database database, bool showsMessage)
        {
            if (database.DataSource == DataSource.DemoDatabase)
            {
                if (showsMessage)
                {
                    MessagePanel.Show(Resources.TEXT_SavingToDemoDatabase, Resources.CAP_BrandName, Resources.TEXT_OnlyInMemory);
                }
                return true;
            }

            bool saved;
            lock (PowerTask.Instance.ShutdownLock)
            {
                saved = database.Synchronize();
            }
            if (!saved && showsMessage)
            {
                showFailedSavingDatabase(database);
            }
            return saved;
        }

        private static void showFailedSavingDatabase(Models.Database.Database database)
        {
            MessagePanel.Show(String.Format(Resources.ERR1_FailedSavingDatabase, database.DatabaseName), Resources.CAP_BrandName);
        }

        //------------------------------------------------------------------
        // Printing
        //------------------------------------------------------------------

        /// <summary>
        /// Prints the fit test report on an A4 page, with the respirator card when the printer
        /// setup asks for it. isPrintTest prints placeholder dates. Returns false, after telling
        /// the user, when the printer is missing or a printer call fails.
        /// </summary>
        public static bool Print(FitTest fitTest, bool isPrintTest, string docName)
        {
            if (!Printing.IsAvailable)
            {
                MessagePanel.Show(Resources.TEXT_NoPrinterDetected, Resources.CAP_BrandName, Resources.TEXT_ConfirmPrinter);
                return false;
            }

            PrinterSetup printerSetup = Settings.Instance.PrinterSetup;
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            try
            {
                using (Printing printing = new Printing())
                {
                    int dpi = printing.Dpi;
                    printing.StartDoc(docName, null);
                    printing.StartPage();

                    PrintingPage page = PrintingPage.A4Page(dpi);
                    var report = new FitTestReportLayout(printerSetup.LeftMargin, printerSetup.TopMargin, dpi,
                                                         printerSetup.IsWithCard, fitTest.ValidExerciseCount);
                    report.FillValues(fitTest, isPrintTest);
                    page.Elements.Add(report);
                    if (printerSetup.IsWithCard)
                    {
                        var card = new RespiratorCardLayout(printerSetup.LeftMargin, printerSetup.TopMargin, dpi);
                        card.FillValues(fitTest, isPrintTest);
                        page.Elements.Add(card);
                    }

                    using (Graphics graphics = printing.Graphics)
                    {
                        page.Draw(graphics);
                    }

                    printing.EndPage();
                    printing.EndDoc();
                }
                return true;
            }
            catch (PlatformAPI.APIException)
            {
                MessagePanel.Show(Resources.ERR_PrinterNotReady, Resources.CAP_BrandName, Resources.TEXT_ConfirmPrinter);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                Cursor.Hide();
            }
        }

        //------------------------------------------------------------------
        // Exercise animation
        //------------------------------------------------------------------

        /// <summary>
        /// The animation frames for an exercise name (any letter case), loaded once per name. An
        /// exercise without an animation gets no frames, and the callers show their still image.
        /// </summary>
        public static Image[] GetFramesForExercise(string exerciseName)
        {
            string name = (exerciseName ?? "").Trim().ToUpperInvariant();
            lock (_exerciseFrames)
            {
                Image[] frames;
                if (!_exerciseFrames.TryGetValue(name, out frames))
                {
                    frames = loadFramesForExercise(name);
                    _exerciseFrames.Add(name, frames);
                }
                return frames;
            }
        }

        private static Image[] loadFramesForExercise(string exerciseName)
        {
            switch (exerciseName)
            {
                case Exercise.NORMAL_BREATHING:
                    return new Image[] { Resources.ExAnim_Normal_0, Resources.ExAnim_Normal_1, Resources.ExAnim_Normal_2, Resources.ExAnim_Normal_3 };
                case Exercise.DEEP_BREATHING:
                    return new Image[] { Resources.ExAnim_Deep_0, Resources.ExAnim_Deep_1, Resources.ExAnim_Deep_2, Resources.ExAnim_Deep_3, Resources.ExAnim_Deep_4 };
                case Exercise.HEAD_SIDE_TO_SIDE:
                case Exercise.TURN_HEAD_SIDE_TO_SIDE:
                case Exercise.VIGOROUS_HEAD_SHAKE:
                    return new Image[] { Resources.ExAnim_SideToSide_0, Resources.ExAnim_SideToSide_1, Resources.ExAnim_SideToSide_2,
                                         Resources.ExAnim_SideToSide_3, Resources.ExAnim_SideToSide_4, Resources.ExAnim_SideToSide_5 };
                case Exercise.HEAD_UP_AND_DOWN:
                case Exercise.NOD_HEAD_UP_AND_DOWN:
                    return new Image[] { Resources.ExAnim_UpAndDown_0, Resources.ExAnim_UpAndDown_1, Resources.ExAnim_UpAndDown_2,
                                         Resources.ExAnim_UpAndDown_3, Resources.ExAnim_UpAndDown_4, Resources.ExAnim_UpAndDown_5 };
                case Exercise.TALK_OUT_LOUD:
                case Exercise.TALKING:
                    return new Image[] { Resources.ExAnim_Talk_0, Resources.ExAnim_Talk_1, Resources.ExAnim_Talk_2, Resources.ExAnim_Talk_3 };
                case Exercise.BENDING_OVER:
                    return new Image[] { Resources.ExAnim_Bend_0, Resources.ExAnim_Bend_1, Resources.ExAnim_Bend_2, Resources.ExAnim_Bend_3,
                                         Resources.ExAnim_Bend_4, Resources.ExAnim_Bend_5, Resources.ExAnim_Bend_6, Resources.ExAnim_Bend_7 };
                case Exercise.GRIMACE:
                case Exercise.GRIMACE_NORMAL_REATHING:
                    return new Image[] { Resources.ExAnim_Grimace_0, Resources.ExAnim_Grimace_1, Resources.ExAnim_Grimace_2, Resources.ExAnim_Grimace_3 };
                case Exercise.JOGGING_IN_PLACE:
                case Exercise.JOG_IN_PLACE:
                case Exercise.STEPPING:
                    return new Image[] { Resources.ExAnim_Jog_0, Resources.ExAnim_Jog_1, Resources.ExAnim_Jog_2, Resources.ExAnim_Jog_3 };
                default:
                    return new Image[0];
            }
        }
    }
}
