// Stands in for Xamarin.Essentials.FileSystem: the app's private storage directory (on the phone, the app's files
// dir), where the settings, secure storage and photos of the other stand-ins are kept.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        static string appDataDirectory;

        public static string AppDataDirectory
        {
            get
            {
                if (appDataDirectory == null)
                {
                    // No storage given by the host: a fresh one, as after a new install.
                    AppDataDirectory = Path.Combine(Path.GetTempPath(), "fennemex-data-" + Guid.NewGuid().ToString("N"));
                }
                return appDataDirectory;
            }
            // host side: the --data directory of the device stand-in
            set
            {
                Directory.CreateDirectory(value);
                appDataDirectory = value;
            }
        }
    }
}
