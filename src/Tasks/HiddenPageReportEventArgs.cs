/*
 * Readings from one sampling round: per-channel ADC text, two timers, concentration and count
 * values.
 */
namespace MaskFit.Tasks {

    using System;

    public class HiddenPageReportEventArgs : EventArgs {

        public string[] adcRawValues { get; set; }

        public string[] adcValues { get; set; }

        public long ldTime { get; set; }

        public long pumpTime { get; set; }

        public Double Concentration { get; set; }

        public Double CountValue { get; set; }
    }
}
