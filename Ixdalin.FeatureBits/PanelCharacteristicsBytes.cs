/*
 * Holds the raw bitmask arrays and the panel-info block that the characteristics service decodes.
 */
namespace Ixdalin.FeatureBits
{
    public class PanelCharacteristicsBytes
    {
        public byte[] CommandBits { get; set; }

        public byte[] FeatureBits { get; set; }

        public byte[] ProtocolBits { get; set; }

        public byte[] PieBits { get; set; }

        public byte[] PanelInfoBytes { get; set; }

        /// <summary>
        /// Reads each array's Length directly, so a null array in any of the five properties makes
        /// this throw.
        /// </summary>
        public override string ToString()
        {
            return $"Byte Counts - {nameof(CommandBits)}: {CommandBits.Length}, {nameof(FeatureBits)}: {FeatureBits.Length}, {nameof(ProtocolBits)}: {ProtocolBits.Length}, {nameof(PieBits)}: {PieBits.Length}, {nameof(PanelInfoBytes)}: {PanelInfoBytes.Length}";
        }
    }
}
