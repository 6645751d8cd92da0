/*
 * Declares the handler signatures for the three events a ProgressTask raises: before its run
 * starts, on each tick, and after it finishes.
 */
using System.Windows.Forms;
using MaskFit.Common;
using MaskFit.Forms.Utils;
using MaskFit.Models.Settings;
using MaskFit.Models.Data;  
using MaskFit.Platform.Controls;

namespace MaskFit.Tasks
{
    public delegate void ProgressWillStartEventHandler(object sender, ProgressWillStartEventArgs args);
    public delegate void ProgressTickEventHandler(object sender, ProgressTickEventArgs args);
    public delegate void ProgressDidFinishEventHandler(object sender, ProgressDidFinishEventArgs args);
}
