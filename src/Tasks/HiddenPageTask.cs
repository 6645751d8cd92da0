/*
 * Polls the serial device every 500 ms until a stop is requested. It flushes the serial buffers
 * first and raises HiddenPageWillStart. Each round builds a fresh HiddenPageReportEventArgs and
 * raises Report. At the end it raises TestDidFinish with the stop flag. All events go through
 * InvokeAsync, and each is raised only if it has subscribers.
 */
namespace MaskFit.Tasks {

    using System;
    using System.Threading;
    using MaskFit.Common;
    using MaskFit.Models;

    public class HiddenPageTask : CommandTask {

        public const int NumADCValues = 8;

        public event HiddenPageWillStartEventHandler HiddenPageWillStart;
        public event HiddenPageReportEventHandler Report;
        public event HiddenPageDidFinishEventHandler TestDidFinish;

        public HiddenPageTask() {
            Priority = ThreadPriority.Highest;
        }

        protected override void startTask() {
            _serialCommand.FlushBuffers(3, 10);

            if (HiddenPageWillStart != null) {
                InvokeAsync(() => {
                    var ea = new HiddenPageWillStartEventArgs();
                    HiddenPageWillStart(this, ea);
                });
            }

            doAdcSampleForever();

            if (TestDidFinish != null) {
                InvokeAsync(() => {
                    var ea = new HiddenPageDidFinishEventArgs();
                    ea.TestAborted = _shouldStop;
                    TestDidFinish(this, ea);
                });
            }
        }

        /// <summary>
        /// Clears the stop flag; it must run before the task is started again, or the loop exits at
        /// once.
        /// </summary>
        public void Reset() {
            _shouldStop = false;
        }

        protected void doAdcSampleForever() {
            _stopWatch.Reset();
            _stopWatch.Start();

            var msecsForNextRun = 500;
            while (!_shouldStop) {
                {
                    // Sleeps until a running target of 500, 1000, 1500 ms and so on, so serial
                    // time does not add drift. If a round ends at 1200 ms, the 1000 target has
                    // already passed, so there is no sleep and the next target is 1500.
                    var time = msecsForNextRun - _stopWatch.ElapsedMilliseconds;
                    if (time > 0) {
                        Sleep((int)time);
                    }

                    msecsForNextRun += 500;
                }

                {
                    var ea = new HiddenPageReportEventArgs {
                        adcRawValues = new string[HiddenPageTask.NumADCValues],
                        adcValues = new string[HiddenPageTask.NumADCValues],
                        ldTime = Common.SerialCommand.Instance.GetLDTime(),
                        pumpTime = Common.SerialCommand.Instance.GetPumpTime()
                    };
                    var CntData = Common.SerialCommand.Instance.GetCntData();
                    ea.Concentration = CntData.Concentration;
                    ea.CountValue = CntData.CountValue;

                    for (int i = 0; i < HiddenPageTask.NumADCValues; ++i) {
                        var ans = "?";
                        try {
                            // Expects a reply with one comma whose second part splits on '(' and
                            // ')' into three pieces. Both slots are set together, so on any
                            // failure both stay null.
                            ans = Common.SerialCommand.Instance.SendAndReceive("AI" + (i + 1), 1)[0];

                            var ch = ans.Split(',');
                            if (ch.Length != 2) {
                                throw new ArgumentException();
                            }

                            ch = ch[1].Split('(', ')');
                            if (ch.Length != 3) {
                                throw new ArgumentException();
                            }

                            ea.adcRawValues[i] = ch[0].Trim();
                            ea.adcValues[i] = ch[1].Trim();
                        }
                        catch {
                        }
                    }

                    if (Report != null) {
                        InvokeAsync(() => {
                            Report(this, ea);
                        });
                    }
                }
            }

            _stopWatch.Stop();
        }
    }
}
