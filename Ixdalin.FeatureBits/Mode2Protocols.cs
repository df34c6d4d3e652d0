/*
 * Flag set whose values equal 1 << ProtocolCodes value, e.g. PIEs = 1 << 1 = 2.
 */
namespace Ixdalin.FeatureBits
{
    using System;
    [Flags]
    public enum Mode2Protocols
    {
        None = 0,
        CommandsAndResponses = 1,
        PIEs = 2,
        Batch = 4,
        ExtendedCommands = 8,
        ExtendedBatch = 16
    }
}
