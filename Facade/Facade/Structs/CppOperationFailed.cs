/*
 * Failed-operation report. Operation, Message and ErrorMessage marshal as ANSI char pointers
 * around the int ActionResult.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppOperationFailed
    {
        public int SessionId;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Operation;
        public int ActionResult;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Message;
        [MarshalAs(UnmanagedType.LPStr)]
        public string ErrorMessage;
    }
}
