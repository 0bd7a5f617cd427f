// Stand-in for the maker's licence check, which is not here. Without it no licence can be
// validated, so every product reads as a trial with no key, and nothing may make it report one.
namespace Telmevio.Licensing
{
    public class CheckUpLicense
    {
        public CheckUpLicense(string productId)
        {
        }

        public bool IsTrial => true;

        public string LicenseKey => null;
    }
}
