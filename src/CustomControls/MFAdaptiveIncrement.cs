/*
 * Pairs a step size with a value bound; MFDecimalUpDown uses that step for values under the bound.
 */
namespace MaskFit.CustomControls
{
  public class MFAdaptiveIncrement
  {
    public decimal Increment { get; set; }
    public decimal MaximumValue { get; set; }

    public MFAdaptiveIncrement(decimal incr, decimal forValueLessThan) {
      Increment     = incr;
      MaximumValue  = forValueLessThan;
    }
  }
}
