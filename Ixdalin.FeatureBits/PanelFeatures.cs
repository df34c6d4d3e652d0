/*
 * Defines the feature bits as shared static PanelFeatures instances, each tying a FeatureCodes
 * value to a description and a 1-based byte and bit position. Every instance shown sits in byte 1
 * at bit FeatureCode + 1; for example, AutoRefreshForSetSubscriptions has code 4 and bit 5.
 */
namespace Ixdalin.FeatureBits
{
    using Enumerations;

    public class PanelFeatures : Enumeration
    {
        /// <summary>
        /// Leaves FeatureCode at 0 (UsesUtf8Mode), Description null, and ByteNumber and BitNumber
        /// at 0, a position none of the static instances uses.
        /// </summary>
        public PanelFeatures()
        {

        }

        public PanelFeatures(FeatureCodes featureCode, string description, int byteNumber, int bitNumber)
        {
            FeatureCode = featureCode;
            Description = description;
            ByteNumber = byteNumber;
            BitNumber = bitNumber;
        }

        #region Properties

        public FeatureCodes FeatureCode { get; set; }

        public string Description { get; set; }

        public int ByteNumber { get; set; }

        public int BitNumber { get; set; }

        #endregion

        /// <summary>
        /// readonly fixes only the field's reference; the properties keep public setters, so
        /// assigning through one of these shared instances changes it for every reader.
        /// </summary>
        public static readonly PanelFeatures UsesUtf8Mode = new PanelFeatures(FeatureCodes.UsesUtf8Mode, "Use UTF8", 1, 1);
        public static readonly PanelFeatures ExternalCommunicationDeviceInUse = new PanelFeatures(FeatureCodes.ExternalCommunicationDeviceInUse, "External Communication Device In Use", 1, 2);
        public static readonly PanelFeatures OnBoardCommunicationDeviceInUse = new PanelFeatures(FeatureCodes.OnBoardCommunicationDeviceInUse, "On board Communication Device In Use", 1, 3);
        public static readonly PanelFeatures SupportQueuedMessagesOnOffBoardCommDevices = new PanelFeatures(FeatureCodes.QueuedMessagesOnOffBoardCommDevices, "Support queued messages on off board comm devices", 1, 4);
        public static readonly PanelFeatures AutoRefreshForSetSubscriptions = new PanelFeatures(FeatureCodes.AutoRefreshForSetSubscriptions, "Auto Refresh For Set Subscriptions", 1, 5);
    }
}
