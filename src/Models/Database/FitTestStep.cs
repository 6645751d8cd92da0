namespace MaskFit.Models.Database {
	/// <summary>
	/// One of steps of a fit test procedure.
	/// </summary>
	public class FitTestStep {

		/// <summary>
		/// Constructor
		/// </summary>
        public FitTestStep() {
        }

		/// <summary>
		/// Exercise name
		/// Example: Normal Breathing
		/// </summary>
        public string Exercise { get; set; }

		/// <summary>
		/// Sampling event index that corresponds to this step
		/// </summary>
        public int MaskSample { get; set; }

		/// <summary>
		/// Flag to indicate if this step is excluded from calculation
		/// of pass or no pass.
		/// </summary>
        public bool Exclude { get; set; }

		/// <summary>
		/// Fit Factor for this step
		/// </summary>
        public double FitFactor { get; set; }

		/// <summary>
		/// Flag pass or no pass
		/// </summary>
        public bool Pass { get; set; }
    }
}
