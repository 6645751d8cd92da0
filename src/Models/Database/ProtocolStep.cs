using System;

namespace MaskFit.Models.Database
{
    /// <summary>
    /// One Step of a Protocol is defined by an Exercise and a Mask
    /// </summary>
    public class ProtocolStep
    {
        public String Exercise { get; set; }
        public int MaskSample { get; set; }
        public bool Exclude { get; set; }
    }
}
