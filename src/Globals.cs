using System.Drawing;

namespace MaskFit
{
    /// <summary>
    /// Colours, fonts and the buzzer pattern shared by the screens, the custom controls and the
    /// printed report. The colours come from the forms' own palette: navy (0, 21, 58) behind every
    /// screen, the header blue (9, 147, 219) of the title bars, white text, LemonChiffon warnings,
    /// MediumPurple labels of required fields, and the green/red pass and fail of the fit check.
    /// </summary>
    public class Globals
    {
        private static readonly Color Navy = Color.FromArgb(0, 21, 58);
        private static readonly Color HeaderBlue = Color.FromArgb(9, 147, 219);

        // Menu icon buttons: the icon's navy background is keyed out while pressed so the
        // highlight shows through it.
        public static readonly Color IconKeyColor = Navy;
        public static readonly Color MenuHighlightColor = HeaderBlue;

        // Plain and rounded buttons.
        public static readonly Color ButtonDefaultBackColor = Navy;
        public static readonly Color ButtonDefaultForeColor = Color.White;
        public static readonly Color ButtonSecondaryForeColor = Navy;

        // Up/down buttons of MFDecimalUpDown (their arrows are black).
        public static readonly Color ButtonBackColor = Color.White;
        public static readonly Color ButtonBorderColor = Navy;
        public static readonly Color ButtonDisabledColor = Color.LightGray;
        public static readonly Color ButtonHighlightColor = HeaderBlue;

        // Result grids.
        public static readonly Color BelvoliaBlue = Color.FromArgb(0, 21, 150);
        public static readonly Color StandardTextColor = Color.White;
        public static readonly Color TextForeColor = Color.White;
        public static readonly Color TextBackColor = Color.White;
        public static readonly Color TitleBackColor = HeaderBlue;

        // Daily check results, written on a white panel.
        public static readonly Color DailyCheckNormalForeColor = Color.Black;
        public static readonly Color DailyCheckPassForeColor = Color.Green;
        public static readonly Color DailyCheckFailForeColor = Color.Red;
        public static readonly Color DailyCheckPassBackColor = Color.FromArgb(0, 255, 0);
        public static readonly Color DailyCheckFailBackColor = Color.Red;

        // Input dialogs: required labels and fields blink between the normal and error colours.
        public static readonly Color DialogNormalBackColor = Color.White;
        public static readonly Color DialogErrorBackColor = Color.Red;
        public static readonly Color DialogWarningBackColor = Color.LemonChiffon;
        public static readonly Color DialogNormalRequiredForeColor = Color.MediumPurple;
        public static readonly Color DialogErrorRequiredForeColor = Color.Red;

        // Fit test.
        public static readonly Color FitTestPassBackColor = Color.FromArgb(0, 255, 0);
        public static readonly Color FitTestFailBackColor = Color.FromArgb(255, 0, 0);
        public static readonly Color FitTestStartColor = Color.White;
        public static readonly Color FitTestStopColor = Color.Red;

        // Realtime graph.
        public static readonly Color RealtimeGraphBackColor = Color.White;
        public static readonly Color ReaitimeGraphPlotColor = HeaderBlue;
        public static readonly Color RealtimeGraphScaleColor = Color.LightGray;

        // Service page ADC table (30-pixel rows).
        public static readonly Font HiddenADCTableHeaderFont = new Font("Segoe UI", 10F, FontStyle.Bold);
        public static readonly Font HiddenADCTableDataFont = new Font("Segoe UI", 10F, FontStyle.Regular);

        // Printed report and card. Sizes are in points, so they follow the printer's dpi; report
        // rows are 4.45 mm and card cells 25 mm wide.
        public static readonly Font PrintingTitleFont = new Font("Segoe UI", 12F, FontStyle.Bold);
        public static readonly Font PrintingHeaderFont = new Font("Segoe UI", 9F, FontStyle.Bold);
        public static readonly Font PrintingLabelFont = new Font("Segoe UI", 9F, FontStyle.Regular);
        public static readonly Font PrintingValueFont = new Font("Segoe UI", 9F, FontStyle.Bold);
        public static readonly Font PrintingNoteFont = new Font("Segoe UI", 8F, FontStyle.Regular);
        public static readonly Font PrintingCardFont = new Font("Segoe UI", 7F, FontStyle.Regular);

        /// <summary>
        /// Buzzer pattern in milliseconds, alternating on and off (see BuzzerTask): two short beeps.
        /// </summary>
        public static readonly int[] StartingBuzz = { 200, 100, 200 };

        public Globals()
        {
        }
    }
}
