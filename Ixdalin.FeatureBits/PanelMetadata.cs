/*
 * Bundles feature booleans, a command support list, and Mode2Protocols and Pies flag sets;
 * Features and Commands stay null until assigned.
 */
namespace Ixdalin.FeatureBits
{
    using System.Collections.Generic;

    public class PanelMetadata
    {
        #region Properties

        public PanelFeaturesDto Features { get; set; }

        public List<CommandSupport> Commands { get; set; }

        public Mode2Protocols Mode2Protocols { get; set; }

        public Pies Pies { get; set; }
        #endregion
    }
}
