/*
 * Lists three vertical positions: top, middle and bottom.
 */
namespace MaskFit.Common
{
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
