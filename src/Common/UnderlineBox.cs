/*
 * Draws a black horizontal line across the whole width of its layout rectangle, OffsetYMM below
 * its top. The offset defaults to 80% of the rectangle's height converted to millimetres, and the
 * line is 0.3 mm thick.
 */
using System.Drawing;

namespace MaskFit.Common
{
    public class UnderlineBox : PrintingElement
    {
        public double OffsetYMM { get; set; }
        public double LineWidthMM { get; set; }

        private int _dpi;

        public UnderlineBox(Rectangle rect, int dpi) : base(rect)
        {
            OffsetYMM = rect.Height * 0.8 / MMToPrinterCoord(1, dpi);
            LineWidthMM = 0.3;
            _dpi = dpi;
        }

        protected override void Draw(Graphics g, Point offset)
        {
            base.Draw(g, offset);

            // Adding half of LineWidthMM puts the upper edge of the centred pen stroke at
            // OffsetYMM rather than its middle.
            int y = offset.Y + LayoutRect.Y +
                    (int) MMToPrinterCoord(OffsetYMM + LineWidthMM / 2, _dpi);
            int x1 = offset.X + LayoutRect.X;
            int x2 = offset.X + LayoutRect.X + LayoutRect.Width;
            Pen pen = new Pen(Color.Black, (float)MMToPrinterCoord(LineWidthMM, _dpi));
            g.DrawLine(pen, x1, y, x2, y);
        }
    }
}
