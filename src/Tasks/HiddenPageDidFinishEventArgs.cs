/*
 * Tells finish handlers whether sampling ended on a stop request.
 */
namespace MaskFit.Tasks {

    using System;

    public class HiddenPageDidFinishEventArgs : EventArgs {

        public bool TestAborted { get; set; }
    }
}
