/*
 * Draws black text inside the element's layout rectangle on a printed page. The constructor sets
 * empty text, the shared value font and left/middle alignment, and callers change these properties
 * before drawing. Draw runs the base element's drawing first, then shifts the rectangle by the
 * caller's offset and renders the text with a StringFormat built from the two alignment settings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.Common
{
    public class PrintingLabel : PrintingElement
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public HorizontalAlignment TextAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// The text box is LayoutRect moved by offset with the same size. For example, LayoutRect
        /// at (10, 20) with offset (100, 200) draws at (110, 220).
        /// </summary>
        protected override void Draw(Graphics g, Point offset)
        {
            base.Draw(g, offset);

            Rectangle currRect = new Rectangle(
                LayoutRect.X + offset.X, LayoutRect.Y + offset.Y,
                LayoutRect.Width, LayoutRect.Height);

            StringFormat format = new StringFormat();
            // An alignment value that none of the cases below match leaves the StringFormat
            // default, Near.
            switch (TextAlignment)
            {
                case HorizontalAlignment.Left:
                    format.Alignment = StringAlignment.Near;
                    break;

                case HorizontalAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    break;

                case HorizontalAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
            }

            switch (VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    format.LineAlignment = StringAlignment.Near;
                    break;

                case VerticalAlignment.Middle:
                    format.LineAlignment = StringAlignment.Center;
                    break;

                case VerticalAlignment.Bottom:
                    format.LineAlignment = StringAlignment.Far;
                    break;
            }

            Brush brush = new SolidBrush(Color.Black);
            g.DrawString(Text, Font, brush, currRect, format);
        }

        public PrintingLabel(Rectangle rect) : base(rect)
        {
            Text = "";
            Font = Globals.PrintingValueFont;
            TextAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Middle;
        }
    }
}
