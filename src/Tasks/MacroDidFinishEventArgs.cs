/*
 * Declares the handler signature for MacroDidFinish events, taking a sender and
 * MacroDidFinishEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void MacroDidFinishEventHandler(object sender, MacroDidFinishEventArgs e);
}
