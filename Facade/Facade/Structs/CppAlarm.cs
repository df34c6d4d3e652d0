/*
 * Alarm record in sequential layout, filled from the SDK Alarm by the mapper, which leaves
 * SessionId and AreaNumber for the caller to set.
 */
using Ixdalin.Security.Sdk.Enumerations;
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    /// <summary>
    /// The structure representing an alarm
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAlarm
    {
        public int              SessionId;
        public int              AreaNumber;
        public AlarmTypes       AlarmType;
        public AlarmEventDetailTypes   ItemType;
        public int              ItemNumber { get; set; }
    }
}
