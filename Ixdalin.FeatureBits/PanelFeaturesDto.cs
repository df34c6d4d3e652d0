/*
 * Carries two features as plain booleans, both false until set.
 */
namespace Ixdalin.FeatureBits
{
    public class PanelFeaturesDto
    {
        public bool UsesUtf8 { get; set; }
        public bool ConnectedViaExternalCommunicationsDevice { get; set; }
    }
}
