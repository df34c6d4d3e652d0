/*
 * Defines PIE support bits as shared static PanelPies instances, each tying a PieCodes value to a
 * description and a 1-based byte and bit position. Bits fill byte 1 from 1 to 8 and then continue
 * in byte 2, so for every instance (ByteNumber − 1) × 8 + BitNumber equals PieCode + 1.
 * PieCodes.PifState has no instance here.
 */
namespace Ixdalin.FeatureBits
{
    using Enumerations;

    public class PanelPies : Enumeration
    {
        /// <summary>
        /// Leaves PieCode at 0 (Confidence), ByteNumber and BitNumber at 0 and Description null.
        /// </summary>
        public PanelPies()
        {

        }

        public PanelPies(PieCodes pieCode, string description, int byteNumber, int bitNumber)
        {
            PieCode = pieCode;
            Description = description;
            ByteNumber = byteNumber;
            BitNumber = bitNumber;
        }

        #region Properties

        public PieCodes PieCode { get; set; }

        public string Description { get; set; }

        public int ByteNumber { get; set; }

        public int BitNumber { get; set; }

        #endregion

        public static readonly PanelPies Confidence = new PanelPies(PieCodes.Confidence, "Confidence", 1, 1);
        public static readonly PanelPies EventSummary = new PanelPies(PieCodes.EventSummary, "Alarm Event Summaries", 1, 2);
        public static readonly PanelPies EventLog = new PanelPies(PieCodes.EventLog, "Event Log (History)", 1, 3);
        public static readonly PanelPies ConfigurationChanged = new PanelPies(PieCodes.ConfigurationChanged, "ConfigurationChanged", 1, 4);
        public static readonly PanelPies AreaArmingState = new PanelPies(PieCodes.AreaArmingState, "Area Arming State", 1, 5);
        public static readonly PanelPies AreaReadyState = new PanelPies(PieCodes.AreaReadyState, "Area Ready State", 1, 6);
        public static readonly PanelPies OutputState = new PanelPies(PieCodes.OutputState, "Output State", 1, 7);
        public static readonly PanelPies PointState = new PanelPies(PieCodes.PointState, "Point State", 1, 8);

        /// <summary>
        /// DoorState, code 8, is the ninth bit; byte 1 is full at bit 8, so it lands at byte 2, bit
        /// 1: (2 − 1) × 8 + 1 = 9.
        /// </summary>
        public static readonly PanelPies DoorState = new PanelPies(PieCodes.DoorState, "Door State", 2, 1);

        public static readonly PanelPies WalkTest = new PanelPies(PieCodes.WalkTest, "Walk Text", 2, 2);

        public static readonly PanelPies PanelStatus = new PanelPies(PieCodes.PanelStatus, "Panel Status", 2, 3);
        public static readonly PanelPies WirelessLearnMode = new PanelPies(PieCodes.WirelessLearnMode, "WirelessLearnMode", 2, 4);
        public static readonly PanelPies ExtendedPointStatus = new PanelPies(PieCodes.ExtendedPointStatus, "Extended Point Status", 2, 5);
        /// <summary>
        /// AreaDelayTimer gives (2 − 1) × 8 + 6 = 14 = code 13 + 1; readonly fixes only these
        /// references, while their setters stay public.
        /// </summary>
        public static readonly PanelPies AreaDelayTimer = new PanelPies(PieCodes.AreaDelayTimer, "Area Delay Timer", 2, 6);
    }
}
