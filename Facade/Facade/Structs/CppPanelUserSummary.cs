/*
 * User number and an ANSI name pointer; CppPanelUserSummaryUpdated embeds this struct inline.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPanelUserSummary
    {
        public int UserNumber;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Name;
    }
}
