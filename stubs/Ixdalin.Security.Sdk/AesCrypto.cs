// Stand-in of the SDK's AES encryption of the panel link (Ixdalin.Cryptography); the file-backed panel
// stand-in needs none, so the session manager only takes it.
namespace Ixdalin.Cryptography
{
    public class AesCrypto
    {
    }
}
