/*
 * Session id followed by the updated user's summary struct, stored inline rather than by pointer.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPanelUserSummaryUpdated
    {
        public int SessionId;
        public CppPanelUserSummary PanelUserSummary;
    }
}
