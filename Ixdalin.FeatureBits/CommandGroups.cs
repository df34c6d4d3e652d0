/*
 * Names fourteen command groups with implicit values, from 0 (Unauthenticated) to 13 (Users), so
 * inserting a member renumbers every later one.
 */
namespace Ixdalin.FeatureBits
{
    public enum CommandGroups
    {
        Unauthenticated,
        Settings,
        Panel,
        Area,
        Door,
        Output,
        Schedule,
        Point,
        RemoteAccess,
        AdminDiagnostics,
        AdminAccess,
        Diagnostics,
        AdminLAN,
        Users
    }
}
