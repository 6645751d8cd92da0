/*
 * Carries one error indication state to an event's handlers.
 */
namespace MaskFit.Tasks
{
    public class ErrorIndicationEventArgs : System.EventArgs
    {
        public ErrorIndicationState ErrorIndicationState { get; set; }
    }
}
