/*
 * Exposes the page title and a version label built once in the constructor from the
 * Xamarin.Essentials AppInfo version string, raised through SetProperty.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenneMex.ViewModels
{
    public class AppInfoViewModel : BaseViewModel
    {
        string _versionText;
        public const string VersionTextPropertyName = "VersionText";

        public AppInfoViewModel(INavigation navigation)
        {
            Navigation = navigation;

            Title = "Informazioni sull'app";

            VersionText = "Versione: " + AppInfo.VersionString;
        }

        public string VersionText
        {
            get
            {
                return _versionText;
            }
            set
            {
                SetProperty(ref _versionText, value);
            }
        }
    }
}
