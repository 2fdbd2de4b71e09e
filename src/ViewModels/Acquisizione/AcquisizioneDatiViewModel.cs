using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using FenneMex.AcquisizioneDati;
using FenneMex.Interfaces;
using FenneMex.Models;
using FenneMex.SettingsService;
using FenneMex.Utils;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using static FenneMex.Enum.Enum;

namespace FenneMex.ViewModels.Acquisizione
{
    /// <summary>
    /// View model of the candidate data capture: the device registers itself on the cloud and
    /// waits; when the office assigns a candidate to it, the steps follow the candidate's
    /// capabilities (privacy notice and consents, signature, photo) and the data are sent under
    /// the practice.
    /// </summary>
    public class AcquisizioneDatiViewModel : BaseViewModel, IDisposable
    {
        #region Costanti
        /// <summary>
        /// Each consent goes into the "gdpr" string as one character.
        /// </summary>
        private const string _consensoDato = "1";
        private const string _consensoNegato = "0";

        /// <summary>
        /// The photo is shrunk to fit this box, keeping its proportions.
        /// </summary>
        private const float _fotoMaxWidth = 800;
        private const float _fotoMaxHeight = 800;
        #endregion

        /// <summary>
        /// Identifies this device on the cloud; made once and kept in settings.
        /// </summary>
        readonly string _guid;

        SDatiAcquisiti _datiAcquisiti;

        /// <summary>
        /// The settings' own device name: its popup and storage serve the capture too.
        /// </summary>
        readonly SettingsViewModel _impostazioni = new SettingsViewModel();

        public AcquisizioneDatiViewModel()
        {
            _guid = SettingsService.GetString(LocalSettingsService.GuidIdKey);
            if (string.IsNullOrEmpty(_guid))
            {
                _guid = Guid.NewGuid().ToString();
                SettingsService.SetString(LocalSettingsService.GuidIdKey, _guid);
            }

            _datiAcquisiti = new SDatiAcquisiti();
            _datiAcquisiti.ClearData();
            _currentCandidate = new SCandidate();

            // The stored name is shown; without one the system device name is shown until
            // CheckDeviceName asks for it.
            DeviceName = _impostazioni.DeviceName;

            InvokeCamera = new Command(async () => await TakePhoto());
        }

        #region Properties
        private int _currentView = (int)ProcedureDatiView.WAIT_CONNECTION;
        public const string CurrentViewPropertyName = "CurrentView";
        /// <summary>
        /// A ProcedureDatiView value; every assignment notifies, so the page rebuilds the step even
        /// when the value is the same.
        /// </summary>
        public int CurrentView
        {
            get
            {
                return _currentView;
            }
            set
            {
                _currentView = value;

                OnPropertyChanged(CurrentViewPropertyName);
            }
        }

        private SCandidate _currentCandidate;
        public SCandidate CurrentCandidate
        {
            get
            {
                return _currentCandidate;
            }
        }

        private string _deviceName;
        public const string DeviceNamePropertyName = "DeviceName";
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

        private bool _consensiChecked;
        public const string ConsensiCheckedPropertyName = "ConsensiChecked";
        public const string ContinueTextColorPropertyName = "ContinueTextColor";
        /// <summary>
        /// True once each of the three consent groups has an answer.
        /// </summary>
        public bool ConsensiChecked
        {
            get
            {
                return _consensiChecked;
            }
            set
            {
                _consensiChecked = value;

                OnPropertyChanged(ConsensiCheckedPropertyName);
                OnPropertyChanged(ContinueTextColorPropertyName);
            }
        }

        public Color ContinueTextColor
        {
            get
            {
                return ConsensiChecked ? Color.White : SColor.AvatarBorder;
            }
        }

        private ImageSource _imageSourceUrl;
        public const string ImageSourceUrlPropertyName = "ImageSourceUrl";
        public ImageSource ImageSourceUrl
        {
            get
            {
                return _imageSourceUrl;
            }
            set
            {
                _imageSourceUrl = value;

                OnPropertyChanged(ImageSourceUrlPropertyName);
            }
        }

