using System.Runtime.InteropServices;

namespace Facade.Structs
{
    /// <summary>
    /// Structure for sending back date and time of panel to client apps
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppPanelTime
    {
        /// <summary>
        /// An identifier assigned by the Ixdalin C++ SDK (Easy API) to a unique C++ SDK client. It is the responsibility
        /// of each client to use the correct session ID with Easy API functions. If an incorrect session ID is used as a passed parameter, 
        /// a SessionNotFoundException will be thrown. This session ID is obtained from the pSessionData passed to the 
        /// <c>EasyConnect2</c> function.
        /// </summary>
        public int SessionId;
        /// <summary>
        /// Month and Day are one-based as in DateTime; zeros make the reverse map throw.
        /// </summary>
        public int Year, Month, Day, Hour, Minute, Second;
    }
}
