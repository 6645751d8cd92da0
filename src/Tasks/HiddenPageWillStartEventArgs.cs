/*
 * Empty event data, raised once before the sampling loop starts.
 */
namespace MaskFit.Tasks {

    using System;

    public class HiddenPageWillStartEventArgs : EventArgs {
    }
}