        private bool _isPhotoReady;
        public const string IsPhotoReadyPropertyName = "IsPhotoReady";
        public bool IsPhotoReady
        {
            get
            {
                return _isPhotoReady;
            }
            set
            {
                _isPhotoReady = value;

                OnPropertyChanged(IsPhotoReadyPropertyName);
            }
        }

        public ICommand InvokeCamera { get; }
        #endregion

        #region Connessione al cloud
        /// <summary>
        /// Signs in and registers this device as free.
        /// </summary>
        public async Task ConnectToAcquisizioneCloudService()
        {
            await CrossAcquisizioneManager.Current.Authenticate(SettingsService.GetString(LocalSettingsService.MultisedeIdKey));
            AddOrUpdateDeviceToCloud();
        }

        /// <summary>
        /// Reported at once with what the office has already assigned to this device.
        /// </summary>
        public Task SubscribeToSessioniGestione()
        {
            CrossAcquisizioneManager.Current.OnSessioniGestioneChanged += Current_OnSessioniGestioneChanged;
            CrossAcquisizioneManager.Current.OnCurrentAnagraficaChanged += Current_OnCurrentAnagraficaChanged;
            CrossAcquisizioneManager.Current.SubscribeToSessioniGestione(_guid);
            return Task.CompletedTask;
        }

        public Task SendDataForStatistic()
        {
            CrossAcquisizioneManager.Current.SendDataForStatistic(_guid);
            return Task.CompletedTask;
        }

        private void AddOrUpdateDeviceToCloud()
        {
            Dispositivo dispositivo = new Dispositivo(DeviceName, SCapabilities.GetCapabilitiesGdprSignaturePhoto(), CurrentView == (int)ProcedureDatiView.WAIT_CONNECTION);
            CrossAcquisizioneManager.Current.AddOrUpdateDeviceToCloud(dispositivo, _guid);
        }

        /// <summary>
        /// While waiting, a candidate assigned to this device and not yet completed starts the
        /// procedure.
        /// </summary>
        void Current_OnSessioniGestioneChanged(object source, SessioniGestioneEventArgs eventArgs)
        {
            if (CurrentView != (int)ProcedureDatiView.WAIT_CONNECTION || eventArgs == null)
            {
                return;
            }

            SCandidate candidate = eventArgs._candidate;
            if (string.IsNullOrEmpty(candidate.IdCandidate) || candidate.CurrentPhase == EPhase.Completata)
            {
                return;
            }

            _currentCandidate = candidate;
            CrossAcquisizioneManager.Current.UpdateDeviceStatus(_guid, false);
            CrossAcquisizioneManager.Current.UpdatePhase(_guid, candidate.IdCandidate, EPhase.InCorso);
            CrossAcquisizioneManager.Current.SubscribeToCurrentAnagrafica(_guid, candidate.IdCandidate);
            ShowNextView();
        }

        /// <summary>
        /// When the office takes the candidate off this device mid-way, the device is freed and
        /// waits again; subscribing again reports a candidate assigned in its place.
        /// </summary>
        void Current_OnCurrentAnagraficaChanged(object source, CurrentAnagraficaEventArgs eventArgs)
        {
            if (CurrentView == (int)ProcedureDatiView.WAIT_CONNECTION || eventArgs != null)
            {
                return;
            }

            CrossAcquisizioneManager.Current.UpdateDeviceStatus(_guid, true);
            CurrentView = (int)ProcedureDatiView.WAIT_CONNECTION;
            CrossAcquisizioneManager.Current.SubscribeToSessioniGestione(_guid);
        }
        #endregion

        #region Nome dispositivo
        /// <summary>
        /// Without a stored device name, asks for one through the settings' device name popup; a
        /// name given is sent with the device.
        /// </summary>
        public async Task CheckDeviceName()
        {
            if (_impostazioni.IsDeviceNameConfigured())
            {
                return;
            }

            await _impostazioni.ChangeDeviceName();

            if (_impostazioni.IsDeviceNameConfigured())
            {
                DeviceName = _impostazioni.DeviceName;
                AddOrUpdateDeviceToCloud();
            }
        }
        #endregion

