/*
 * Declares the handler signature for ExerciseDidFinish events, taking a sender and
 * ExerciseDidFinishEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ExerciseDidFinishEventHandler(object sender, ExerciseDidFinishEventArgs e);
}
