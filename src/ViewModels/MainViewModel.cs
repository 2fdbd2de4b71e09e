using System;
using System.Threading.Tasks;
using FenneMex.AcquisizioneDati;
using FenneMex.AgendaGuide;
using FenneMex.AuthDravofenDatabase;
using FenneMex.Interfaces;
using FenneMex.Models;
using FenneMex.Pages;
using FenneMex.Pages.Acquisizione;
using FenneMex.SettingsService;
using Xamarin.Forms;

namespace FenneMex.ViewModels
{
    /// <summary>
    /// View model for the home page: connects to the cloud agenda service, opens the pages of the
    /// menu and the chosen start page, listens to the school information and signs out.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        const string ErroreAuthenticatorMessage = "Non è stato possibile collegarsi al servizio DRAVOFEN Authenticator, riprovare più tardi.";

        /// <summary>
        /// Values of the StartPage setting, in the order of CustomStartPageView.
        /// </summary>
        const int StartPageAgenda = 1;
        const int StartPageAcquisizioneDati = 2;

        /// <summary>
        /// True while the page is shown, between AddSchoolInformationListener and
        /// RemoveSchoolInformationListener.
        /// </summary>
        private bool _ascoltoInfoAutoscuola;

        /// <summary>
        /// True once the school information was asked on this connection: the manager's listener on
        /// the cloud stays and reports every change, so asking again would add one more.
        /// </summary>
        private bool _infoAutoscuolaRichiesta;

        public MainViewModel(INavigation navigation, ILocalSettingsService settingsService)
        {
            Navigation = navigation;
            SettingsService = settingsService;
        }

        #region Properties
        private bool _isConnectToCloudService;
        public const string IsConnectToCloudServicePropertyName = "IsConnectToCloudService";
        /// <summary>
        /// Notified after every connection attempt, also when the value is the same as before.
        /// </summary>
        public bool IsConnectToCloudService
        {
            get
            {
                return _isConnectToCloudService;
            }
            set
            {
                _isConnectToCloudService = value;

                OnPropertyChanged(IsConnectToCloudServicePropertyName);
            }
        }

        private SchoolInfo _infoAutoscuola;
        public const string InfoAutoscuolaPropertyName = "InfoAutoscuola";
        /// <summary>
        /// Latest information of the school on the cloud; -1 fields were not received.
        /// </summary>
        public SchoolInfo InfoAutoscuola
        {
            get
            {
                return _infoAutoscuola;
            }
            set
            {
                _infoAutoscuola = value;

                OnPropertyChanged(InfoAutoscuolaPropertyName);
            }
        }
        #endregion

        #region Commands
        Command _connectToCloudServiceCommand;
        public Command ConnectToCloudServiceCommand
            => _connectToCloudServiceCommand ?? (_connectToCloudServiceCommand = new Command(async () => await ExecuteConnectToCloudServiceCommand()));

        Command _openDravofenSupportCommand;
        public Command OpenDravofenSupportCommand
            => _openDravofenSupportCommand ?? (_openDravofenSupportCommand = new Command(async () => await Navigation.PushAsync(new DravofenSupportPage())));

        /// <summary>
        /// Opened as a modal page: MainPage cleans up the capture when it is popped.
        /// </summary>
        Command _openAcquisireDatiCandidatoCommand;
        public Command OpenAcquisireDatiCandidatoCommand
            => _openAcquisireDatiCandidatoCommand ?? (_openAcquisireDatiCandidatoCommand = new Command(async () => await Navigation.PushModalAsync(new AcquisizioneDatiPage())));

        Command _openDravofenAuthPageCommand;
        public Command OpenDravofenAuthPageCommand
            => _openDravofenAuthPageCommand ?? (_openDravofenAuthPageCommand = new Command(async () => await ExecuteOpenDravofenAuthPageCommand()));

        Command _openAgendaCommand;
        public Command OpenAgendaCommand
            => _openAgendaCommand ?? (_openAgendaCommand = new Command(async () => await Navigation.PushAsync(new AgendaPage())));

        Command _openSettingsPageCommand;
        public Command OpenSettingsPageCommand
            => _openSettingsPageCommand ?? (_openSettingsPageCommand = new Command(async () => await Navigation.PushAsync(new SettingsPage())));
        #endregion

