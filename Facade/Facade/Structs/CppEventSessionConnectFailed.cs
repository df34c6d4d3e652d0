/*
 * Connect failure with a numeric ActionResult and three ANSI strings. The mapper sets
 * ActionResultMessage from the text form of the source ActionResult.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppEventSessionConnectFailed
    {
        public int SessionId;
        public int ActionResult;
        [MarshalAs(UnmanagedType.LPStr)]
        public string ActionResultMessage;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Message;
        [MarshalAs(UnmanagedType.LPStr)]
        public string ExceptionMessage;
    }
}
