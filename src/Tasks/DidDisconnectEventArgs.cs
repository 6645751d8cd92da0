/*
 * Event data holding an Exception that the raiser of a disconnect can set.
 */
using System;

namespace MaskFit.Tasks
{
  public class DidDisconnectEventArgs : EventArgs
  {
    public Exception Exception { get; set; }
  }
}
