using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using MaskFit.Models.Settings;

namespace MaskFit.Tasks
{
    public class ProgressWillStartEventArgs : EventArgs
    {
        public int Maximum { set; get; }
        public int Value { set; get; }
        public double Concentration { set; get; }
        public double AmbientConcentration { set; get; }
        public double FitFactor { set; get; }
        public string ErrorFlag { set; get; }

        public int Phase { set; get; }

        public ProgressWillStartEventArgs(int value, int maximum)
        {
            Value = value;
            Maximum = maximum;
        }
    }

    public class ProgressTickEventArgs : EventArgs
    {
        public int Maximum { set; get; }
        public int Value { set; get; }
        public double Concentration { set; get; }
        public double AmbientConcentration { set; get; }
        public double FitFactor { set; get; }
        public bool[] IsSerialComanndErrors { set; get; }
        public int Phase { set; get; }
        public bool WarnsHighAmbientConcentration { set; get; }

        public ProgressTickEventArgs(int value, int maximum)
        {
            Value = value;
            Maximum = maximum;
            if (Value > Maximum) Value = Maximum;
        }
    }

    public class ProgressDidFinishEventArgs : EventArgs
    {
        public ProgressDidFinishEventArgs()
        {
        }
    }

    public class ProgressTask : BaseTask
    {
        public event ProgressWillStartEventHandler WillStart;
        public event ProgressTickEventHandler ProgressTick;
        public event ProgressDidFinishEventHandler DidFinish;

        private bool[] _isSerialCommandErrors = new bool[8];

        private readonly object _lock = new object();

        public int IntervalMilliSec { set; get; }
        public int Increment { set; get; }
        public int Maximum { set; get; }
        public int Value { set; get; }

        public double Concentration
        {
            get { lock (_lock) { return _concentration; } }
            set { lock (_lock) { _concentration = value; } }
        }

        public double AmbientConcentration
        {
            get { lock (_lock) { return _ambientconcentration; } }
            set { lock (_lock) { _ambientconcentration = value; } }
        }

        public double FitFactor
        {
            get { lock (_lock) { return _fitFactor; } }
            set { lock (_lock) { _fitFactor = value; } }
        }

        public bool[] IsSerialComanndErrors
        {
            get { lock (_lock) { return _isSerialCommandErrors; } }
            set { lock (_lock) { _isSerialCommandErrors = value; } }
        }

        public bool WarnsHighAmbientConcentration { set; get; }

        private double _concentration;
        private double _ambientconcentration;
        private double _fitFactor;

        public volatile int Phase;
        private readonly Stopwatch _stopwatch = new Stopwatch();

#if COMPACTFRAMEWORK
        private bool shouldStop;
#else
        private volatile bool shouldStop;
#endif

        public ProgressTask(int increment, int max, int intervalMilliSec)
        {
            Increment = increment;
            Maximum = max;
            IntervalMilliSec = intervalMilliSec;
        }

        public void setErrorType(string errors) 
        {
            if ((errors == "99999999") || (errors == "88888888"))
            {
                return;
            }

            for (int i = 0; i < errors.Length; i++) 
            {
                int d = int.Parse(errors[i].ToString());
                IsSerialComanndErrors[i] = Convert.ToBoolean(d);
            }
        }
        
        protected override void startTask()
        {
            Value = 0;
            shouldStop = false;

            InvokeAsync(() =>
            {
                if (WillStart != null)
                {
                    var progressWillStartEventArgs = new ProgressWillStartEventArgs(Value, Maximum);
                    progressWillStartEventArgs.Concentration = Concentration;
                    progressWillStartEventArgs.AmbientConcentration = AmbientConcentration;
                    progressWillStartEventArgs.FitFactor = FitFactor;
                    progressWillStartEventArgs.Phase = Phase;
                    WillStart(this, progressWillStartEventArgs);
                }
            });

            _stopwatch.Reset();
            _stopwatch.Start();
            var targetTime = IntervalMilliSec;
            System.Action p = null;

            while (!shouldStop && Value < Maximum)
            {
                var delta = targetTime - (int)_stopwatch.ElapsedMilliseconds;

                if (delta > 0)
                {
                    Sleep(delta);
                }

                targetTime += IntervalMilliSec;
                Value += Increment;
                if (p == null) p = () =>
                {
                    if (!shouldStop && ProgressTick != null)
                    {
                        var progressTickEventArgs = new ProgressTickEventArgs(Value, Maximum);
                        progressTickEventArgs.Concentration = Concentration;
                        progressTickEventArgs.AmbientConcentration = AmbientConcentration;
                        progressTickEventArgs.FitFactor = FitFactor;
                        progressTickEventArgs.Phase = Phase;
                        progressTickEventArgs.WarnsHighAmbientConcentration = WarnsHighAmbientConcentration;
                        progressTickEventArgs.IsSerialComanndErrors = IsSerialComanndErrors;
                        ProgressTick(this, progressTickEventArgs);
                    }
                };
                InvokeAsync(p);
            }

            _stopwatch.Stop();

            InvokeAsync(() =>
            {
                if (DidFinish != null)
                {
                    var progressDidFinishEventArgs = new ProgressDidFinishEventArgs();
                    DidFinish(this, progressDidFinishEventArgs);
                }
            });
        }

        public void Stop()
        {
            shouldStop = true;
        }

        public void UpdateLabelAndValues(string label, int phase, double concentration, double fitFactor)
        {
            lock (_lock)
            {
                Phase = phase;
                Concentration = concentration;
                FitFactor = fitFactor;
            }
        }
    }

