/*
 * Formats a density with two decimals, for example 3.14159 as "3.14".
 */
namespace MaskFit.Tasks {
	public static class Density {
		const string ReportFormatString = "0.00";

		public static string ReportFormat( double density ) {
			return density.ToString( ReportFormatString );
		}
	}
}
