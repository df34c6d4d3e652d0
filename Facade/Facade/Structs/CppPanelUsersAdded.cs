/*
 * Session id, a raw int pointer and an unsigned count; the unsafe modifier is needed for the
 * pointer field.
 */
namespace Facade.Structs
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct CppPanelUsersAdded
    {
        public int SessionId;
        public int* configuredUserNumbers;
        public UInt32 numberOfUserNumbers;
    }
}
