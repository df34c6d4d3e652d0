/*
 * One event log entry: ids, area, three numeric parameters, an inline CppPanelTime timestamp, and
 * two strings marshaled as ANSI char pointers.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppEventLogMessage
    {
        public int SessionId;
        public int EventId;
        public int EventLogNumber;
        public int AreaNumber;
        public int Param1;
        public int Param2;
        public int Param3;
        public CppPanelTime TimeStamp;
        [MarshalAs(UnmanagedType.LPStr)]
        public string ContactId;
        [MarshalAs(UnmanagedType.LPStr)]
        public string LogMessage;
    }
}
