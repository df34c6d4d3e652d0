namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ActionResults carries the enum value as an int, set explicitly in the mapper.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppConnectionProgress
    {
        public int SessionId;
        public int ConnectionPhase;     // Mode 1 or 2     
        public int Progress;            // Bitmask representing Action results of Connect/Authenticate
        public int ActionResults;
    }
}
