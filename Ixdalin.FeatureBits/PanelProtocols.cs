/*
 * Defines protocol support bits as shared static PanelProtocols instances, each tying a
 * ProtocolCodes value to a description and a 1-based bit in byte 1 at ProtocolCode + 1. The
 * Mode2Protocols flags follow the same order, with each protocol's flag value equal to 1 <<
 * (BitNumber − 1).
 */
namespace Ixdalin.FeatureBits
{
    using Enumerations;

    public class PanelProtocols : Enumeration
    {

        public PanelProtocols()
        {

        }

        public PanelProtocols(ProtocolCodes protocolCode, string description, int byteNumber, int bitNumber)
        {
            ProtocolCode = protocolCode;
            Description = description;
            ByteNumber = byteNumber;
            BitNumber = bitNumber;
        }


        #region Properties

        public ProtocolCodes ProtocolCode { get; set; }


        public string Description { get; set; }

        public int ByteNumber { get; set; }

        public int BitNumber { get; set; }

        #endregion


        /// <summary>
        /// ExtendedCommandProtocol below has code 3 and bit 4, and 1 &lt;&lt; (4 − 1) = 8 is
        /// Mode2Protocols.ExtendedCommands; readonly fixes only the reference, while the setters
        /// stay public.
        /// </summary>
        public static readonly PanelProtocols StandardCommandProtocol = new PanelProtocols(ProtocolCodes.StandardCommands, "Standard Commands", 1, 1);
        public static readonly PanelProtocols PieProtocol = new PanelProtocols(ProtocolCodes.Pies, "PIEs", 1, 2);
        public static readonly PanelProtocols BatchCommandProtocol = new PanelProtocols(ProtocolCodes.StandardBatchCommands, "Standard Batch Commands", 1, 3);
        public static readonly PanelProtocols ExtendedCommandProtocol = new PanelProtocols(ProtocolCodes.ExtendedCommands, "Extended Commands", 1, 4);
        public static readonly PanelProtocols ExtendedBatchProtocol = new PanelProtocols(ProtocolCodes.ExtendedBatchCommands, "Extended Batch Commands", 1, 5);
    }
}
