/*
 * Connect notice with the panel time, features, firmware version and protocol version embedded
 * inline. Each nested struct has its own map in the configuration.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppEventSessionConnected
    {
        public int SessionId;
        public CppPanelTime PanelTimeAtLogin;
        public CppFeatures Features;
        public CppPanelFirmwareVersion PanelFirmwareVersion;
        public CppIxdalinVersion AutomationProtocolVersion;
    }
}
