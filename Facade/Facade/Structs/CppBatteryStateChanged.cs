/*
 * Previous and new battery states for a session, as plain ints in sequential order.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppBatteryStateChanged
    {
        public int SessionId;
        public int PreviousBatteryState;
        public int NewBatteryState;
    }
}
