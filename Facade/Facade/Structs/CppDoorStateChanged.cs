namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structure containing information about a change to the state of a door. This corresponds 
    /// to the DoorStateChangedEvent class in .NET SDK.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppDoorStateChanged
    {
        /// <summary>
        /// An identifier assigned by the Ixdalin C++ SDK (Easy API) to a unique C++ SDK client. It is the responsibility
        /// of each client to use the correct session ID with Ixdalin C++ SDK (Easy API) functions. If an incorrect session ID is
        /// used as a passed parameter, a SessionNotFoundException will be thrown. This session ID is obtained from the
        /// pSessionData passed to the <c>EasyConnect2</c> function.
        /// </summary>
        public int SessionId;

        /// <summary>
        /// Unique identifier of the door made available for client communication by an intrusion system.
        /// </summary>
        public int DoorNumber;

        /// <summary>
        /// The previous state of the door.
        /// </summary>
        public int PreviousDoorMode;

        /// <summary>
        /// The new state of the door.
        /// </summary>
        public int NewDoorMode;
    }
}
