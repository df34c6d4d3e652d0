/*
 * Numbers five features 0–4; PanelFeatures places each one in byte 1 at bit code + 1.
 */
namespace Ixdalin.FeatureBits
{
    public enum FeatureCodes
    {
        UsesUtf8Mode = 0,
        ExternalCommunicationDeviceInUse = 1,
        OnBoardCommunicationDeviceInUse = 2,
        QueuedMessagesOnOffBoardCommDevices = 3,
        AutoRefreshForSetSubscriptions = 4
    }
}
