/*
 * Session id and number of a removed camera; the field is Number, not CameraNumber.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppCameraRemoved
    {
        public int SessionId;
        public int Number;
    }
}
