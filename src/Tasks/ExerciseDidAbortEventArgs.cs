/*
 * Declares the handler signature for ExerciseDidAbort events, taking a sender and
 * ExerciseDidAbortEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ExerciseDidAbortEventHandler(object sender, ExerciseDidAbortEventArgs e);
}
