/*
 * Shares one LicenseInformation instance and reports through it whether the app runs under a trial
 * license.
 */
using Microsoft.Phone.Marketplace;

namespace SmartSplitBill
{
    public static class LicenseHandler
    {
        public static LicenseInformation licenseInfo = new LicenseInformation();

        public static bool CheckIsTrial()
        {
            return LicenseHandler.licenseInfo.IsTrial();
        }
    }
}
