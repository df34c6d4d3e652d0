/*
 * Numbers five protocols 0–4; PanelProtocols places each one in byte 1 at bit code + 1.
 */
namespace Ixdalin.FeatureBits
{
    public enum ProtocolCodes
    {
        StandardCommands = 0,
        Pies = 1,
        StandardBatchCommands = 2,
        ExtendedCommands = 3,
        ExtendedBatchCommands = 4
    }
}
