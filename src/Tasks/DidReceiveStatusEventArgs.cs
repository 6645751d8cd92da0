/*
 * Event data carrying four settable strings: Device, Status, ExNo and ProgressLabel.
 */
using System;

namespace MaskFit.Tasks
{
  public class DidReceiveStatusEventArgs : EventArgs
  {
    public String Device        { get; set; }
    public String Status        { get; set; }
    public String ExNo          { get; set; }
    public String ProgressLabel { get; set; }
  }
}
