/*
 * Session id and number of a removed door, laid out sequentially.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppDoorRemoved
    {
        public int SessionId;
        public int DoorNumber;
    }
}
