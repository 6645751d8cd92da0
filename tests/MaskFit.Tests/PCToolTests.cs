using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>The PC tool (stubs/pctool.py) driving PCToolTask over LAN and over the serial line.</summary>
    [Collection("board")]
    public class PCToolTests : IClassFixture<PCToolTests.Line>
    {
        /// <summary>The PC-tool serial pty pair (COM2 here, the PC's end COM2-pc) and PCToolTask, a
        /// singleton that cannot start again once stopped, running for this class's tests.</summary>
        public class Line : IDisposable
        {
            readonly Process _socat;

            public Line()
            {
                File.Delete("COM2");
                _socat = Process.Start("socat", "pty,raw,echo=0,link=COM2 pty,raw,echo=0,link=COM2-pc");
                Assert.True(BoardFixture.PumpUntil(() => File.Exists("COM2") && File.Exists("COM2-pc"), 5000));
                PCToolTask.Instance.Start();
            }

            public void Dispose()
            {
                PCToolTask.Instance.Stop();
                PCToolTask.Instance.Wait();
                try { _socat.Kill(); } catch (Exception) { }
            }
        }

        static void Use(PCToolSettings.Connection connection)
        {
            PCToolTask.Instance.ChangeConnection(connection);
            Assert.True(BoardFixture.PumpUntil(() => PCToolTask.Instance.Connection == connection, 5000));
        }

        /// <summary>Runs pctool.py with the arguments; returns its stdout after it exits with 0.</summary>
        static string Run(Func<bool> connect, params string[] args)
        {
            var psi = new ProcessStartInfo("python3", "\"" + Path.Combine(BoardFixture.Root, "stubs", "pctool.py") + "\" \"" + string.Join("\" \"", args) + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                var errors = p.StandardError.ReadToEndAsync();
                Assert.True(BoardFixture.PumpUntil(connect, 5000));
                Assert.True(p.WaitForExit(120000), "pctool.py still running");
                Assert.True(p.ExitCode == 0, output.Result + errors.Result);
                return output.Result;
            }
        }

        [Fact]
        public void LanSessionRunsAMacroAndTransfersDatabases()
        {
            PCToolSettings pc = Settings.Instance.PCToolSettings;
            string host = pc.PCToolHost, name = "PCToolTest" + Environment.TickCount;
            int port = pc.PCToolPort;
            string db = "/Storage_Card/MaskFit/" + name + ".mfdb", copy = "/Storage_Card/MaskFit/" + name + "W.mfdb", read = Path.GetFullPath(name + ".read");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            pc.PCToolHost = "127.0.0.1";
            pc.PCToolPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.True(Databases.Instance.Get("Demo").Save(name, DataSource.InternalSdCard));
            try
            {
                Use(PCToolSettings.Connection.Serial);
                Use(PCToolSettings.Connection.Lan);
                PCToolTask task = PCToolTask.Instance;
                string output = Run(() => task.Connect(), "--listen", pc.PCToolPort.ToString(), "--settle", "0",
                    "PINFO", "REMOTE1", "MACRO1,Normal,1,1,1,1", "@poll 60 ^AREPORT\\sF REPORT{m}", "LISTDBS",
                    "@readdb SD " + name + ".mfdb " + read, "@writedb SD " + name + "W.mfdb " + db, "REMOTE0");
                byte[] bytes = File.ReadAllBytes(db);
                foreach (string reply in new[] { "PINFOOK", "REMOTEOK", "AMACRO", "AREPORT F,", "LISTDBSOK", "SD:" + name + ".mfdb:" + bytes.Length + "|" })
                    Assert.Contains(reply, output);
                Assert.Equal(bytes, File.ReadAllBytes(read));
                Assert.Equal(bytes, File.ReadAllBytes(copy));
                // The PC closed the link: the task sees it and keeps running.
                Assert.True(BoardFixture.PumpUntil(() => !task.IsConnected, 5000), "still connected");
                Thread.Sleep(500);
                Assert.True(task.IsRunning, "task ended");
            }
            finally
            {
                pc.PCToolHost = host;
                pc.PCToolPort = port;
                foreach (string path in new[] { db, copy, read })
                    File.Delete(path);
            }
        }

        [Fact]
        public void SerialRemoteOnAndOff()
        {
            Use(PCToolSettings.Connection.Lan);   // a fresh serial medium opens COM2 of this class
            Use(PCToolSettings.Connection.Serial);
            string output = Run(() => true, "--serial", "COM2-pc", "REMOTE1", "REMOTE0");
            Assert.Equal(new[] { "REMOTEOK", "REMOTEOK" }, output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