        /// <summary>
        /// Any failure (token service, sign-in refused) counts as not connected. The result is set
        /// on the UI thread because the page changes its content on it.
        /// </summary>
        async Task ExecuteConnectToCloudServiceCommand()
        {
            bool connesso;
            try
            {
                await CrossAgendaManager.Current.Authenticate(SettingsService.GetString(LocalSettingsService.MultisedeIdKey));
                connesso = true;
            }
            catch (Exception)
            {
                connesso = false;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // The page appeared before the connection: its school information is asked now.
                if (connesso && _ascoltoInfoAutoscuola)
                {
                    RichiediInfoAutoscuola();
                }
                IsConnectToCloudService = connesso;
            });
        }

        /// <summary>
        /// The scanner opens only once the authentication service has signed in.
        /// </summary>
        async Task ExecuteOpenDravofenAuthPageCommand()
        {
            bool autenticato;
            try
            {
                autenticato = await CrossAuthDravofen.Current.Authenticate();
            }
            catch (Exception)
            {
                autenticato = false;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (autenticato)
                {
                    await Navigation.PushAsync(new ScanPage());
                }
                else
                {
                    DisplayErrorAlert(ErroreAuthenticatorMessage);
                }
            });
        }

        /// <summary>
        /// Opens the start page chosen in the settings; Home (or no choice) stays here.
        /// </summary>
        public void ShowCustomStartPage()
        {
            switch (SettingsService.GetInt(LocalSettingsService.StartPageKey))
            {
                case StartPageAgenda:
                    OpenAgendaCommand.Execute(null);
                    break;
                case StartPageAcquisizioneDati:
                    OpenAcquisireDatiCandidatoCommand.Execute(null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears the stored credentials, closes the cloud session opened by the connection (they go
        /// in pairs) and makes the login page the root, so back does not return here.
        /// </summary>
        public void SignOut()
        {
            SettingsService.SetString(LocalSettingsService.UsernameKey, string.Empty);
            SettingsService.SetString(LocalSettingsService.PasswordKey, string.Empty);
            SettingsService.SetString(LocalSettingsService.MultisedeIdKey, string.Empty);

            if (IsConnectToCloudService)
            {
                CrossAgendaManager.Current.Disconnect();
            }

            Navigation.InsertPageBefore(new LoginPage(), Navigation.NavigationStack[0]);
            Navigation.PopToRootAsync(false);
        }

        #region Acquisizione dati
        /// <summary>
        /// Removes this device (by its stored GUID) from the devices waiting for a candidate.
        /// </summary>
        public void RemoveDeviceFromCloud()
        {
            CrossAcquisizioneManager.Current.RemoveDeviceFromCloud(SettingsService.GetString(LocalSettingsService.GuidIdKey));
        }

        /// <summary>
        /// Stops the capture manager's listening on the cloud.
        /// </summary>
        public void StopUpdate()
        {
            CrossAcquisizioneManager.Current.Disconnect();
        }
        #endregion

        #region Informazioni autoscuola
        public void AddSchoolInformationListener()
        {
            CrossAgendaManager.Current.OnDriverSchoolInformationChanged += Current_OnDriverSchoolInformationChanged;
            _ascoltoInfoAutoscuola = true;

            // Before the connection there is no session to ask: the connection asks once it is made.
            if (IsConnectToCloudService)
            {
                RichiediInfoAutoscuola();
            }
        }

        private void RichiediInfoAutoscuola()
        {
            if (!_infoAutoscuolaRichiesta)
            {
                _infoAutoscuolaRichiesta = true;
                CrossAgendaManager.Current.GetDriverSchoolInformation();
            }
        }

        public void RemoveSchoolInformationListener()
        {
            CrossAgendaManager.Current.OnDriverSchoolInformationChanged -= Current_OnDriverSchoolInformationChanged;
            _ascoltoInfoAutoscuola = false;
        }

        /// <summary>
        /// Null arguments mean the school has no information on the cloud.
        /// </summary>
        private void Current_OnDriverSchoolInformationChanged(object source, DriverSchoolInformationValueEventArgs eventArgs)
        {
            InfoAutoscuola = eventArgs == null ? new SchoolInfo() : eventArgs._schoolInfo;
        }
        #endregion
    }
}
