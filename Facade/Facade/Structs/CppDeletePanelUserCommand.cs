/*
 * Session id and number of the panel user to delete, mapped from DeletePanelUserCommand by name.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppDeletePanelUserCommand
    {
        public int SessionId;
        public int UserNumber;
    }
}
