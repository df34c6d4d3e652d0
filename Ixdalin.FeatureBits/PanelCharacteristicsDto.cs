/*
 * Carries decoded panel characteristics: command support rows, protocol and pie sets, the text
 * encoding flag and the packet size.
 */
using System.Collections.Generic;

namespace Ixdalin.FeatureBits
{
    public class PanelCharacteristicsDto
    {
        public List<CommandSupport> Commands { get; set; }

        public Mode2Protocols Mode2Protocols { get; set; }

        public Pies Pies { get; set; }

        public bool UsesUtf8 { get; set; }

        public int PacketSize { get; set; }
    }
}
