/*
 * Lists three error indication states: normal, highlighted and finished, in that order.
 */
namespace MaskFit.Tasks
{
    public enum ErrorIndicationState
    {
        Normal,
        Highlight,
        Finished
    }
}
