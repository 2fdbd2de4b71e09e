// Stands in for Xamarin.Essentials.Launcher: the phone hands a URI to another app (dialer, maps, browser); here the
// host is told of each URI opened and shows it.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>host side: raised with each URI handed to another app.</summary>
        public static event Action<Uri> Opened;

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }
            Opened?.Invoke(uri);
            return Task.CompletedTask;
        }
    }
}
