/*
 * Session id and user number of the one panel user to fetch, in sequential layout.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppGetPanelUserCommand
    {
        public int SessionId;
        public int UserNumber;
    }
}
