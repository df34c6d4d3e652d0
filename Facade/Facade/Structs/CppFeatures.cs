namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structure containing information about the features of the intrusion detection system 
    /// to which the Ixdalin C++ SDK (Easy API) is connected. These include, what elements of the intrusion detection 
    /// system are supported, and an indication on whether their responses support template XML for the associated class in the 
    /// standard SDK. The corresponding class in .NET SDK is FeaturesEvent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppFeatures
    {
        /// <summary>
        /// The number of areas supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfAreas;

        /// <summary>
        /// The number of cameras supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfCameras;

        /// <summary>
        /// The number of control centers supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfControlCenters;

        /// <summary>
        /// The number of doors supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfDoors;

        /// <summary>
        /// The number of on-board outputs supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfOnboardOutputs;

        /// <summary>
        /// The number of off-board outputs supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfOffboardOutputs;

        /// <summary>
        /// The number of outputs supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfOutputs;

        /// <summary>
        /// The starting number of the on-board outputs.
        /// </summary>
        public int OnboardOutputStartNumber;

        /// <summary>
        /// The number of points supported by the system to which the client is connected.
        /// </summary>
        public int NumberOfPoints;

        // The following indicate whether feature is supported
        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports cameras.
        /// </summary>
        public byte SupportsCameras;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports doors.
        /// </summary>
        public byte SupportsDoors;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports alarms.
        /// </summary>
        public byte ReportsAlarms;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports stay arming.
        /// </summary>
        public byte SupportsStayArming;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports area CRCs.
        /// </summary>
        public byte SupportsAreaTextCrcs;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports camera CRCs.
        /// </summary>
        public byte SupportsCameraTextCrcs;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports door CRCs.
        /// </summary>
        public byte SupportsDoorTextCrcs;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports output CRCs.
        /// </summary>
        public byte SupportsOutputTextCrcs;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports point CRCs.
        /// </summary>
        public byte SupportsPointTextCrcs;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports batch commands.
        /// </summary>
        public byte SupportsBatchCommands;

        /// <summary>
        /// Follows the other feature bytes, where 0x01 means supported.
        /// </summary>
        public byte SupportsUserBasedLogin;

        /// <summary>
        /// A value of 0x01 indicates the system to which the client is connected supports peripheral emulation.
        /// </summary>
        public byte SupportsPies;
    }
}
