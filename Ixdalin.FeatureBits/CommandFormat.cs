/*
 * Describes one format of a panel command and the byte and bit that advertise its support.
 */
namespace Ixdalin.FeatureBits
{
    public class CommandFormat
    {
        public int FormatNumber { get; set; }

        public string Description { get; set; }

        public int ByteNumber { get; set; }

        public int BitNumber { get; set; }

        public bool Deprecated { get; set; }
    }
}
