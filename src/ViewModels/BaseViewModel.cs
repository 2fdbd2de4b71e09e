using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FenneMex.Models;
using FenneMex.SettingsService;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace FenneMex.ViewModels
{
    /// <summary>
    /// Base of the app's view models: change notification, navigation, local settings, the shared
    /// agenda and the popup stack.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The agenda shared by the agenda and the candidate statistics pages.
        /// </summary>
        public static Agenda CurrentAgenda { get; set; }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Local settings; view models that are handed a settings service replace this one.
        /// </summary>
        public ILocalSettingsService SettingsService { get; set; } = new LocalSettingsService();

        /// <summary>
        /// True until the view model has handled its first data.
        /// </summary>
        public bool IsOnStart { get; set; } = true;

        #region Properties
        private string _title = string.Empty;
        public const string TitlePropertyName = "Title";
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;

                OnPropertyChanged(TitlePropertyName);
            }
        }

        private bool _isBusy;
        public const string IsBusyPropertyName = "IsBusy";
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;

                OnPropertyChanged(IsBusyPropertyName);
            }
        }
        #endregion

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and notifies the change; an equal value is left alone and returns false.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public void DisplayErrorAlert(string message)
        {
            Application.Current.MainPage.DisplayAlert("Attenzione", message, "Ok");
        }

        #region Popup
        public Task PushPopupOverNavigationStack(PopupPage page)
        {
            return PopupNavigation.Instance.PushAsync(page);
        }

        public Task PopPopupFromNavigationStack()
        {
            return PopupNavigation.Instance.PopAsync();
        }
        #endregion
    }
}
