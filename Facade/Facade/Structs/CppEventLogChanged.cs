/*
 * Previous and new event log states for a session, filled by name from EventLogStateChangedEvent.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppEventLogChanged
    {
        public int SessionId;
        public int PreviousEventLogState;
        public int NewEventLogState;
    }
}
