/*
 * Backs the settings screen. It reads the device name, start page and pen stroke width from a
 * LocalSettingsService it creates itself, and pushes the pages or popup that change them. The
 * device name falls back to the platform device name when none is stored, and a name returned by
 * the popup is saved and shown at once. The start page and stroke width are reread only when
 * UpdateCustomStartPage or UpdateStrokeWidth is called. The constructor calls only the former, so
 * PenStrokeWidth stays 0 until the latter runs.
 */
using System;
using FenneMex.SettingsService;
using FenneMex.Pages;
using FenneMex.Views.Popup;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Xamarin.Forms;
using FenneMex.Views;

namespace FenneMex.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private string _startPage; //home page value
        public const string StartPagePropertyName = "StartPage";
        private string _deviceName;
        public const string DeviceNamePropertyName = "DeviceName";
        private float _penStrokeWidth;
        public const string PenStrokeWidthPropertyName = "PenStrokeWidth";

        public SettingsViewModel()
        {
            SettingsService = new LocalSettingsService();

            // A stored empty string counts as unconfigured, so the device's own name is shown but
            // not saved.
            if (IsDeviceNameConfigured())
            {
                DeviceName = SettingsService.GetString("DeviceNameIdKey");
            }
            else
            {
                DeviceName = Xamarin.Essentials.DeviceInfo.Name;
            }

            UpdateCustomStartPage();
        }

        public string StartPage
        {
            get
            {
                return _startPage;
            }
            set
            {
                _startPage = value;

                OnPropertyChanged(StartPagePropertyName);
            }
        }

        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            set
            {
                _deviceName = value;

                OnPropertyChanged(DeviceNamePropertyName);
            }
        }

        public float PenStrokeWidth
        {
            get
            {
                return _penStrokeWidth;
            }
            set
            {
                _penStrokeWidth = value;

                OnPropertyChanged(PenStrokeWidthPropertyName);
            }
        }

        internal bool IsDeviceNameConfigured()
        {
            return !string.IsNullOrEmpty(SettingsService.GetString("DeviceNameIdKey"));
        }

        internal void UpdateDeviceName(string deviceName)
        {
            SettingsService.SetString("DeviceNameIdKey", deviceName);
            DeviceName = deviceName;
        }

        #region Custom Page
        /// <summary>
        /// IsBusy ignores repeated taps while the first PushAsync is pending.
        /// </summary>
        internal async Task ChangeStartCustomPage()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            await Application.Current.MainPage.Navigation.PushAsync(new CustomStartPageView());

            IsBusy = false;
        }

        #endregion

        #region Device Name Config
        /// <summary>
        /// Fills the entry with the current name and waits for the popup's result; the flag keeps
        /// SetResult to a single call. A null result leaves the stored name alone. Any other string
        /// is saved, and an empty one makes IsDeviceNameConfigured false afterwards.
        /// </summary>
        internal async Task ChangeDeviceName()
        {
            PopupDeviceNameView popup = new PopupDeviceNameView();
            popup.deviceNameEntry.Text = DeviceName;
            PopupDeviceNamePage<string> popupPage = new PopupDeviceNamePage<string>(popup);

            bool taskCompleted = false;
            popup.DeviceNameEventHandler += (sender, obj) =>
            {
                if (!taskCompleted)
                {
                    taskCompleted = true;
                    popupPage.PageClosedTaskCompletionSource.SetResult(((PopupDeviceNameView)sender).DeviceName);
                }
            };

            await PushPopupOverNavigationStack(popupPage);

            string result = await popupPage.PageClosedTask;

            await PopPopupFromNavigationStack();

            if (result != null)
            {
                UpdateDeviceName(result);
            }
        }
        #endregion

        #region Info app page
        internal async Task OpenInfoAppPage()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await Application.Current.MainPage.Navigation.PushAsync(new AppInfoPage());

            IsBusy = false;
        }
        #endregion

        /// <summary>
        /// Maps the stored page id 0, 1 or 2 to its label; any other id leaves StartPage as it was,
        /// which is null when called from the constructor.
        /// </summary>
        internal void UpdateCustomStartPage()
        {
            int idPage = SettingsService.GetInt("StartPageKey");

            switch (idPage)
            {
                case 0:
                    StartPage = "Home";
                    break;
                case 1:
                    StartPage = "Agenda guide istruttore";
                    break;
                case 2:
                    StartPage = "Acquisizione dati candidato";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The stored int is widened to float, e.g. 3 becomes 3.0.
        /// </summary>
        internal void UpdateStrokeWidth()
        {
            PenStrokeWidth = SettingsService.GetInt("StrokeWidthKey");
        }

        /// <summary>
        /// Pushes the stroke page with animation and, unlike the other navigation methods here,
        /// without an IsBusy guard.
        /// </summary>
        internal async Task ChangePenStrokeWidth()
        {
            await Application.Current.MainPage.Navigation.PushAsync(new PenStrokePage(), true);
        }
    }
}
