/*
 * One panel feature, the 1-based byte and bit that hold it, and whether that bit is set.
 */
namespace Ixdalin.FeatureBits
{
    public class FeatureSupport
    {
        public bool Enabled { get; set; }

        public FeatureCodes FeatureCode { get; set; }

        public int ByteNumber { get; set; }

        public int BitNumber { get; set; }

        public string Description { get; set; }
    }
}
