/*
 * Session id and number of the deleted panel user, in sequential layout.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPanelUserDeleted
    {
        public int SessionId;
        public int UserNumber;
    }
}
