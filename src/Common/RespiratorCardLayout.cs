/*
 * Builds the fixed layout of a printed respirator fit test card and fills it from a FitTest
 * record. The constructor positions the card from a printer margin plus fixed millimetre offsets,
 * then adds rows of caption and value labels and keeps the value labels AddLabel returns in
 * fields. FillValues must run after construction and before the layout is drawn. It changes only
 * the Text of those stored labels, choosing name order, date text and fit factor format from the
 * current application settings.
 */
using System;
using System.Windows.Forms;
using MaskFit.Models.Database;
using MaskFit.Tasks;
using MaskFit.Models;
using MaskFit.Models.Settings;

namespace MaskFit.Common
{
    public class RespiratorCardLayout : PrintingLayout
    {
        /// <summary>
        /// This is read from the settings singleton once, when the layout object is created.
        /// FillValues uses its ModelSel flag to decide how fit factors are formatted.
        /// </summary>
        private ValidationCheckSettings AF9Model = Models.Settings.Settings.Instance.ValidationCheckSettings;

        // Layout: some hard-coded parameters (in mm)
        private const double VerticalOffsetMM = 193.0;
        private const double HorizontalOffsetMM = 40.0; // A bit offset to the middle of the paper
        /// <summary>
        /// In rows 1 to 6 the first two AddLabel arguments of the four cells are 0 with widths 25,
        /// 25, 25 and 27 mm, 102 mm in all. The foot rows use 15, 35, 2 and 50 mm, also 102 mm, so
        /// both stay within this 104 mm width.
        /// </summary>
        private const double LayoutWidthMM = 104.0;
        private const double LayoutHeightMM = 45.0; // 4.5cm
        private const double LeftLabelWidthMM = 25;
        private const double LevtValueWidthMM = 27;
        private const double RightLabelWidthMM = 25;
        private const double RightValueWidthMM = 27;
        private const double FootLabelLeftMM = 15;
        private const double FootLabelWidthMM = 35;
        private const double FootValueLeftMM = 2;
        private const double FootValueWidthMM = 50;

        // Cell's content
        PrintingLabel nameValue;
        /// <summary>
        /// Like nameValue above, each value label is the object AddLabel returned in the
        /// constructor, so FillValues can set its Text in place later. The caption cells beside
        /// them keep fixed resource text.
        /// </summary>
        PrintingLabel testDateValue;
        PrintingLabel idValue;
        PrintingLabel nextTestDateValue;
        PrintingLabel manufacturingValue;
        PrintingLabel overallFitFactorValue;
        PrintingLabel modelValue;
        PrintingLabel fitFactorPassLevelValue;
        PrintingLabel styleValue;
        PrintingLabel passValue;
        PrintingLabel sizeValue;
        PrintingLabel operatorValue;
        PrintingLabel protocolValue;
        PrintingLabel fitTestMethodValue;

        /// <summary>
        /// The card's rectangle comes from the margin, divided by 100 from hundredths of an inch
        /// (for example, 50 becomes 0.5), plus the fixed offsets and size in millimetres.
        /// </summary>
        public RespiratorCardLayout(
            decimal leftCentiInch, // 1/100 inch
            decimal topCentiInch,  // 1/100 inch
            int dpi
            ) : 
            base(PrintingElement.MarginAndOffsetMMWithSizeMMToRect(leftCentiInch / 100,
                                                                   topCentiInch / 100,
                                                                   HorizontalOffsetMM,
                                                                   VerticalOffsetMM,
                                                                   LayoutWidthMM,
                                                                   LayoutHeightMM,
                                                                   dpi
                                                                   ), 
                dpi)
        {
            // Empty one line
            this.CreateNewLine(5.0);
            
            // Title
            AddLabel(0, LayoutWidthMM, HorizontalAlignment.Center,
                     Globals.PrintingTitleFont,
                     Properties.Resources.PRNT_RespiratorFitTestCard);
            // The rows that follow share one pattern: CreateNewLine(4.45), then a right-aligned
            // caption from the resources and a left-aligned value label, once for the left column
            // and once for the right.
            CreateNewLine(4.45);

            // Row 1
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Name);
            // The left value cell is sized with LeftLabelWidthMM in every row up to row 6, while
            // the right value cells use RightValueWidthMM.
            nameValue = AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Left,
                                 Globals.PrintingCardFont);
            AddLabel(0, RightLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_TestDate);
            testDateValue = AddLabel(0, RightValueWidthMM, HorizontalAlignment.Left,
                                     Globals.PrintingCardFont);

