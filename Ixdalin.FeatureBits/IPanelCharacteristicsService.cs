/*
 * Declares queries for what a panel supports: commands and their format numbers, protocols, PIEs
 * and features. Each of these comes with a list-all method, a single lookup (or format list) and a
 * yes/no check. GetPanelInfo returns panel identity and state separately.
 */
namespace Ixdalin.FeatureBits
{
    using System.Collections.Generic;

    public interface IPanelCharacteristicsService
    {
        List<CommandSupport> GetAllCommands();
        List<CommandFormat> GetSupportedFormatsForCommand(CommandCodes commandCode);
        bool IsCommandFormatSupported(CommandCodes commandCode, int formatNumber);

        List<ProtocolSupport> GetAllProtocols();
        ProtocolSupport GetProtocol(ProtocolCodes protocolCode);
        bool IsProtocolSupported(ProtocolCodes protocolCode);

        List<PieSupport> GetAllPies();
        PieSupport GetPie(PieCodes pieCode);
        bool IsPieSupported(PieCodes pieCode);

        List<FeatureSupport> GetAllFeatures();
        FeatureSupport GetFeature(FeatureCodes featureCode);
        bool IsFeatureOn(FeatureCodes featureCode);

        PanelInfo GetPanelInfo();
    }
}
