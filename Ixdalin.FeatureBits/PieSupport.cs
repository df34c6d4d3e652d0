/*
 * Describes one PIE with PanelPies' code, byte, bit and description, plus Supported, which is
 * false unless set.
 */
namespace Ixdalin.FeatureBits
{
    public class PieSupport
    {
        public bool Supported { get; set; }
        public PieCodes PieCode { get; set; }
        public int ByteNumber { get; set; }
        public int BitNumber { get; set; }
        public string Description { get; set; }
    }
}
