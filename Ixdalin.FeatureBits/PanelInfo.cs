/*
 * Holds panel identity and state as settable properties: product id, three independent busy flags,
 * four protocol versions, firmware version and the panel time at login.
 */
namespace Ixdalin.FeatureBits
{
    using System;
    using Ixdalin.Core;
    using Ixdalin.Core.Enumerations;

    public class PanelInfo
    {
        #region Properties

        public ProductIds ProductId { get; set; }
        public bool BusyWithRps { get; set; }
        public bool BusyWithAutomation { get; set; }
        public bool BusyWithApplication { get; set; }

        public IxdalinVersion ALinkProtocolVersion { get; set; }

        public IxdalinVersion ExecuteProtocolVersion { get; set; }

        public IxdalinVersion IntrusionProtocolVersion { get; set; }

        public IxdalinVersion RpsProtocolVersion { get; set; }

        public IxdalinVersion FirmwareVersion { get; set; }

        /// <summary>
        /// DateTime is a value type, so this stays DateTime.MinValue until assigned.
        /// </summary>
        public DateTime PanelTimeAtLogin { get; set; }
        #endregion
    }
}
