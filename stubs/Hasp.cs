// Stand-in for Aladdin.HASP, the API of a HASP protection key (a dongle, local or served by a
// network licence manager). It is not rebuilt: no key is ever present here, so a login always
// reports that no key was found and nothing is ever logged in.
namespace Aladdin.HASP
{
    internal enum HaspStatus
    {
        StatusOk,
        KeyNotFound
    }

    /// <summary>A feature of the key, by its number.</summary>
    internal sealed class HaspFeature
    {
        public static HaspFeature FromFeature(int feature)
        {
            return new HaspFeature();
        }
    }

    /// <summary>A handle on one feature of a key; it logs in only where a key holds the feature.</summary>
    internal sealed class Hasp
    {
        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.KeyNotFound;
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public void Logout()
        {
        }
    }
}
