/*
 * Area-added notice. Reserved marshals as exactly three bytes after NewReadyToArm, and the mapper
 * does not fill it.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAreaAdded
    {
        public int SessionId;
        public int AreaNumber;
        public int NewAreaArmState;
        public byte NewReadyToArm;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserved;
    }
}
