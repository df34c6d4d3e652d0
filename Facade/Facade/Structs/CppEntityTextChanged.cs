namespace Facade.Structs
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structure containing information about a change to the text associated with various entities. This corresponds 
    /// to the EntityTextChangedEvent class in .NET SDK.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppEntityTextChanged
    {
        /// <summary>
        /// An identifier assigned by the Ixdalin C++ SDK (Easy API) to a unique C++ SDK client. It is the responsibility
        /// of each client to use the correct session ID with Ixdalin C++ SDK (Easy API) functions. If an incorrect session ID is
        /// used as a passed parameter, a SessionNotFoundException will be thrown. This session ID is obtained from the
        /// pSessionData passed to the <c>EasyConnect2</c> function.
        /// </summary>
        public int SessionId;

        /// <summary>
        /// Unique identifier of the entity
        /// </summary>
        public int EntityNumber;

        /// <summary>
        /// Type of entity change
        /// </summary>
        public int EntityTextTypes;

        /// <summary>
        /// The text corresponding to the change indicated by eventType\data item combination.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string EntityText;
    }
}
