/*
 * Request to control one output: the session, the output number and an int command code.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppControlOutputCommand
    {
        public int SessionId;
        public int OutputNumber;
        public int OutputCommand;
    }
}
