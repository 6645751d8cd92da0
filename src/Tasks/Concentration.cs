namespace MaskFit.Tasks {
	/// <summary>
	/// Display formats for a particle concentration (particles/cc), beside Density and FitFactor.
	/// </summary>
	public static class Concentration {
		const string NormalFormatString = "0";

		/// <summary>
		/// Whole number, rounded to nearest: 0.4 gives "0" and 12.5 gives "13".
		/// </summary>
		public static string NormalFormat( double concentration ) {
			return concentration.ToString( NormalFormatString );
		}

		/// <summary>
		/// Whole number, rounded up: 0.2 gives "1" and 12.1 gives "13".
		/// </summary>
		public static string NormalFormat_RoundUp( double concentration ) {
			return System.Math.Ceiling( concentration ).ToString( NormalFormatString );
		}
	}
}
