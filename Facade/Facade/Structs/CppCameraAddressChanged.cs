namespace Facade.Structs
{
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structure containing information about a change to the network address of a camera. This corresponds 
    /// to the CameraAddressChangedEvent class in .NET SDK.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppCameraAddressChanged
    {
        /// <summary>
        /// An identifier assigned by the Ixdalin C++ SDK (Easy API) to a unique C++ SDK client. It is the responsibility
        /// of each client to use the correct session ID with Ixdalin C++ SDK (Easy API) functions. If an incorrect session ID is
        /// used as a passed parameter, a SessionNotFoundException will be thrown. This session ID is obtained from the
        /// pSessionData passed to the <c>EasyConnect2</c> function.
        /// </summary>
        public int SessionId;

        /// <summary>
        /// Unique identifier of the camera made available for client communication by an intrusion system.
        /// </summary>
        public int CameraNumber;

        /// <summary>
        /// An IP address or DNS name of the video device server which is connected to this camera.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string CameraAddress;
    }
}
