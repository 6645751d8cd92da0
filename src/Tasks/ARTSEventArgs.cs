/*
 * Defines the argument types for four notifications: a status update with device, status, number
 * and progress label; the start of a remote session with its medium; its finish with no data; and
 * a disconnect carrying an exception.
 */
using System;

namespace MaskFit.Tasks
{
    public class ARTSDidReceiveStatusEventArgs:EventArgs
    {
        public String Device { get; set; }
        public String Status { get; set; }
        public String ExNo { get; set; }
        public String ProgressLabel { get; set; }
    }

    public class ARTSDidStartRemoteEventArgs : EventArgs
    {
        public String Medium { get; set; }
    }

    public class ARTSDidFinishRemoteEventArgs : EventArgs
    {
    }

    public class ARTSDidDisconnectEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }

}
