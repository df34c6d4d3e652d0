/*
 * Describes one protocol with PanelProtocols' code, byte, bit and description, plus Supported,
 * which is false unless set.
 */
namespace Ixdalin.FeatureBits
{
    public class ProtocolSupport
    {
        public bool Supported { get; set; }
        public ProtocolCodes ProtocolCode { get; set; }
        public int ByteNumber { get; set; }
        public int BitNumber { get; set; }
        public string Description { get; set; }
    }
}