            // Row 2
            CreateNewLine(4.45);
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_ID);
            idValue = AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Left,
                               Globals.PrintingCardFont); 
            AddLabel(0, RightLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_NextTestDate);
            nextTestDateValue = AddLabel(0, RightValueWidthMM, HorizontalAlignment.Left,
                                         Globals.PrintingCardFont);
            
            // R/F Test Results
            CreateNewLine(4.45);
            // Two CreateNewLine calls in a row, with no labels between them, separate the personal
            // details from the respirator and results header.
            CreateNewLine(4.45);
            // Both header cells use the title font and centred text. The Respirator caption passes
            // LeftLabelWidthMM and RightValueWidthMM, and the Results caption passes 0 and
            // LeftLabelWidthMM.
            AddLabel(LeftLabelWidthMM, RightValueWidthMM, HorizontalAlignment.Center,
                     Globals.PrintingTitleFont,
                     Properties.Resources.PRNT_Respirator);
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Center,
                     Globals.PrintingTitleFont,
                     Properties.Resources.PRNT_Results);
            CreateNewLine(4.45);
            
            // Row 3
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Manufacturing);
            manufacturingValue = AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Left,
                                 Globals.PrintingCardFont);
            AddLabel(0, RightLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_OverallFitFactor);
            overallFitFactorValue = AddLabel(0, RightValueWidthMM, HorizontalAlignment.Left,
                                             Globals.PrintingCardFont);

            // Row 4
            CreateNewLine(4.45);
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Model);
            modelValue = AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Left,
                                       Globals.PrintingCardFont);
            AddLabel(0, RightLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_FitFactorPassLevel);
            fitFactorPassLevelValue = AddLabel(0, RightValueWidthMM, HorizontalAlignment.Left,
                                               Globals.PrintingCardFont);

            // Row 5
            CreateNewLine(4.45);
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Style);
            styleValue = AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Left,
                                       Globals.PrintingCardFont);
            AddLabel(0, RightLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Pass);
            passValue = AddLabel(0, RightValueWidthMM, HorizontalAlignment.Left,
                                 Globals.PrintingCardFont);

            // Row 6
            CreateNewLine(4.45);
            AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Size);
            sizeValue = AddLabel(0, LeftLabelWidthMM, HorizontalAlignment.Left,
                                 Globals.PrintingCardFont);
            AddLabel(0, RightLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Operator);
            operatorValue = AddLabel(0, RightValueWidthMM, HorizontalAlignment.Left,
                                     Globals.PrintingCardFont);
            
            // Row 7
            CreateNewLine(4.45);
            // The two foot rows differ from the others: the caption uses FootLabelLeftMM and
            // FootLabelWidthMM, and the value uses FootValueLeftMM and FootValueWidthMM.
            AddLabel(FootLabelLeftMM, FootLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_Protocol);
            protocolValue = AddLabel(FootValueLeftMM, FootValueWidthMM, HorizontalAlignment.Left,
                                     Globals.PrintingCardFont);

            // Row 8
            CreateNewLine(4.45);
            AddLabel(FootLabelLeftMM, FootLabelWidthMM, HorizontalAlignment.Right,
                     Globals.PrintingCardFont,
                     Properties.Resources.PRNC_FitTestMethod);
            // This label is created with fixed resource text and FillValues never sets it, so the
            // fit test method printed is the same on every card.
            fitTestMethodValue = AddLabel(FootValueLeftMM, FootValueWidthMM, HorizontalAlignment.Left,
                                          Globals.PrintingCardFont,
                                          Properties.Resources.PRNV_FitTestMethod);
        }

        /// <summary>
        /// Sets the Text of each stored value label from fitTest. With isPrintTest true, both date
        /// cells show the literal TEST instead of real dates, while every other cell still comes
        /// from fitTest.
        /// </summary>
        public void FillValues(FitTest fitTest, bool isPrintTest)
        {
            // Japanese or Simplified Chinese: put last name before first name
            if (AppStatus.Current.LocalId == "1041" || AppStatus.Current.LocalId == "2052")
            {
                nameValue.Text = fitTest.LastName + " " + fitTest.FirstName;
            }
            else
            {
                nameValue.Text = fitTest.FirstName + " " + fitTest.LastName;
            }

            if (isPrintTest)
            {
                testDateValue.Text = "TEST";
            }
            else
            {
                // The test date is converted to a DateTime before formatting, whereas the due date
                // below is formatted straight from its stored form. Both use the date format from
                // the current settings.
                DateTime testDateTime = DateTimeUtil.MFDateTimeToDateTime(fitTest.TestDate);
                testDateValue.Text = DateTimeUtil.DateTimeToDisplayDate(testDateTime, Models.Settings.Settings.Instance.DateAndTime.DateFormat);
            }

            idValue.Text = fitTest.IdNumber;

            if (isPrintTest)
            {
                nextTestDateValue.Text = "TEST";
            }
            else
            {
                nextTestDateValue.Text = DateTimeUtil.MFDateToDisplayDate(fitTest.DueDate, Models.Settings.Settings.Instance.DateAndTime.DateFormat);
            }

            manufacturingValue.Text = fitTest.Manufacturer;
            // With ModelSel set, the record's Class is passed as NormalFormat's second argument.
            // Otherwise false is passed, so the output does not depend on Class. The pass level
            // below follows the same rule.
            if (AF9Model.ModelSel)
                overallFitFactorValue.Text = FitFactor.NormalFormat(fitTest.OverallFitFactor, fitTest.Class, false);
            else
                overallFitFactorValue.Text = FitFactor.NormalFormat(fitTest.OverallFitFactor, false, false);
            modelValue.Text = fitTest.Model;
            if (AF9Model.ModelSel)
                fitFactorPassLevelValue.Text = FitFactor.NormalFormat(fitTest.FitFactorPassLevel, fitTest.Class, false);
            else
                fitFactorPassLevelValue.Text = FitFactor.NormalFormat(fitTest.FitFactorPassLevel, false, false);
            styleValue.Text = fitTest.MaskStyle;
            passValue.Text = fitTest.OverallPass ? Properties.Resources.BOOL_Y : Properties.Resources.BOOL_N;
            sizeValue.Text = fitTest.MaskSize;
            operatorValue.Text = fitTest.Operator;

            protocolValue.Text = fitTest.ProtocolName;
        }
    }
}
