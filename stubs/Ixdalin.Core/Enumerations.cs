// Stand-in of the maker's core library: the enumerations Ixdalin.Core.Enumerations.ProductIds and
// Mode2ConnectionUsers. The code only casts numbers to ProductIds and names Mode2ConnectionUsers.Installer.
namespace Ixdalin.Core.Enumerations
{
    public enum ProductIds
    {
        Unknown = 0
    }

    public enum Mode2ConnectionUsers
    {
        Installer = 0
    }
}
