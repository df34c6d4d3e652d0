/*
 * Added point, with its fault state and status as separate ints, like the new-state pair in
 * CppPointStateChanged.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPointAdded
    {
        public int SessionId;
        public int PointNumber;
        public int PointFaultState;
        public int PointStatus;
    }
}
