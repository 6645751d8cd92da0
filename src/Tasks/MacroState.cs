/*
 * Lists three macro states: in progress, finished or terminated.
 */
namespace MaskFit.Tasks
{
    public enum MacroState
    {
        InProgress,
        Finished,
        Terminated
    }
}
