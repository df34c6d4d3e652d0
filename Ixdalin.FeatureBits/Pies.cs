/*
 * Flag set of PIE kinds, each a distinct power of two, so they combine with |. Positions differ
 * from PieCodes: DoorState and PointState are swapped.
 */
namespace Ixdalin.FeatureBits
{
    using System;
    [Flags]
    public enum Pies
    {
        None = 0,
        ConfidenceMessages = 1,
        EventSummaries = 2,
        EventLogs = 4,
        ConfigurationChanges = 8,
        AreaState = 16,
        ReadyToArmState = 32,
        OutputState = 64,
        /// <summary>
        /// DoorState (128) sits before PointState (256), the reverse of PieCodes (7 for PointState,
        /// 8 for DoorState); AreaState | DoorState = 16 + 128 = 144.
        /// </summary>
        DoorState = 128,
        PointState = 256,
        RequestWalkTest = 512,
        SystemState = 1024,
        WirelessLearnMode = 2048,
        ExtendedPointState = 4096
    }
}
