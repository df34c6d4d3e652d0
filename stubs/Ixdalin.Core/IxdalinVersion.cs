// Stand-in of the maker's core library: Ixdalin.Core.IxdalinVersion, a three-part version number.
namespace Ixdalin.Core
{
    public class IxdalinVersion
    {
        public IxdalinVersion(int major, int minor, int micro)
        {
            Major = major;
            Minor = minor;
            Micro = micro;
        }

        public int Major { get; }

        public int Minor { get; }

        public int Micro { get; }

        public override string ToString()
        {
            return $"{Major}.{Minor}.{Micro}";
        }
    }
}
