/*
 * Handles the results read by a QR scanner and uses a valid authentication code to log in through
 * the auth service. Each result is handled on the main thread. It is parsed and validated, the
 * scanner is turned off, and then the session code, the stored cloud id and the version are
 * checked before the login. After a successful login the page is popped. Any failure becomes an
 * alert in which "Riprova" turns the scanner back on and "Chiudi scanner" pops the page. Dispose
 * disconnects the auth service.
 */
using System;
using System.Threading.Tasks;
using FenneMex.CloudService;
using FenneMex.Exceptions;
using FenneMex.SettingsService;
using FenneMex.Util.QrCode;

using Xamarin.Forms;
using FenneMex.AuthDravofenDatabase;
using FenneMex.Utils;

namespace FenneMex.ViewModels
{
    public class ScanViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// IsAnalyzing and IsScanning are always set together through ScannerEnabled.
        /// </summary>
        private bool _isAnalyzing;
        public const string IsAnalyzingPropertyName = "IsAnalyzing";

        private bool _isScanning;
        public const string IsScanningPropertyName = "IsScanning";

        private Command _analyzeResultCommand;

        /// <summary>
        /// The scanner is turned on at construction; ScannerEnabled does not use SettingsService,
        /// so setting it afterwards is fine.
        /// </summary>
        public ScanViewModel(INavigation navigation, ILocalSettingsService settingsService)
        {
            Navigation = navigation;
            ScannerEnabled(true);
            SettingsService = settingsService;
            Title = "Scansiona il QR-Code";
        }

        public bool IsAnalyzing
        {
            get { return _isAnalyzing; }
            set
            {
                _isAnalyzing = value;
                OnPropertyChanged(IsAnalyzingPropertyName);
            }
        }

        public bool IsScanning
        {
            get { return _isScanning; }
            set
            {
                _isScanning = value;
                OnPropertyChanged(IsScanningPropertyName);
            }
        }

        /// <summary>
        /// The command is created on first access and then reused.
        /// </summary>
        public Command AnalyzeResultCommand
            => _analyzeResultCommand ?? (_analyzeResultCommand = new Command<object>(param => ExecuteAnalyzeResultCommand(param)));

        protected void ExecuteAnalyzeResultCommand(object result)
        {
            // The handling runs on the main thread because it shows alerts and navigates.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var sQrCode = new SQrCode(result.ToString());

                    if (!sQrCode.IsValid())
                    {
                        throw new SQrCodeException("Codice non valido.");
                    }

                    // The scanner is turned off only after the code is valid, so no new result
                    // starts while the login runs; an invalid code leaves it on until the alert is
                    // answered.
                    ScannerEnabled(false);

                    if (sQrCode.Type == EQrCodeType.Auth)
                    {
                        await OpenAuth(sQrCode);
                        return;
                    }

                    // Any type other than Auth is not recognised by this app.
                    if (sQrCode.Type != EQrCodeType.Auth)
                    {
                        throw new SQrCodeException("Codice non riconosciuto.");
                    }
                }
                catch (DravofenAuthException sse)
                {
                    await DisplayErrorAndAskForEnablingScanner(sse.Message);
                }
                catch (SQrCodeException sqe)
                {
                    await DisplayErrorAndAskForEnablingScanner(sqe.Message);
                }
                catch (Exception)
                {
                    // A failed login (network, server) is told like the other errors.
                    await DisplayErrorAndAskForEnablingScanner("Si è verificato un errore, riprovare più tardi");
                }
            });
        }

        /// <summary>
        /// DisplayAlert returns true for the accept button ("Riprova") and false for the cancel
        /// button.
        /// </summary>
        private async Task DisplayErrorAndAskForEnablingScanner(string message)
        {
            if (await Application.Current.MainPage.DisplayAlert("Attenzione", message, "Riprova", "Chiudi scanner"))
            {
                ScannerEnabled(true);
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        private async Task OpenAuth(SQrCode qrCode)
        {
            var codiceSessione = new CodiceSessione(qrCode.Code);

            if (codiceSessione.IsValid())
            {
                // A missing or empty "MultisedeIdKey" setting stops the login with a generic
                // message.
                var idcloud = SettingsService.GetString("MultisedeIdKey");
                if (string.IsNullOrEmpty(idcloud)) throw new DravofenAuthException("Si è verificato un errore, riprovare più tardi");

                

                // The login goes ahead only when this version check returns false; when it returns
                // true, the user is asked to update.
                if (!codiceSessione.VersioneAuth.VersioneMajorMaggiore(Utils.Config.versioneAppAuthentication))
                {
                    await PerformAuthentication(codiceSessione, idcloud);
                    // The page is popped only if Login returns without throwing; an exception from
                    // Login reaches the general catch and shows the generic error.
                    await Navigation.PopAsync();
                }
                else
                {
                    throw new DravofenAuthException("Aggiornare DRAVOFEN Cloud per poter utilizzare DRAVOFEN Authenticator.");
                }
            }
            else
            {
                throw new SQrCodeException("Codice non valido.");
            }
        }

        private async Task PerformAuthentication(CodiceSessione codiceSessione, string idcloud)
        {
            await CrossAuthDravofen.Current.Login(codiceSessione.IdSessione, idcloud);
        }

        public void ScannerEnabled(bool currentStatus)
        {
            IsAnalyzing = currentStatus;
            IsScanning = currentStatus;
        }

        /// <summary>
        /// Disposing disconnects the shared auth instance, not only this view model.
        /// </summary>
        public void Dispose()
        {
            CrossAuthDravofen.Current.Disconnect();
        }
    }
}
