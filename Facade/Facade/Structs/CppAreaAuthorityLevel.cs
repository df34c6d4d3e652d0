/*
 * One area and authority-level pair; CppPanelUserInfo points at an array of these.
 */
using System.Runtime.InteropServices;

namespace Facade.Structs
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct CppAreaAuthorityLevel
    {
        public int AreaNumber;
        public int AuthorityLevel;
    }
}
