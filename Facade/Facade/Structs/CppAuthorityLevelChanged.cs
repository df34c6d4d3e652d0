/*
 * Same layout as the added notice: a session id followed by the inline authority level.
 */
namespace Facade.Structs
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CppAuthorityLevelChanged
    {
        public int SessionId;
        public CppAuthorityLevel AuthorityLevel;
    }
}
