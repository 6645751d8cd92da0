using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MaskFit.Forms;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaskFit.Tests
{
    /// <summary>The controller-board stand-in on COM1 in the test's working folder, shared by every test
    /// that reaches SerialCommand (a process-wide singleton), and the SD-card folder.</summary>
    public class BoardFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string StateFile = Path.GetFullPath("board-state.json");
        public readonly string ControlFile = Path.GetFullPath("board-control.json");
        readonly int _pid;

        public BoardFixture()
        {
            Directory.CreateDirectory("/Storage_Card");
            File.WriteAllText(ControlFile, "{}");
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "stubs", "board-line.sh") + "\" \"" + Environment.CurrentDirectory + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["BOARD_STATE"] = StateFile;
            psi.EnvironmentVariables["BOARD_CONTROL"] = ControlFile;
            using (var p = Process.Start(psi))
            {
                _pid = int.Parse(p.StandardOutput.ReadLine().Trim());
                p.WaitForExit();
            }
        }

        /// <summary>Overrides board settings (board.py names, e.g. "fitfactor") while the line runs.</summary>
        public void Set(string json)
        {
            File.WriteAllText(ControlFile, json);
            File.SetLastWriteTimeUtc(ControlFile, DateTime.UtcNow.AddSeconds(1));
        }

        public Value State { get { return Value.Parse(File.ReadAllText(StateFile)); } }

        public void Dispose()
        {
            try { Process.GetProcessById(_pid).Kill(); } catch (Exception) { }
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>Runs this thread's message queue (where the tasks post their events) until done.</summary>
        public static bool PumpUntil(Func<bool> done, int timeoutMs)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }

    /// <summary>Acting on the program's forms the way a user's taps do.</summary>
    static class Ui
    {
        internal static object Field(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Presses a button the way its Click does, once the form takes clicks.</summary>
        internal static void Click(Form form, string handler)
        {
            Assert.True(BoardFixture.PumpUntil(() => !FormUtils.IsDisableClick(), 2000));
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Answers Yes to every confirmation panel while it runs.</summary>
        internal static System.Windows.Forms.Timer AnswerYes()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.OfType<MaskFit.Forms.Common.MessagePanel>().Where(f => f.Visible).ToList())
                    f.DialogResult = DialogResult.Yes;
            };
            timer.Start();
            return timer;
        }

        /// <summary>The settings read anew from the settings file, as the program reads them at start.</summary>
        internal static MaskFit.Models.Settings.Settings LoadSettings()
        {
            return (MaskFit.Models.Settings.Settings)Activator.CreateInstance(typeof(MaskFit.Models.Settings.Settings), true);
        }

        /// <summary>A new SD-card database made from the demo one, selected as the current database.</summary>
        internal static Database NewSdDatabase()
        {
            var name = "Job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(Databases.Instance.GetDemoDatabase().Save(name, DataSource.InternalSdCard));
            var db = Databases.Instance.Get(name);
            AppStatus.Current.SelectedDatabase = db;
            return db;
        }
    }

    [CollectionDefinition("board")]
    public class BoardCollection : ICollectionFixture<BoardFixture> { }
}
