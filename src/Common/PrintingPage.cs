/*
 * Represents a whole printed page as the root layout. The factory methods build a page-sized
 * rectangle at the origin from paper dimensions in millimetres and the printer DPI, and
 * Draw(Graphics) starts drawing with a zero offset.
 */
using System.Drawing;
using System.Windows.Forms;
using MaskFit.Tasks;

namespace MaskFit.Common
{
    public class PrintingPage : PrintingLayout
    {
        public void Draw(Graphics g)
        {
            Draw(g, new Point());
        }

        public static PrintingPage A4Page(int dpi)
        {
            // A4 is 210 × 297 mm. Each millimetre size goes through MMToPrinterCoord and is
            // truncated to int for the Rectangle.
            Rectangle rect = new Rectangle(0, 
                                           0, 
                                           (int) MMToPrinterCoord(210, dpi), 
                                           (int) MMToPrinterCoord(297, dpi));
            PrintingPage printingPage = new PrintingPage(rect, dpi);
            return printingPage;
        }

        public static PrintingPage LetterPage(int dpi)
        {
            Rectangle rect = new Rectangle(0,
                                           0,
                                           (int)MMToPrinterCoord(215, dpi),
                                           (int)MMToPrinterCoord(279.4, dpi));
            PrintingPage printingPage = new PrintingPage(rect, dpi);
            return printingPage;
        }

        public PrintingPage(Rectangle rect, int dpi) : base(rect, dpi) {}
    }
}
