/*
 * A tab header that paints itself: its back color, or the highlight color while the mouse is held
 * down, then its text, then a bar along the top edge. The bar's thickness shows whether the tab is
 * selected. Mouse down and mouse up set and clear the pressed flag and repaint.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MaskFit.CustomControls
{
  public class MFTab : Control
  {
    public bool IsSelected { get; set; }

    public Color HighlightColor { get; set; }

    private bool _pushed;

    public MFTab()
    {
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      if (_pushed)
        e.Graphics.Clear(HighlightColor);
      else
        e.Graphics.Clear(BackColor);

      // The text area starts 8 pixels down, below the thickest selection bar. For example, a
      // 44-pixel tab centers its text in the 36 pixels from y=8.
      Rectangle layoutRectangle = new Rectangle(0, 8, Width, Height-8);
      StringFormat str = new StringFormat();
      str.Alignment = StringAlignment.Center;
      str.LineAlignment = StringAlignment.Center;
      e.Graphics.DrawString(Text,
          Font,
          new SolidBrush(ForeColor),
          layoutRectangle, str);

      // A selected tab gets an 8-pixel bar and other tabs a 2-pixel line, both drawn in ForeColor.
      int height = (IsSelected) ? 8 : 2;
      Rectangle r2 = new Rectangle(0, 0, Width, height);
      e.Graphics.FillRectangle(new SolidBrush(ForeColor), r2);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      _pushed = true;
      // Invalidate makes OnPaint run again so the press color shows at once.
      Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      _pushed = false;
      Invalidate();
    }
  }
}
