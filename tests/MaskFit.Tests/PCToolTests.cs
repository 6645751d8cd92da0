/*
 * Runs stubs/pctool.py as the PC side against PCToolTask over LAN, WiFi and the serial line, and
 * checks the replies in the script's output. The Line fixture is built once for the class: it
 * saves and redirects PCToolSettings, creates the serial pty pair with socat, starts the
 * WiFi-module script, and only then starts PCToolTask; Dispose stops the task and restores the
 * settings. Each test picks a medium with Use, then Run starts the script with its commands, polls
 * the task's connect until it succeeds, and returns stdout once the script exits with 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>The PC tool (stubs/pctool.py) driving PCToolTask over LAN, WiFi and the serial line.</summary>
    [Collection("board")]
    public class PCToolTests : IClassFixture<PCToolTests.Line>
    {
        /// <summary>The PC-tool serial pty pair (COM2 here, the PC's end COM2-pc), the WiFi-module
        /// stand-in on COM3 (stubs/wifi-line.sh) with one access point, the settings pointing LAN and
        /// WiFi at it and at a free port of 127.0.0.1, and PCToolTask, a singleton that cannot start
        /// again once stopped, running for this class's tests.</summary>
        public class Line : IDisposable
        {
            /// <summary>
            /// Kept so Dispose can kill socat and remove the pty pair.
            /// </summary>
            readonly Process _socat;
            /// <summary>
            /// The WiFi script's process id, read from the first line of its output.
            /// </summary>
            readonly int _wifi;
            readonly PCToolSettings _pc = Settings.Instance.PCToolSettings;
            readonly string _host, _ssid, _password;
            readonly int _port;
            readonly bool _dhcp;

            public Line()
            {
                _host = _pc.PCToolHost;
                _port = _pc.PCToolPort;
                _ssid = _pc.WiFiSsid;
                _password = _pc.WiFiPassword;
                _dhcp = _pc.WiFiUsesDhcp;
                // A listener on port 0 only finds a free port; it is stopped at once so pctool.py,
                // run with --listen on that port, can take it.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                _pc.PCToolHost = "127.0.0.1";
                _pc.PCToolPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                _pc.WiFiSsid = "Lab";
                _pc.WiFiPassword = "secret123";
                _pc.WiFiUsesDhcp = true;
                // A leftover COM2 link is removed, so the wait below only passes once socat has
                // made a new one.
                File.Delete("COM2");
                // Two linked raw ptys, without echo: the app opens COM2 and pctool.py opens
                // COM2-pc.
                _socat = Process.Start("socat", "pty,raw,echo=0,link=COM2 pty,raw,echo=0,link=COM2-pc");
                var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(BoardFixture.Root, "stubs", "wifi-line.sh") + "\" \"" + Environment.CurrentDirectory + "\" --ap Lab/secret123")
                { UseShellExecute = false, RedirectStandardOutput = true };
                using (var p = Process.Start(psi))
                    _wifi = int.Parse(p.StandardOutput.ReadLine().Trim());
                Assert.True(BoardFixture.PumpUntil(() => File.Exists("COM2") && File.Exists("COM2-pc"), 5000));
                // Started last, after the ptys and module exist; the task cannot be started again
                // once stopped, so Dispose is the only place it stops.
                PCToolTask.Instance.Start();
            }

            public void Dispose()
            {
                PCToolTask.Instance.Stop();
                PCToolTask.Instance.Wait();
                // Errors are ignored, because the processes may already have exited.
                try { _socat.Kill(); } catch (Exception) { }
                try { Process.GetProcessById(_wifi).Kill(); } catch (Exception) { }
                _pc.PCToolHost = _host;
                _pc.PCToolPort = _port;
                _pc.WiFiSsid = _ssid;
                _pc.WiFiPassword = _password;
                _pc.WiFiUsesDhcp = _dhcp;
            }
        }

        /// <summary>
        /// Switches the medium and waits up to 5 seconds for the task to report it.
        /// </summary>
        static void Use(PCToolSettings.Connection connection)
        {
            PCToolTask.Instance.ChangeConnection(connection);
            Assert.True(BoardFixture.PumpUntil(() => PCToolTask.Instance.Connection == connection, 5000));
        }

        /// <summary>Runs pctool.py with the arguments; returns its stdout after it exits with 0.</summary>
        static string Run(Func<bool> connect, params string[] args)
        {
            // Each argument is wrapped in quotes, so commands containing spaces or commas reach
            // the script as one argument.
            var psi = new ProcessStartInfo("python3", "\"" + Path.Combine(BoardFixture.Root, "stubs", "pctool.py") + "\" \"" + string.Join("\" \"", args) + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                // Both streams are read asynchronously before waiting, so a full pipe cannot block
                // the script.
                var output = p.StandardOutput.ReadToEndAsync();
                var errors = p.StandardError.ReadToEndAsync();
                // connect is retried for up to 5 seconds while the script starts listening.
                Assert.True(BoardFixture.PumpUntil(connect, 5000));
                Assert.True(p.WaitForExit(120000), "pctool.py still running");
                Assert.True(p.ExitCode == 0, output.Result + errors.Result);
                return output.Result;
            }
        }

        [Fact]
        public void LanSessionRunsAMacroAndTransfersDatabases()
        {
            // TickCount makes the database name different on each run.
            string name = "PCToolTest" + Environment.TickCount;
            string db = "/Storage_Card/MaskFit/" + name + ".mfdb", copy = "/Storage_Card/MaskFit/" + name + "W.mfdb", read = Path.GetFullPath(name + ".read");
            Assert.True(Databases.Instance.Get("Demo").Save(name, DataSource.InternalSdCard));
            try
            {
                // Switching to Serial first means Lan is then opened anew for this session.
                Use(PCToolSettings.Connection.Serial);
                Use(PCToolSettings.Connection.Lan);
                PCToolTask task = PCToolTask.Instance;
                // REMOTE1 comes over three reads.
                string output = Run(() => task.Connect(), "--listen", Settings.Instance.PCToolSettings.PCToolPort.ToString(), "--settle", "0",
                    "PINFO", "@raw 52454d", "@raw 4f5445", "1", "MACRO1,Normal,1,1,1,1", "@poll 60 ^AREPORT\\sF REPORT{m}", "LISTDBS",
                    "@readdb SD " + name + ".mfdb " + read, "@writedb SD " + name + "W.mfdb " + db, "REMOTE0");
                byte[] bytes = File.ReadAllBytes(db);
                // The database listing gives the file's name and byte length, for example "SD:" +
                // name + ".mfdb:" + length + "|".
                foreach (string reply in new[] { "PINFOOK", "REMOTEOK", "AMACRO", "AREPORT F,", "LISTDBSOK", "SD:" + name + ".mfdb:" + bytes.Length + "|" })
                    Assert.Contains(reply, output);
                // The database read back and the one written to the "W" name must both match the
                // saved file byte for byte.
                Assert.Equal(bytes, File.ReadAllBytes(read));
                Assert.Equal(bytes, File.ReadAllBytes(copy));
                // The PC closed the link: the task sees it and keeps running.
                Assert.True(BoardFixture.PumpUntil(() => !task.IsConnected, 5000), "still connected");
                // Gives the task time to end after the disconnect, if it were going to.
                Thread.Sleep(500);
                Assert.True(task.IsRunning, "task ended");
            }
            finally
            {
                foreach (string path in new[] { db, copy, read })
                    File.Delete(path);
            }
        }

        [Fact]
        public void WiFiSessionThroughTheModuleRunsAMacroAndReadsADatabase()
        {
            string name = "WiFiTest" + Environment.TickCount;
            string db = "/Storage_Card/MaskFit/" + name + ".mfdb", read = Path.GetFullPath(name + ".read");
            Assert.True(Databases.Instance.Get("Demo").Save(name, DataSource.InternalSdCard));
            try
            {
                Use(PCToolSettings.Connection.WiFi);
                // Same session as over LAN, but the task reaches the script through the module on
                // COM3.
                string output = Run(() => PCToolTask.Instance.Connect(), "--listen", Settings.Instance.PCToolSettings.PCToolPort.ToString(),
                    "REMOTE1", "MACRO1,Normal,1,1,1,1", "@poll 60 ^AREPORT\\sF REPORT{m}", "@readdb SD " + name + ".mfdb " + read, "REMOTE0");
                Assert.Contains("AREPORT F,", output);
                Assert.Equal(File.ReadAllBytes(db), File.ReadAllBytes(read));
            }
            finally
            {
                Use(PCToolSettings.Connection.Serial);   // the WiFi medium closes while its module runs
                File.Delete(db);
                File.Delete(read);
            }
        }

        [Fact]
        public void SerialRemoteOnOffOnThenAMacroPassesNoBoardLines()
        {
            Use(PCToolSettings.Connection.Lan);   // a fresh serial medium opens COM2 of this class
            Use(PCToolSettings.Connection.Serial);
            // The first REMOTE1 comes as "REM" after a 1000-byte line, then "OTE1" with a 20-byte line in one write.
            string junk = string.Concat(Enumerable.Repeat("58", 1000)) + "0d52454d", rest = "4f5445310d" + string.Concat(Enumerable.Repeat("59", 20)) + "0d";
            // The serial line needs no connect step, so connect returns true at once.
            string output = Run(() => true, "--serial", "COM2-pc", "@raw " + junk, "@raw " + rest, "BXY", "REMOTE0", "REMOTE1", "MACRO1,Normal,1,1,1,1", "@poll 60 ^AREPORT\\sF REPORT{m}", "REMOTE0");
            // While the macro runs (from its AMACRO to the last AREPORT P) only its replies reach the PC.
            string[] lines = output.Split('\n');
            // Finds the macro's first line and its last passing report.
            int macro = Array.FindIndex(lines, line => line.StartsWith("AMACRO")), last = Array.FindLastIndex(lines, line => line.StartsWith("AREPORT P,"));
            Assert.True(macro >= 0 && last > macro, output);
            // Every line between them must be a macro reply; a board line passed through would
            // fail here.
            Assert.All(lines.Skip(macro).Take(last - macro + 1), line => Assert.Matches("^A(MACRO|REPORT P,)", line));
            // REMOTEOK is expected once for each of the four REMOTE commands, the split first
            // REMOTE1 included.
            Assert.Equal(4, lines.Count(line => line == "REMOTEOK"));
        }
    }
}
