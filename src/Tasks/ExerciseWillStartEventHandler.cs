/*
 * Declares the handler signature for ExerciseWillStart events, taking a sender and
 * ExerciseWillStartEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ExerciseWillStartEventHandler(object sender, ExerciseWillStartEventArgs e);
}
