/*
 * Session id and the reason the session closed, as an int code.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppEventSessionClosed
    {
        public int SessionId;
        public int SessionClosedReason;
    }
}
