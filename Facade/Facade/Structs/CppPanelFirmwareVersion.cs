/*
 * Firmware version and revision as two ANSI string pointers; LPStr overrides the struct's Unicode
 * CharSet for both.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPanelFirmwareVersion
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string VersionNumber;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Revision;

    }
}
