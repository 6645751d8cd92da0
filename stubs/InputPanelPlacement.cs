namespace MaskFit.Models
{
    /// <summary>
    /// Places the soft keyboard so that it does not cover the field being edited. The forms call
    /// SetInputPanel with the top-left corner, in screen pixels, where the keyboard should appear.
    /// This machine has no soft keyboard, so there is nothing to move.
    /// </summary>
    public class InputPanel
    {
        public void SetInputPanel(int x, int y)
        {
        }
    }
}
