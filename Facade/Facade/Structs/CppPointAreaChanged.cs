namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structure containing information about a change to the area a point is in. This corresponds 
    /// to the PointAreaChangedEvent class in .NET. This can occur if the system configuration has changed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPointAreaChanged
    {
        /// <summary>
        /// An identifier assigned by the Ixdalin C++ SDK (Easy API) to a unique C++ SDK client. It is the responsibility
        /// of each client to use the correct session ID with Ixdalin C++ SDK (Easy API) functions. If an incorrect session ID is
        /// used as a passed parameter, a SessionNotFoundException will be thrown. This session ID is obtained from the
        /// pSessionData passed to the <c>EasyConnect2</c> function.
        /// </summary>
        public int SessionId;

        /// <summary>
        /// Unique identifier of the point made available for client communication by the Intrusion System.
        /// </summary>
        public int PointNumber;

        /// <summary>
        /// Unique identifier of the area to which the point previously belonged
        /// </summary>
        public int PreviousAreaNumber;

        /// <summary>
        /// Unique identifier of the area that the point now belongs to
        /// </summary>
        public int NewAreaNumber;
    }
}
