/*
 * Event data with no fields; raising it signals completion and nothing more.
 */
using System;

namespace MaskFit.Tasks
{
  public class DidFinishRemoteEventArgs : EventArgs
  {
  }
}
