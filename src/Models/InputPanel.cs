using System.Drawing;

namespace MaskFit.Models
{
    /// <summary>
    /// Places the soft keyboard so that it does not cover the field being edited. The forms call
    /// SetInputPanel with the top-left corner, in screen pixels, where the keyboard should appear.
    /// A machine without a soft keyboard keeps the position for a keyboard that may be shown later
    /// and moves nothing.
    /// </summary>
    public class InputPanel
    {
        private static Point _position;

        public InputPanel()
        {
        }

        public void SetInputPanel(int x, int y)
        {
            _position = new Point(x, y);
        }
    }
}
