/*
 * Numbers fifteen PIE kinds 0–14 without gaps; PifState (14) has no PanelPies instance and no
 * named Pies flag.
 */
namespace Ixdalin.FeatureBits
{
    public enum PieCodes
    {
        Confidence = 0,
        EventSummary = 1,
        EventLog = 2,
        ConfigurationChanged = 3,
        AreaArmingState = 4,
        AreaReadyState = 5,
        OutputState = 6,
        PointState = 7,
        DoorState = 8,

        WalkTest = 9,

        PanelStatus = 10,
        WirelessLearnMode = 11,
        ExtendedPointStatus = 12,
        AreaDelayTimer = 13,
        PifState = 14
    }
}
