/*
 * Session id plus a full CppAuthorityLevel embedded inline, not by pointer.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAuthorityLevelAdded
    {
        public int SessionId;
        public CppAuthorityLevel AuthorityLevel;
    }
}
