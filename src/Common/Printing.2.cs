/*
 * Builds and prints a fixed-layout fit test report on a printer reached through the LPT1: port.
 * Printing owns a GDI device context created with A4 and draft-quality settings, and wraps the
 * document and page calls so that each one throws on failure; its Dpi is the scale the layouts
 * use. PrintingElement and PrintingLayout place child elements in printer pixels computed from
 * inch and millimetre measurements. PrintingLayout keeps a cursor that moves right along a line
 * and down by line heights. FitTestReportLayout creates every label of the report once in its
 * constructor and keeps the value labels as fields, and FillValues later copies one FitTest record
 * into them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Tasks;
using MaskFit.Properties;

namespace MaskFit.Common
{
    /// <summary>
    /// Holds one printer device context for its whole lifetime. Callers go StartDoc, then
    /// StartPage, drawing and EndPage for each page, then EndDoc, and finally Dispose to release
    /// the context.
    /// </summary>
    public class Printing : IDisposable
    {
        /// <summary>
        /// Scale reported by Dpi, set by the constructor because it requests draft print quality.
        /// </summary>
        public const int LaserDraftDpi = 150;
        public const int InkjetDraftDpi = 150;
        /// <summary>
        /// Port name used both to probe availability and to create the device context.
        /// </summary>
        public const string PrinterDevice = "LPT1:";

        /// <summary>
        /// Driver name passed as the first argument to CreateDC.
        /// </summary>
        public const string PCL_DLL = "pcl.dll";

        private int _dpi;

        /// <summary>
        /// Checks whether the port can be opened right now by opening it with read and write access
        /// and closing it at once. Share mode 0 asks for exclusive access, so the probe also fails
        /// while another handle has the port open.
        /// </summary>
        public static bool IsAvailable
        {
            get
            {
                IntPtr handle = PlatformAPI.CreateFile(
                    PrinterDevice,
                    0xC0000000,
                    0,
                    IntPtr.Zero,
                    PlatformAPI.OPEN_EXISTING,
                    0,
                    IntPtr.Zero);

                if (handle == PlatformAPI.INVALID_HANDLE_VALUE)
                    return false;

                // The handle is closed before returning so the probe does not keep the port open
                // for a later CreateDC.
                PlatformAPI.CloseHandle(handle);
                return true;
            }
        }

        private IntPtr _hDeviceContext = IntPtr.Zero;
        /// <summary>
        /// Builds a DEVMODE asking for A4 paper and draft quality, with dmFields marking only those
        /// two members as set, then creates the device context. A null handle from CreateDC throws
        /// APIException, so construction fails rather than leaving an object without a context.
        /// </summary>
        public Printing()
        {
            // DEVMODEを生成する
            var devMode = new PlatformAPI.DEVMODE();
            // dmSize must hold the marshalled size of the structure so the driver knows which
            // layout it receives.
            devMode.dmSize = (short)Marshal.SizeOf(devMode);
            devMode.dmPaperSize = PlatformAPI.DMPAPER_A4;
            devMode.dmPrintQuality = PlatformAPI.DMRES_DRAFT;
            // Dpi is fixed here rather than read back from the driver, so layouts built with it
            // assume a resolution of 150.
            _dpi = LaserDraftDpi;
            devMode.dmFields = PlatformAPI.DM_PAPERSIZE | PlatformAPI.DM_PRINTQUALITY;

            // デバイスコンテキストを取得する
            IntPtr hDC = PlatformAPI.CreateDC(PCL_DLL, "Printer", PrinterDevice, ref devMode);
            if (hDC == IntPtr.Zero)
                throw new PlatformAPI.APIException("CreateDC");

            _hDeviceContext = hDC;
        }

        /// <summary>
        /// Deletes the context once and zeroes the field, so repeated calls, including the one from
        /// the finalizer, do nothing further.
        /// </summary>
        public void Dispose()
        {
            if (_hDeviceContext != IntPtr.Zero)
            {
                PlatformAPI.DeleteDC(_hDeviceContext);
                _hDeviceContext = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Releases the context if Dispose was never called.
        /// </summary>
        ~Printing()
        {
            Dispose();
        }

        /// <summary>
        /// Begins a print job on the context and returns the value from StartDoc. Zero or negative
        /// results throw APIException, so callers only ever see positive values.
        /// </summary>
        public int StartDoc(string docName, string output)
        {
            // DOCINFO構造体を作る
            var docInfo = new PlatformAPI.DOCINFO();
            docInfo.cbSize = Marshal.SizeOf(docInfo);
            docInfo.lpszDocName = docName;
            docInfo.lpszOutput = output;
            docInfo.lpszDatatype = null;
            docInfo.fwType = 0;

            int result = PlatformAPI.StartDoc(_hDeviceContext, ref docInfo);
            if (result <= 0)
                throw new PlatformAPI.APIException("StartDoc");
            return result;
        }

        /// <summary>
        /// Must follow StartDoc. A non-positive result throws APIException.
        /// </summary>
        public int StartPage()
        {
            int result = PlatformAPI.StartPage(_hDeviceContext);
            if (result <= 0)
                throw new PlatformAPI.APIException("StartPage");
            return result;
        }

        public int EndPage()
        {
            int result = PlatformAPI.EndPage(_hDeviceContext);
            if (result <= 0)
                throw new PlatformAPI.APIException("EndPage");
            return result;
        }

        /// <summary>
        /// Ends the job opened by StartDoc. A non-positive result throws APIException.
        /// </summary>
        public int EndDoc()
        {
            int result = PlatformAPI.EndDoc(_hDeviceContext);
            if (result <= 0)
                throw new PlatformAPI.APIException("EndDoc");
            return result;
        }

        /// <summary>
        /// Each access creates a new Graphics over the same device context, so repeated reads yield
        /// separate objects.
        /// </summary>
        public Graphics Graphics
        {
            get
            {
                return Graphics.FromHdc(_hDeviceContext);
            }
        }

        /// <summary>
        /// Printer pixels per inch used to convert layout measurements; equal to LaserDraftDpi.
        /// </summary>
        public int Dpi
        {
            get
            {
                return _dpi;
            }
        }
    }

    /// <summary>
    /// Node of a drawing tree. LayoutRect is in printer pixels relative to the parent's origin, and
    /// Elements holds children positioned relative to this element's top-left corner.
    /// </summary>
    public abstract class PrintingElement
    {
        public const double MillimeterPerInch = 25.4;

        public Rectangle LayoutRect { get; set; }
        public List<PrintingElement> Elements { get; set; }

        /// <summary>
        /// Printer pixels are inches times dots per inch, kept as double so callers truncate only
        /// at the end.
        /// </summary>
        public static double InchesToPrinterCoord(double inches, int dpi)
        {
            return inches * dpi;
        }
        public static double InchesToPrinterCoord(decimal inches, int dpi)
        {
            return InchesToPrinterCoord((double)inches, dpi);
        }
        /// <summary>
        /// Millimetres are converted to inches first: 25.4 mm at 150 dpi is 1 inch, which is 150
        /// pixels.
        /// </summary>
        public static double MMToPrinterCoord(double mm, int dpi)
        {
            return InchesToPrinterCoord(mm / MillimeterPerInch, dpi);
        }

        /// <summary>
        /// Position comes from margins in inches and size from millimetres, and each value is
        /// truncated to int separately. Example at 150 dpi: a margin of 0.5 in gives 75, and a
        /// width of 170 mm gives 1003.9, truncated to 1003.
        /// </summary>
        public static Rectangle MarginAndSizeMMToRect(decimal leftIn, decimal topIn, double widthMM, double heightMM, int dpi)
        {
            var rect = new Rectangle(
                (int)InchesToPrinterCoord(leftIn, dpi),
                (int)InchesToPrinterCoord(topIn, dpi),
                (int)MMToPrinterCoord(widthMM, dpi),
                (int)MMToPrinterCoord(heightMM, dpi));
            return rect;
        }

        /// <summary>
        /// Works like MarginAndSizeMMToRect but adds a millimetre offset to each margin before
        /// truncating, so each sum is rounded down once rather than per part.
        /// </summary>
        public static Rectangle MarginAndOffsetMMWithSizeMMToRect(
            decimal leftIn, decimal topIn, double offsetXMM, double offsetYMM, double widthMM, double heightMM, int dpi)
        {
            var rect = new Rectangle(
                (int)(InchesToPrinterCoord(leftIn, dpi) + MMToPrinterCoord(offsetXMM, dpi)),
                (int)(InchesToPrinterCoord(topIn, dpi) + MMToPrinterCoord(offsetYMM, dpi)),
                (int)MMToPrinterCoord(widthMM, dpi),
                (int)MMToPrinterCoord(heightMM, dpi));
            return rect;
        }

        /// <summary>
        /// Passes each child the accumulated offset plus this element's own position, so nested
        /// elements end up at absolute device coordinates. The base class draws nothing of its own,
        /// and an empty Elements list draws nothing at all.
        /// </summary>
        protected virtual void Draw(Graphics g, Point offset)
        {
            foreach (var elem in Elements)
            {
                var newOffset = new Point(offset.X + LayoutRect.X, offset.Y + LayoutRect.Y);
                elem.Draw(g, newOffset);
            }
        }

        /// <summary>
        /// Starts with an empty child list so Draw and the layout builders can add children without
        /// a null check.
        /// </summary>
        public PrintingElement()
        {
            Elements = new List<PrintingElement>();
        }

        public PrintingElement(Rectangle rect) : this()
        {
            LayoutRect = rect;
        }
    }

    /// <summary>
    /// Builds a layout row by row. CreateNewLine moves the current line down by the previous line's
    /// height, and each Add call places an element at the running horizontal cursor and then
    /// advances the cursor. All measurements are in millimetres and are converted with the dpi
    /// given at construction.
    /// </summary>
    public class PrintingLayout : PrintingElement
    {
        private int _dpi;
        /// <summary>
        /// Top of the current line in millimetres, measured from the layout's origin.
        /// </summary>
        private double _lineOffsetYMM;
        /// <summary>
        /// Height of the current line; it is added to _lineOffsetYMM only when the next line
        /// starts.
        /// </summary>
        private double _lineHeightMM;
        /// <summary>
        /// Horizontal cursor within the current line, in millimetres.
        /// </summary>
        private double _offsetXMM;

        public PrintingLayout(Rectangle rect, int dpi)
            : base(rect)
        {
            _dpi = dpi;
        }

        /// <summary>
        /// Each new line starts below the current one, so the first call starts at 0. Example:
        /// CreateNewLine(5.0) then CreateNewLine(4.45) puts the second line at 5.0 mm, which is 29
        /// pixels at 150 dpi. A call with nothing added since the last one leaves a blank row of
        /// that earlier height.
        /// </summary>
        public void CreateNewLine(double lineHeightMM)
        {
            _lineOffsetYMM += _lineHeightMM;
            _lineHeightMM = lineHeightMM;
            _offsetXMM = 0;
        }

        /// <summary>
        /// Places the label marginMM past the cursor, with the current line's full height and
        /// middle vertical alignment, then advances the cursor. Example: AddLabel(0, 40, ...)
        /// followed by AddLabel(4, 47, ...) puts the second label at 44 mm and leaves the cursor at
        /// 91 mm. Calls made before the first CreateNewLine get a zero height.
        /// </summary>
        public PrintingLabel AddLabel(double marginMM, double widthMM, HorizontalAlignment textAlign, Font font)
        {
            int x = (int)MMToPrinterCoord(_offsetXMM + marginMM, _dpi);
            int y = (int)MMToPrinterCoord(_lineOffsetYMM, _dpi);
            int width = (int)MMToPrinterCoord(widthMM, _dpi);
            int height = (int)MMToPrinterCoord(_lineHeightMM, _dpi);
            var rect = new Rectangle(x, y, width, height);
            var newLabel = new PrintingLabel(rect);
            newLabel.TextAlignment = textAlign;
            newLabel.Font = font;
            newLabel.VerticalAlignment = VerticalAlignment.Middle;
            _offsetXMM += marginMM + widthMM;
            Elements.Add(newLabel);
            return newLabel;
        }

        /// <summary>
        /// Same placement with the text set, used for fixed captions.
        /// </summary>
        public PrintingLabel AddLabel(double marginMM, double widthMM, HorizontalAlignment textAlign, Font font, string text)
        {
            var label = AddLabel(marginMM, widthMM, textAlign, font);
            label.Text = text;
            return label;
        }

        /// <summary>
        /// Places an UnderlineBox the same way as a label and advances the cursor. offsetYMM and
        /// lineWidthMM are passed on to the box, which also receives the dpi.
        /// </summary>
        public UnderlineBox AddUnderlineBox(double marginMM, double widthMM, double offsetYMM, double lineWidthMM)
        {
            int x = (int)MMToPrinterCoord(_offsetXMM + marginMM, _dpi);
            int y = (int)MMToPrinterCoord(_lineOffsetYMM, _dpi);
            int width = (int)MMToPrinterCoord(widthMM, _dpi);
            int height = (int)MMToPrinterCoord(_lineHeightMM, _dpi);
            var rect = new Rectangle(x, y, width, height);
            var newBox = new UnderlineBox(rect, _dpi);
            newBox.OffsetYMM = offsetYMM;
            newBox.LineWidthMM = lineWidthMM;
            _offsetXMM += marginMM + widthMM;
            Elements.Add(newBox);
            return newBox;
        }
    }

    /// <summary>
    /// Builds the fixed report form. withCard selects the shorter 180 mm height, drops several
    /// spacer rows and moves the note caption into the note text.
    /// </summary>
    public class FitTestReportLayout : PrintingLayout
    {
        public const double LayoutWidthMM = 170;
        public const double LayoutHeightMM = 205;
        public const double LayoutHeightMMWithCard = 180;

        /// <summary>
        /// Kept for FillValues, which prefixes the note caption only in the card layout.
        /// </summary>
        private bool _isWithCard;     

        /// <summary>
        /// The margins are divided by 100 because MarginAndSizeMMToRect takes inches, so a left
        /// margin of 50 becomes 0.5 inch. numEx sets how many exercise rows are created, and
        /// FillValues later reads that many steps.
        /// </summary>
        public FitTestReportLayout(decimal leftCentiInch, decimal topCentiInch, int dpi, bool withCard, int numEx)
            : base(MarginAndSizeMMToRect(leftCentiInch / 100, topCentiInch / 100, LayoutWidthMM, withCard ? LayoutHeightMMWithCard : LayoutHeightMM, dpi), dpi)
        {
            _isWithCard = withCard;

            // The order of the calls below is the layout itself: each CreateNewLine moves down one
            // row, and each AddLabel sits to the right of the previous one in that row.
            CreateNewLine(5.0);
            AddLabel(45, 80, HorizontalAlignment.Center, Globals.PrintingTitleFont, Resources.PRNT_FitTestReport);
            CreateNewLine(4.45);
            testDateTitle = AddLabel(45, 80, HorizontalAlignment.Center, Globals.PrintingValueFont);

            // Spacer rows like this one appear only in the full-page layout; the card layout
            // leaves them out to fit the shorter height.
            if (!withCard)
                CreateNewLine(4.45);
            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_IdNumber);
            idNumberValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_LastName);
            lastNameValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_FirstName);
            firstNameValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Company);
            companyValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            if (!withCard)
                CreateNewLine(4.45);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_TestDate);
            testDateValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);
            // The 10 mm margin starts a second column on the same row. After the first pair the
            // cursor is at 91 mm, so this caption starts at 101 mm.
            AddLabel(10.0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_ProductSerialNumber);
            serialNumberValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_DueDate);
            dueDateValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            if (!withCard)
                CreateNewLine(4.45);
            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Respirator);
            respiratorValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);
            AddLabel(10.0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Protocol);
            protocolValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Manufacturer);
            manufacturerValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);
            AddLabel(10.0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_PassLevel);
            passLevelValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Model);
            modelValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_MaskStyle);
            maskStyleValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);
            AddLabel(10.0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Approval);
            approvalValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            AddLabel(0, 40, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_MaskSize);
            maskSizeValue = AddLabel(4, 47, HorizontalAlignment.Left, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            CreateNewLine(4.45);
            AddLabel(0, 45, HorizontalAlignment.Left, Globals.PrintingHeaderFont, Resources.PRNH_Exercise);
            AddLabel(0, 55, HorizontalAlignment.Center, Globals.PrintingHeaderFont, Resources.PRNH_Duration);
            AddLabel(0, 38, HorizontalAlignment.Center, Globals.PrintingHeaderFont, Resources.PRNH_FitFactor);
            AddLabel(0, 50, HorizontalAlignment.Center, Globals.PrintingHeaderFont, Resources.PRNH_Pass);

            // Creates one row per exercise and keeps its four value labels in _exercises. The
            // first column gets a numbered placeholder, which FillValues replaces with the step's
            // exercise name.
            for (int i = 0; i < numEx; ++i)
            {
                CreateNewLine(4.45);
                var ex = new Exercise();
                ex.exerciseValue = AddLabel(0, 45, HorizontalAlignment.Left, Globals.PrintingValueFont, "Ex." + (i + 1));
                ex.durationValue = AddLabel(0, 55, HorizontalAlignment.Center, Globals.PrintingValueFont);
                ex.fitFactorValue = AddLabel(0, 38, HorizontalAlignment.Center, Globals.PrintingValueFont);
                ex.passValue = AddLabel(0, 50, HorizontalAlignment.Center, Globals.PrintingValueFont);
                _exercises.Add(ex);
            }

            // In the card layout the gap before the overall result is a shorter 2.25 mm row.
            CreateNewLine(_isWithCard ? 2.25 : 4.45);

            CreateNewLine(4.45);
            AddLabel(0, 45, HorizontalAlignment.Left, Globals.PrintingLabelFont, Resources.PRNL_OverallFitFactor);
            // The empty label only advances the cursor past the duration column, so the overall
            // values line up under the fit factor and pass headers.
            AddLabel(0, 55, HorizontalAlignment.Center, Globals.PrintingLabelFont, "");
            overallFitFactorValue = AddLabel(0, 38, HorizontalAlignment.Center, Globals.PrintingValueFont);
            overallPassValue = AddLabel(0, 50, HorizontalAlignment.Center, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            CreateNewLine(4.45);
            CreateNewLine(4.45);
            AddLabel(0, 30, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_FitTestOperator);
            // Signature row: caption, underline box, date caption, underline box. The same pattern
            // is repeated for the testee below, with the printed name on the row that follows.
            AddUnderlineBox(4.0, 56, 3.56, 0.4);
            AddLabel(29.0, 12, HorizontalAlignment.Left, Globals.PrintingLabelFont, Resources.PRNL_Date);
            AddUnderlineBox(0.0, 35, 3.56, 0.4);
            CreateNewLine(4.45);
            operatorNameValue = AddLabel(0.0, 124, HorizontalAlignment.Center, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            CreateNewLine(4.45);
            CreateNewLine(4.45);
            AddLabel(0, 30, HorizontalAlignment.Right, Globals.PrintingLabelFont, Resources.PRNL_Name);
            AddUnderlineBox(4.0, 56, 3.56, 0.4);
            AddLabel(29.0, 12, HorizontalAlignment.Left, Globals.PrintingLabelFont, Resources.PRNL_Date);
            AddUnderlineBox(0.0, 35, 3.56, 0.4);
            CreateNewLine(4.45);
            testeeNameValue = AddLabel(0.0, 124, HorizontalAlignment.Center, Globals.PrintingValueFont);

            CreateNewLine(4.45);
            CreateNewLine(4.45);

            // With a card, the note label starts on this row and FillValues puts the caption into
            // its text. Otherwise the caption is a label of its own, and the note value sits two
            // rows lower in the value font.
            if (withCard)
            {
                noteValue = AddLabel(0, LayoutWidthMM, HorizontalAlignment.Left, Globals.PrintingNoteFont);
            }
            else
            {
                AddLabel(0, LayoutWidthMM, HorizontalAlignment.Left, Globals.PrintingNoteFont, Resources.PRNL_Note);
                CreateNewLine(2.25);
                CreateNewLine(4.45);
                noteValue = AddLabel(0, LayoutWidthMM, HorizontalAlignment.Left, Globals.PrintingValueFont);
            }
        }

        /// <summary>
        /// Copies one FitTest into the labels created by the constructor, so it must run after
        /// construction and before drawing. With isPrintTest set, the three date fields get fixed
        /// placeholder text, and every other field still comes from fitTest.
        /// </summary>
        public void FillValues(FitTest fitTest, bool isPrintTest)
        {
            if (isPrintTest)
            {
                testDateTitle.Text = "TEST";
            }
            else
            {
                // The heading shows only the date; the test-date row below shows the date with the
                // time in HH:mm form.
                DateTime temp = DateTimeUtil.MFDateTimeToDateTime(fitTest.TestDate);
                testDateTitle.Text = DateTimeUtil.DateTimeToDisplayDate(temp, MaskFit.Models.Settings.Settings.Instance.DateAndTime.DateFormat);
            }

            idNumberValue.Text = fitTest.IdNumber;
            lastNameValue.Text = fitTest.LastName;
            firstNameValue.Text = fitTest.FirstName;
            companyValue.Text = fitTest.Company;

            if (isPrintTest)
            {
                testDateValue.Text = "TEST TEST";
            }
            else
            {
                DateTime temp = DateTimeUtil.MFDateTimeToDateTime(fitTest.TestDate);
                testDateValue.Text = DateTimeUtil.DateTimeToDisplayDateTime(temp, MaskFit.Models.Settings.Settings.Instance.DateAndTime.DateFormat, "HH:mm");
            }
            serialNumberValue.Text = fitTest.SerialNumber;

            if (isPrintTest)
            {
                dueDateValue.Text = "TEST";
            }
            else
            {
                dueDateValue.Text = DateTimeUtil.MFDateToDisplayDate(fitTest.DueDate, MaskFit.Models.Settings.Settings.Instance.DateAndTime.DateFormat);
            }
            respiratorValue.Text = fitTest.Description;
            protocolValue.Text = fitTest.ProtocolName;
            manufacturerValue.Text = fitTest.Manufacturer;
            passLevelValue.Text = fitTest.FitFactorPassLevel.ToString();
            modelValue.Text = fitTest.Model;
            maskStyleValue.Text = fitTest.MaskStyle;
            approvalValue.Text = fitTest.Approval;
            maskSizeValue.Text = fitTest.MaskSize;

            // The loop runs over the rows created in the constructor, so fitTest.Step needs at
            // least numEx entries, and indexing past its end throws.
            for (int i = 0; i < _exercises.Count; ++i)
            {
                var ex = _exercises[i];
                ex.exerciseValue.Text = fitTest.Step[i].Exercise;
                
                // Duration is computed from the test's purge and sample settings and the step's
                // own sample and exclude values rather than read from the record. The first flag
                // is true only for row 0.
                var duration = Protocol.CalcDuration(
                    (i == 0),
                    fitTest.AmbientPurge,
                    fitTest.AmbientSample,
                    fitTest.MaskPurge,
                    fitTest.Step[i].MaskSample,
                    fitTest.Step[i].Exclude,
                    fitTest.Uses2AmbientSamples);
                ex.durationValue.Text = duration.ToString();

                // Excluded steps show the exclude text and a blank pass column in place of a fit
                // factor.
                if (fitTest.Step[i].Exclude)
                {
                    ex.fitFactorValue.Text = Resources.PRNV_Exclude;
                    ex.passValue.Text = "";
                }
                else
                {
                    // When ModelSel is set, the record's Class is passed to the formatter;
                    // otherwise false is passed in its place. The overall fit factor below makes
                    // the same choice.
                    if (AF9Model.ModelSel)
                        ex.fitFactorValue.Text = FitFactor.NormalFormat(fitTest.Step[i].FitFactor, fitTest.Class, false);
                    else
                        ex.fitFactorValue.Text = FitFactor.NormalFormat(fitTest.Step[i].FitFactor, false, false);
                    ex.passValue.Text = (fitTest.Step[i].Pass ? Resources.BOOL_Y : Resources.BOOL_N);
                }
            }
            if (AF9Model.ModelSel)
                overallFitFactorValue.Text = FitFactor.NormalFormat(fitTest.OverallFitFactor, fitTest.Class, false);
            else
                overallFitFactorValue.Text = FitFactor.NormalFormat(fitTest.OverallFitFactor, false, false);
            overallPassValue.Text = (fitTest.OverallPass ? Resources.BOOL_Y : Resources.BOOL_N);

            operatorNameValue.Text = fitTest.Operator;
            // For these two LocalId values the testee's name prints last name first; every other
            // value prints first name first.
            if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
            {
                testeeNameValue.Text = fitTest.LastName + " " + fitTest.FirstName;
            }
            else
            {
                testeeNameValue.Text = fitTest.FirstName + " " + fitTest.LastName;
            }

            // In the card layout the note caption is prepended to the text, because no separate
            // caption label was created.
            if (_isWithCard)
            {
                noteValue.Text = Resources.PRNL_Note + fitTest.PeopleNote;
            }
            else
            {
                noteValue.Text = fitTest.PeopleNote;
            }
        }

        /// <summary>
        /// Holds the four value labels of one exercise row.
        /// </summary>
        private class Exercise
        {
            public PrintingLabel exerciseValue;
            public PrintingLabel durationValue;
            public PrintingLabel fitFactorValue;
            public PrintingLabel passValue;
        }

        private PrintingLabel testDateTitle;
        private PrintingLabel idNumberValue;
        private PrintingLabel lastNameValue;
        private PrintingLabel firstNameValue;
        private PrintingLabel companyValue;
        private PrintingLabel locationValue;
        private PrintingLabel testDateValue;
        private PrintingLabel serialNumberValue;
        private PrintingLabel dueDateValue;
        private PrintingLabel respiratorValue;
        private PrintingLabel protocolValue;
        private PrintingLabel manufacturerValue;
        private PrintingLabel passLevelValue;
        private PrintingLabel modelValue;
        private PrintingLabel maskStyleValue;
        private PrintingLabel approvalValue;
        private PrintingLabel maskSizeValue;
        private PrintingLabel efficiencyValue;
        private PrintingLabel overallFitFactorValue;
        private PrintingLabel overallPassValue;
        private PrintingLabel operatorNameValue;
        private PrintingLabel testeeNameValue;
        private PrintingLabel noteValue;

        /// <summary>
        /// Filled by the constructor with one entry per exercise row, in order.
        /// </summary>
        List<Exercise> _exercises = new List<Exercise>();

        /// <summary>
        /// Settings are read once, when the layout object is created; FillValues uses their
        /// ModelSel flag.
        /// </summary>
        private MaskFit.Models.Settings.ValidationCheckSettings AF9Model = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings;
    }
}
