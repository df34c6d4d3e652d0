/*
 * Point state change: after the session and point numbers come the previous fault state and
 * status, then the new pair.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPointStateChanged
    {
        public int SessionId;
        public int PointNumber;
        public int PreviousPointFaultState;
        public int PreviousPointStatus;
        public int NewPointFaultState;
        public int NewPointStatus;
    }
}
