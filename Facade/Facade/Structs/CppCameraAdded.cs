/*
 * Session id and number of a newly added camera, in sequential layout.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppCameraAdded
    {
        public int SessionId;
        public int CameraNumber;
    }
}
