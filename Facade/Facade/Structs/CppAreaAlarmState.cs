/*
 * Pairs a session and area with an embedded CppAlarm, marshaled inline as one block.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAreaAlarmState
    {
        public int SessionId;
        public int AreaNumber;
        public CppAlarm NewAlarm;
    }
}
