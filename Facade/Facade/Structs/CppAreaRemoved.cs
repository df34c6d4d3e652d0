/*
 * Session id and number of a removed area, in sequential layout.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAreaRemoved
    {
        public int SessionId;
        public int AreaNumber;
    }
}
