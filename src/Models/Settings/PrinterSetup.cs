/*
 * Printer settings read from and written to a JSON object tagged with the full type name. The
 * constructor validates the printer type and report format before it sets any property. IsWithCard
 * and ReportFormatIndex work out the format's position from ValidReportFormats.
 */
namespace MaskFit.Models.Settings {

    using System;
    using System.Linq;
    using MaskFit.Models.Json;
    using Object = MaskFit.Models.Json.Object;

    public class PrinterSetup : ObjectConvertible {

        public const string Key = "PrinterSetup";
        public const string ReportFormat_Normal = "Normal report";
        public const string ReportFormat_Card = "Report with card";
        public const string ReportFormat_NormalKey = "ReportFormat_Normal";
        public const string ReportFormat_CardKey = "ReportFormat_Card";
        /// <summary>
        /// Works although it comes before PrinterType_PCL3, because that field is a compile-time
        /// const.
        /// </summary>
        public static string[] ValidPrinterTypes = { PrinterType_PCL3 };
        public static string[] ValidReportFormats = { ReportFormat_Normal, ReportFormat_Card };
        public const string PrinterType_PCL3 = "HP PCL 3";

        public string PrinterTypeKey = "PrinterType";
        public string TopMarginKey = "TopMargin";
        public string LeftMarginKey = "LeftMargin";
        public string ReportFormatKey = "ReportFormat";

        public string PrinterType { get; set; }

        public int TopMargin { get; set; }

        public int LeftMargin { get; set; }

        /// <summary>
        /// Uses the ReportFormats enum as an index into ValidReportFormats, so the enum values must
        /// stay in the same order as the array.
        /// </summary>
        public bool IsWithCard {
            get {
                return ReportFormat == ValidReportFormats[(int)ReportFormats.ReportWithCard];
            }
        }

        public string ReportFormat { get; set; }

        /// <summary>
        /// Gives -1 if ReportFormat is not in the list.
        /// </summary>
        public int ReportFormatIndex {
            get {
                return ValidReportFormats.ToList().IndexOf(ReportFormat);
            }
        }

        public Object JsonObject {
            get {
                var jObj = new Object();
                jObj.Set("#Type", this.GetType().FullName);
                jObj.Set(PrinterTypeKey, this.PrinterType);
                jObj.Set(TopMarginKey, this.TopMargin);
                jObj.Set(LeftMarginKey, this.LeftMargin);
                jObj.Set(ReportFormatKey, this.ReportFormat);
                return jObj;
            }
        }

        public PrinterSetup(Object jObj) {
            var type = jObj["#Type"].AsString;
            if (this.GetType().FullName != type) {
                throw new ArgumentException("Invalid", "#Type");
            }

            string printerType = jObj[PrinterTypeKey].AsString;
            // A missing or null printer type is accepted; any other value must be listed.
            if (printerType != null && !ValidPrinterTypes.Contains(printerType)) {
                throw new ArgumentException("Invalid", PrinterTypeKey);
            }

            var topMargin = jObj[TopMarginKey].AsDouble;
            var leftMargin = jObj[LeftMarginKey].AsDouble;

            var reportFormat = jObj[ReportFormatKey].AsString;
            if (!ValidReportFormats.Contains(reportFormat)) {
                throw new ArgumentException("Invalid", ReportFormatKey);
            }

            this.PrinterType = printerType;
            // Margins are stored as doubles and truncated toward zero, so 2.9 becomes 2.
            this.TopMargin = (int)topMargin.Value;
            this.LeftMargin = (int)leftMargin.Value;
            this.ReportFormat = reportFormat;
        }

        private enum ReportFormats {

            NormalReport = 0,
            ReportWithCard = 1,
        }
    }
}
