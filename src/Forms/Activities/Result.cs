/*
 * Holds one test record: date and time as text, name, division, mask and mask size, plus five
 * double arrays named ASample, MSample, FitFactor, Leak and PFactor; a copy of this struct still
 * shares those arrays.
 */
namespace MaskFit.Forms.Activities
{
    public struct Result
    {
        public string TestDate;
        public string TestTime;
        public string Name;
        public string Division;
        public string Mask;
        public string MaskSize;
        public double[] ASample;
        public double[] MSample;
        public double[] FitFactor;
        public double[] Leak;
        public double[] PFactor;
   }
}
