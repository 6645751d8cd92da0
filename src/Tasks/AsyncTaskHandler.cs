/*
 * Pairs a parameterless task returning object with a completion handler that takes one object.
 */
namespace MaskFit.Tasks
{
    public delegate object AsyncTaskHandler();
    public delegate void AsyncTaskCompletionHandler(object result);
}
