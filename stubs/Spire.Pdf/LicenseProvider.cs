// Stand-in for Spire.License.LicenseProvider: keeps the key it is given and checks nothing.
namespace Spire.License
{
    public static class LicenseProvider
    {
        private static string licenseKey;

        public static void SetLicenseKey(string key)
        {
            licenseKey = key;
        }
    }
}
