namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structure containing information about the features of the intrusion detection system 
    /// to which the Ixdalin C++ SDK (Easy API) is connected. These include, what elements of the intrusion detection 
    /// system are supported, and an indication on whether their responses support template XML for the associated class in the 
    /// standard SDK.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppFeaturesEvent
    {
        /// <summary>
        /// An identifier assigned by the Ixdalin C++ SDK (Easy API) to a unique C++ SDK client. It is the responsibility
        /// of each client to use the correct session ID with Easy API functions. If an incorrect session ID is used as a passed parameter, 
        /// a SessionNotFoundException will be thrown. This session ID is obtained from the pSessionData passed to the 
        /// <c>EasyConnect2</c> function.
        /// </summary>
        public int SessionId;

        /// <summary>
        /// The information about the features of the intrusion detection system to which the that the client is connected.
        /// </summary>
        public CppFeatures Features;
    }
}