        #region Procedura
        /// <summary>
        /// Moves to the next step the candidate's capabilities ask for; after the last one the data
        /// are sent.
        /// </summary>
        public async void ShowNextView()
        {
            ProcedureDatiView nextView = GetNextView((ProcedureDatiView)CurrentView);
            if (nextView == ProcedureDatiView.SEND_DATA)
            {
                await PrepareDataToCloud();
            }
            else
            {
                CurrentView = (int)nextView;
            }
        }

        private ProcedureDatiView GetNextView(ProcedureDatiView currentView)
        {
            SCapabilities capabilities = CurrentCandidate.Capabilities;
            switch (currentView)
            {
                case ProcedureDatiView.WAIT_CONNECTION:
                    return ProcedureDatiView.WELCOME_PAGE;
                case ProcedureDatiView.WELCOME_PAGE:
                    if (capabilities.HasGDPR())
                    {
                        return ProcedureDatiView.INFORMATIVA_PRIVACY;
                    }
                    goto case ProcedureDatiView.GDPR;
                case ProcedureDatiView.INFORMATIVA_PRIVACY:
                    return ProcedureDatiView.GDPR;
                case ProcedureDatiView.GDPR:
                    if (capabilities.HasSignature())
                    {
                        return ProcedureDatiView.SIGNATURE_PAGE;
                    }
                    goto case ProcedureDatiView.SIGNATURE_PAGE;
                case ProcedureDatiView.SIGNATURE_PAGE:
                    if (capabilities.HasPhoto())
                    {
                        return ProcedureDatiView.PHOTO_PAGE;
                    }
                    return ProcedureDatiView.SEND_DATA;
                default:
                    return ProcedureDatiView.SEND_DATA;
            }
        }

        /// <summary>
        /// Clears what was collected for the previous candidate.
        /// </summary>
        public void ResetDatiProcedura()
        {
            _datiAcquisiti.ClearData();
            _currentCandidate = new SCandidate();
            ConsensiChecked = false;
            ImageSourceUrl = null;
            IsPhotoReady = false;
        }

        public async void ShowExitDialog()
        {
            bool esci = await Application.Current.MainPage.DisplayAlert("Esci", "Uscire dall'acquisizione dati?", "Sì", "No");
            if (esci)
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            }
        }

        public void Dispose()
        {
            CrossAcquisizioneManager.Current.OnSessioniGestioneChanged -= Current_OnSessioniGestioneChanged;
            CrossAcquisizioneManager.Current.OnCurrentAnagraficaChanged -= Current_OnCurrentAnagraficaChanged;
        }
        #endregion

        #region Consensi
        public void ConsensoDidatticoChecked(object sender, Syncfusion.XForms.Buttons.CheckedChangedEventArgs e)
        {
            _datiAcquisiti.ConsensoDidattico = GetConsenso((SfRadioGroup)sender, e.CurrentItem);
            UpdateConsensiChecked();
        }

        public void ConsensoRinnovoChecked(object sender, Syncfusion.XForms.Buttons.CheckedChangedEventArgs e)
        {
            _datiAcquisiti.ConsensoRinnovo = GetConsenso((SfRadioGroup)sender, e.CurrentItem);
            UpdateConsensiChecked();
        }

        public void ConsensoFotoChecked(object sender, Syncfusion.XForms.Buttons.CheckedChangedEventArgs e)
        {
            _datiAcquisiti.ConsensoFoto = GetConsenso((SfRadioGroup)sender, e.CurrentItem);
            UpdateConsensiChecked();
        }

