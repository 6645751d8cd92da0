/*
 * Declares the handler signature for ExerciseDidRecalc events, taking a sender and
 * ExerciseDidRecalcEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ExerciseDidRecalcEventHandler(object sender, ExerciseDidRecalcEventArgs e);
}