    public sealed class FitFactor
    {
        public static readonly double Infinity = 99999999.5;

        public static double Calc(double Cr, double Ca, double Cb)
        {
            double fitFactor = 0;

            if (Cr != 0)
            {
                fitFactor = (Ca + Cb) / 2 / Cr;
            }
            else if ((Ca + Cb) != 0)
            {
                fitFactor = ((Ca + Cb) / 2 / 0.01) + FitFactor.Infinity;
            }

            return fitFactor;
        }

        public static double Calc(double Cr, double Ca)
        {
            double fitFactor = 0;

            if (Cr != 0)
            {
                fitFactor = Ca / Cr;
            }
            else if (Ca != 0)
            {
                fitFactor = (Ca/0.01) + FitFactor.Infinity;
            }

            return fitFactor;
        }

        public static string SimpleFormat(double fitFactor, bool N95Flg, bool LeakFlg)
        {
            ValidationCheckSettings validationCheckSettings = Settings.Instance.ValidationCheckSettings;
                       
            if (LeakFlg)
            {
                if (fitFactor >= FitFactor.Infinity)
                {
                    double LeakRate = 1.0 / (fitFactor - FitFactor.Infinity) * 100;
                    return LeakRate.ToString("0.0");
                }
                else if (fitFactor == 0)
                {
                    return "0.0";
                }
                else
                {
                    double LeakRate = 1.0 / fitFactor * 100;
                    return LeakRate.ToString("0.0");
                }
            }

            else
            {            
                if (fitFactor >= FitFactor.Infinity)
                {
                    if (fitFactor == long.MaxValue) {
                        return "999999";
                    }

                    else if (fitFactor - FitFactor.Infinity <= 0)
                    {
                        return "999999";
                    }

                    else if (validationCheckSettings.ModelSel)
                    {
                        if (N95Flg && (fitFactor - FitFactor.Infinity) > 200) return "> 200";
                        return "> " + (fitFactor - FitFactor.Infinity).ToString("0");
                    }
                    else
                    {
                        return "> " + (fitFactor - FitFactor.Infinity).ToString("0");
                    }
                }
                else
                {
                    if (validationCheckSettings.ModelSel)
                    {
                        if (N95Flg && fitFactor > 200) return "> 200";
                    }
                    double num = Math.Round((fitFactor + 0.5));
                    return num.ToString("0");
                }
            }
        }

        public static string NormalFormat(double fitFactor, bool N95Flg, bool LeakFlg)
        {
            ValidationCheckSettings validationCheckSettings = Settings.Instance.ValidationCheckSettings;
           
            if (LeakFlg)
            {
                if (fitFactor >= FitFactor.Infinity)
                {
                    double LeakRate = 1.0 / (fitFactor - FitFactor.Infinity) * 100;
                    return LeakRate.ToString("0.0");
                }
                else if (fitFactor == 0)
                {
                    return "0.0";
                }
                else
                {
                    double LeakRate = 1.0 / fitFactor * 100;
                    return LeakRate.ToString("0.0");
                }
            }
            else
            {            
                if (fitFactor >= FitFactor.Infinity)
                {
                    if (fitFactor == long.MaxValue) {
                        return "999999";
                    }

                   else if (fitFactor - FitFactor.Infinity <= 0)
                    {
                        return "999999";
                    }

                    else if (validationCheckSettings.ModelSel)
                    {
                        if (N95Flg && (fitFactor - FitFactor.Infinity) > 200) return "> 200";
                        return "> " + (fitFactor - FitFactor.Infinity).ToString("0");
                    }
                    else
                    {
                        return "> " + (fitFactor - FitFactor.Infinity).ToString("0");
                    }
                }
                else
                {
                    if (validationCheckSettings.ModelSel)
                    {
                        if (N95Flg && fitFactor > 200) return "> 200";
                    }

                    double num = Math.Ceiling(fitFactor);
                    return num.ToString("0");
                }
            }
        }

        public static string DetailedFormat(double fitFactor, bool N95Flg, bool LeakFlg)
        {
            ValidationCheckSettings validationCheckSettings = Settings.Instance.ValidationCheckSettings;
            
            if (LeakFlg)
            {
                if (fitFactor >= FitFactor.Infinity)
                {
                    double LeakRate = 1.0 / (fitFactor - FitFactor.Infinity) * 100;
                    return LeakRate.ToString("0.0");
                }
                else if (fitFactor == 0)
                {
                    return "0.0";
                }
                else
                {
                    double LeakRate = 1.0 / fitFactor * 100;
                    return LeakRate.ToString("0.0");
                }
            }
            else
            {            
                if (fitFactor >= FitFactor.Infinity)
                {
                    if (fitFactor == long.MaxValue) {
                        return "999999";
                    }
                    else if (fitFactor - FitFactor.Infinity <= 0)
                    {
                        return "999999";
                    }

                    else if (validationCheckSettings.ModelSel)
                    {
                        if (N95Flg && (fitFactor - FitFactor.Infinity) > 200) return "> 200";
                        return "> " + (fitFactor - FitFactor.Infinity).ToString("0.0");
                    }
                    else
                    {
                        return "> " + (fitFactor - FitFactor.Infinity).ToString("0.0");
                    }
                }
                else
                {
                    if (validationCheckSettings.ModelSel)
                    {
                        if (N95Flg && fitFactor > 200) return "> 200";
                    }

                    return fitFactor.ToString("0.0");
                }
            }
        }

    }
}
