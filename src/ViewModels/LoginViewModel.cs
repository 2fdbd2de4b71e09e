using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using FenneMex.Interfaces;
using FenneMex.Pages;
using FenneMex.Security;
using FenneMex.SettingsService;
using FenneMex.Utils;
using Xamarin.Forms;

namespace FenneMex.ViewModels
{
    /// <summary>
    /// View model for the sign-in page: checks user and password against the customers web service,
    /// keeps them in settings with the school's multisede id and makes the home page the root.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        const string CredenzialiVuoteMessage = "Inserire username e password.";
        const string CredenzialiErrateMessage = "Username o password non corretti.";
        const string ServizioNonDisponibileMessage = "Ci sono dei problemi nella connessione al servizio, verificare la propria connessione ad internet e se il problema persiste riprovare più tardi.";

        private readonly ICustomersExService _customersService;

        private string _username;
        public const string UsernamePropertyName = "Username";

        private string _password;
        public const string PasswordPropertyName = "Password";

        private Command _loginCommand;
        private Command _startCommand;

        public LoginViewModel(INavigation navigation)
        {
            Navigation = navigation;
            _customersService = DependencyService.Get<ICustomersExService>();
        }

        #region Properties
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;

                OnPropertyChanged(UsernamePropertyName);
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;

                OnPropertyChanged(PasswordPropertyName);
            }
        }
        #endregion

        public Command LoginCommand
            => _loginCommand ?? (_loginCommand = new Command(() => ExecuteLoginCommand()));

        /// <summary>
        /// Shows the stored credentials in the fields and, when both are there, signs in with them.
        /// </summary>
        public Command StartCommand
            => _startCommand ?? (_startCommand = new Command(() => ExecuteStartCommand()));

        void ExecuteStartCommand()
        {
            Username = SettingsService.GetString(LocalSettingsService.UsernameKey);
            Password = SettingsService.GetString(LocalSettingsService.PasswordKey);

            if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
            {
                ExecuteLoginCommand();
            }
        }

        /// <summary>
        /// IsBusy stops a second sign-in while the service is still answering. The service call
        /// blocks, so it runs off the UI thread; its answer is handled back on the UI thread.
        /// </summary>
        async void ExecuteLoginCommand()
        {
            if (IsBusy)
            {
                return;
            }

            var credentials = new Credentials { Username = Username, Password = Password };
            if (credentials.UsernamePasswordEmpty)
            {
                DisplayErrorAlert(CredenzialiVuoteMessage);
                return;
            }

            IsBusy = true;

            SchoolIds schoolIds;
            try
            {
                schoolIds = await Task.Run(() => LoginCustomer(credentials));
            }
            catch (Exception)
            {
                // No answer from the service: null tells it apart from refused credentials.
                schoolIds = null;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (schoolIds == null)
                {
                    DisplayErrorAlert(ServizioNonDisponibileMessage);
                }
                else if (!schoolIds.Success())
                {
                    DisplayErrorAlert(CredenzialiErrateMessage);
                }
                else
                {
                    SaveCredentials(credentials, schoolIds);
                    await OpenMainPage();
                }

                IsBusy = false;
            });
        }

        /// <summary>
        /// The service checks the password by its MD5 hash; only then the multi login gives the
        /// school. Refused credentials give IDCustomer 0.
        /// </summary>
        SchoolIds LoginCustomer(Credentials credentials)
        {
            using (MD5 md5 = MD5.Create())
            {
                if (_customersService.LoginCustomerMD5(credentials.Username, SMD5.GetMd5Hash(md5, credentials.Password)) == 0)
                {
                    return new SchoolIds();
                }
            }
            return _customersService.LoginCustomerMulti(credentials);
        }

        void SaveCredentials(Credentials credentials, SchoolIds schoolIds)
        {
            SettingsService.SetString(LocalSettingsService.UsernameKey, credentials.Username);
            SettingsService.SetString(LocalSettingsService.PasswordKey, credentials.Password);
            SettingsService.SetString(LocalSettingsService.MultisedeIdKey, schoolIds.IDMulti);
        }

        /// <summary>
        /// The home page goes in below the login page, which is then popped, so the home page
        /// becomes the root and back does not return to the login.
        /// </summary>
        async Task OpenMainPage()
        {
            Navigation.InsertPageBefore(new MainPage(), Navigation.NavigationStack[0]);
            await Navigation.PopToRootAsync(false);
        }
    }
}
