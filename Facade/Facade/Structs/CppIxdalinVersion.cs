/*
 * Major, minor and micro numbers held in auto-properties, whose backing fields set the marshaled
 * order.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppIxdalinVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Micro { get; set; }
    }
}
