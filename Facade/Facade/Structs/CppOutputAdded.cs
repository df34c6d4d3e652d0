/*
 * Added output, with its on state stored as a single byte after two ints.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppOutputAdded
    {
        public int SessionId;
        public int OutputNumber;
        public byte IsOn;
    }
}
