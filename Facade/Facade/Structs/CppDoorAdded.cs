/*
 * Session id, door number and door mode of an added door, in sequential layout.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppDoorAdded
    {
        public int SessionId;
        public int DoorNumber;
        public int DoorMode;
    }
}
