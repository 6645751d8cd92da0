/*
 * Event data carrying a single settable string, Medium, to its handlers.
 */
using System;

namespace MaskFit.Tasks
{
  public class DidStartRemoteEventArgs : EventArgs
  {
    public String Medium { get; set; }
  }
}
