// Stands in for Syncfusion.Licensing (SyncfusionLicenseProvider). No licence exists here: the app runs unlicensed,
// so no key is accepted, checked or kept; the first registration says so once on the console.
using System;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        static bool _told;

        public static void RegisterLicense(string licenseKey)
        {
            if (_told)
            {
                return;
            }
            _told = true;
            Console.WriteLine("Syncfusion licence: none is registered, so this app is unlicensed.");
        }
    }
}
