// Stands in for Xamarin.Essentials.AppInfo: the version of the running app, read from the app assembly (the one
// holding the Forms Application).
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString
        {
            get
            {
                Assembly app = Xamarin.Forms.Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly();
                return app.GetName().Version.ToString();
            }
        }
    }
}
