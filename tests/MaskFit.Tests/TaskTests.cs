using System;
using System.Collections.Generic;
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
    [Collection("board")]
    public class TaskTests
    {
        readonly BoardFixture _board;
        public TaskTests(BoardFixture board) { _board = board; }

        class FailingTask : BaseTask
        {
            protected override void startTask() { throw new InvalidOperationException("broken"); }
        }

        [Fact]
        public void DailyCheckDailyFollowsThresholds()
        {
            ValidationCheckSettings saved = Settings.Instance.ValidationCheckSettings;
            DailyCheckSettings limits = Settings.Instance.DailyCheckSettings;
            var v = Settings.Instance.ValidationCheckSettings = new ValidationCheckSettings(saved.JsonObject);
            v.MinMaskPurgeTime = v.ZeroMaskPurgeTime = v.MaxAmbientPurgeTime = v.MaxMaskPurgeTime = 0;
            v.MinMaskSampleTime = v.ZeroMaskSampleTime = v.MaxAmbientSampleTime = v.MaxMaskSampleTime = 1;
            try
            {
                var task = new DailyCheckTask();
                int finished = -1;
                task.TestDidFinish += (s, e) => finished = e.TestIndex;
                Action<double, int> run = (fitFactor, index) =>
                {
                    _board.Set("{\"ambient\":3000,\"fitfactor\":" + fitFactor + "}");
                    finished = -1;
                    task.Start();
                    Assert.True(BoardFixture.PumpUntil(() => finished == index, 15000));
                };
                run(1, DailyCheckTask.MinParticleCheck);           // filter off: ambient reaches the counter
                task.CalcMinParticleCheckValue();
                run(1e9, DailyCheckTask.ZeroCheck);                // HEPA filter on
                task.CalcZeroCheckValue();
                run(limits.MaximumFitFactor * 2, DailyCheckTask.MaxFitFactorCheck);
                task.CalcMaxFitFactorCheckValue();
                Daily daily = task.GetDaily();
                Assert.Equal(3000, daily.Particle, 3);
                Assert.True(limits.Passes(daily));

                task.Reset(false);   // retry of the last test, now through a leaking filter
                run(limits.MaximumFitFactor / 2, DailyCheckTask.MaxFitFactorCheck);
                task.CalcMaxFitFactorCheckValue();
                Assert.Same(daily, task.GetDaily());
                Assert.Equal(limits.MaximumFitFactor / 2, daily.MaximumFitFactor, 3);
                Assert.False(limits.Passes(daily));
            }
            finally
            {
                Settings.Instance.ValidationCheckSettings = saved;
            }
        }

        [Fact]
        public void ErrorIndicationBlinksThenFinishesOnItsThread()
        {
            var states = new List<ErrorIndicationState>();
            int thread = Thread.CurrentThread.ManagedThreadId;
            var task = new ErrorIndicationTask(10, 2);
            task.ErrorIndication += (s, e) => { Assert.Equal(thread, Thread.CurrentThread.ManagedThreadId); states.Add(e.ErrorIndicationState); };
            task.Start();
            Assert.True(BoardFixture.PumpUntil(() => states.Contains(ErrorIndicationState.Finished), 5000));
            Assert.Equal(new[] { ErrorIndicationState.Highlight, ErrorIndicationState.Normal, ErrorIndicationState.Highlight,
                ErrorIndicationState.Normal, ErrorIndicationState.Finished }, states.ToArray());
        }

        [Fact]
        public void DidTerminateReachesTheCreatingThreadWithTheException()
        {
            var task = new FailingTask();
            TaskDidTerminateEventArgs args = null;
            int thread = -1;
            task.DidTerminate += (s, e) => { thread = Thread.CurrentThread.ManagedThreadId; args = e; };
            task.Start();
            Assert.True(BoardFixture.PumpUntil(() => args != null, 5000));
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
            Assert.Equal("broken", args.Exception.Message);
            Assert.False(task.IsRunning);
        }

        [Fact]
        public void NebulizerSendsOnAndOffToTheGenerator()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Settings s = Settings.Instance;
            string ip = s.PCToolSettings.GeneratorIP;
            int port = s.PCToolSettings.GeneratorPort, connection = s.PCToolSettings.GeneratorConnection;
            bool on = s.GlobalSettings.GeneratorON;
            s.PCToolSettings.GeneratorIP = "127.0.0.1";
            s.PCToolSettings.GeneratorPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            s.PCToolSettings.GeneratorConnection = 0;
            NebulizerTask neb = NebulizerTask.Instance;
            neb.Start();
            try
            {
                s.GlobalSettings.GeneratorON = false;
                neb.GeneratorON();   // generator switched off in the settings: nothing is sent
                s.GlobalSettings.GeneratorON = true;
                neb.GeneratorOFF();
                var accept = listener.AcceptTcpClientAsync();
                Assert.True(accept.Wait(5000));
                using (TcpClient client = accept.Result)
                {
                    client.ReceiveTimeout = 5000;
                    var reader = new StreamReader(client.GetStream());
                    Assert.Equal("OFF", reader.ReadLine());
                    neb.GeneratorON();
                    Assert.Equal("ON", reader.ReadLine());
                }
            }
            finally
            {
                neb.Stop();
                neb.Wait();
                listener.Stop();
                s.PCToolSettings.GeneratorIP = ip;
                s.PCToolSettings.GeneratorPort = port;
                s.PCToolSettings.GeneratorConnection = connection;
                s.GlobalSettings.GeneratorON = on;
            }
        }
    }
}