        /// <summary>
        /// SGdprView puts "Do il consenso" first in each group and "Nego il consenso" second.
        /// </summary>
        private string GetConsenso(SfRadioGroup radioGroup, SfRadioButton checkedItem)
        {
            return radioGroup.Children.IndexOf(checkedItem) == 0 ? _consensoDato : _consensoNegato;
        }

        private void UpdateConsensiChecked()
        {
            ConsensiChecked = !string.IsNullOrEmpty(_datiAcquisiti.ConsensoDidattico)
                && !string.IsNullOrEmpty(_datiAcquisiti.ConsensoRinnovo)
                && !string.IsNullOrEmpty(_datiAcquisiti.ConsensoFoto);
        }
        #endregion

        #region Firma
        /// <summary>
        /// With a guardian the pad is used twice: isCandidateSignatureWithTutore marks the
        /// candidate's signature (the page told when the step opened to hand the device over after
        /// it); the next save is the guardian's and ends the step.
        /// </summary>
        public async Task SaveSignature(Stream signature, bool isCandidateSignatureWithTutore)
        {
            string firma;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                await signature.CopyToAsync(memoryStream);
                firma = Convert.ToBase64String(memoryStream.ToArray());
            }

            if (isCandidateSignatureWithTutore)
            {
                _datiAcquisiti.Signature = firma;
                return;
            }

            if (string.IsNullOrEmpty(CurrentCandidate.Tutore))
            {
                _datiAcquisiti.Signature = firma;
            }
            else
            {
                _datiAcquisiti.TutoreSignature = firma;
            }
            ShowNextView();
        }

        public async void ShowAlertDeviceToTutore()
        {
            await Application.Current.MainPage.DisplayAlert("Firma del tutore",
                "Dopo la firma di " + CurrentCandidate.Name + " consegnare il dispositivo al tutore " + CurrentCandidate.Tutore + " per la sua firma.",
                "OK");
        }
        #endregion

        #region Foto
        /// <summary>
        /// Takes the photo, shrinks it through IMediaService and builds the step again with the
        /// photo ready.
        /// </summary>
        private async Task TakePhoto()
        {
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsCameraAvailable)
            {
                DisplayErrorAlert("Fotocamera non disponibile.");
                return;
            }

            MediaFile file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions());
            // The office may have taken the candidate off this device while the camera was open.
            if (CurrentView != (int)ProcedureDatiView.PHOTO_PAGE)
            {
                return;
            }
            // Leaving the camera without a picture builds the step again, which opens the camera
            // again: the photo is needed to go on.
            if (file == null)
            {
                CurrentView = (int)ProcedureDatiView.PHOTO_PAGE;
                return;
            }

            byte[] foto;
            using (file)
            using (Stream stream = file.GetStream())
            using (MemoryStream memoryStream = new MemoryStream())
            {
                await stream.CopyToAsync(memoryStream);
                foto = memoryStream.ToArray();
            }

            byte[] fotoRidotta = DependencyService.Get<IMediaService>().ResizeImage(foto, _fotoMaxWidth, _fotoMaxHeight);
            _datiAcquisiti.Foto = Convert.ToBase64String(fotoRidotta);

            ImageSourceUrl = ImageSource.FromStream(() => new MemoryStream(fotoRidotta));
            IsPhotoReady = true;
            CurrentView = (int)ProcedureDatiView.PHOTO_PAGE;
        }
        #endregion

        #region Invio dati
        /// <summary>
        /// Sends the collected data under the practice (the device is freed with them), marks the
        /// practice completed and goes back to waiting.
        /// </summary>
        public Task PrepareDataToCloud()
        {
            CurrentView = (int)ProcedureDatiView.SEND_DATA;

            CrossAcquisizioneManager.Current.SendCandidateData(_datiAcquisiti, CurrentCandidate.IdCandidate, _guid);
            CrossAcquisizioneManager.Current.UpdatePhase(_guid, CurrentCandidate.IdCandidate, EPhase.Completata);

            CurrentView = (int)ProcedureDatiView.WAIT_CONNECTION;
            return Task.CompletedTask;
        }
        #endregion
    }
}
