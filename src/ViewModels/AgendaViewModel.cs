/*
 * Drives the instructor lesson agenda screen: it keeps the schedule view mode, the appointment
 * collection, the instructor list and the set of selected instructor ids bound to the page, and
 * persists the view mode and the selected ids through the settings service.
 * ExecuteConnectAgendaCommand attaches handlers to CrossAgendaManager events and starts the
 * subscription. The manager then raises agenda, instructor, vehicle, bookable and reservation
 * events, and their handlers rebuild Appointments and Instructors from the shared
 * BaseViewModel.CurrentAgenda and its reservation cache. Scrolling the calendar requests a
 * Monday-to-Sunday week only when it is not cached, and App.IsStarted gates both those requests
 * and the refreshes. Dispose clears the cache and removes the six handlers the connect command
 * adds; running the command again without Dispose would attach them a second time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Syncfusion.SfSchedule.XForms;
using FenneMex.Models;
using FenneMex.Utils;
using FenneMex.Pages;
using Xamarin.Forms;
using FenneMex.Views.Popup;
using static FenneMex.Enum.Enum;
using System.Diagnostics.Contracts;
using FenneMex.SettingsService;
using FenneMex.Manager;
using FenneMex.Exceptions;
using FenneMex.AgendaGuide;

namespace FenneMex.ViewModels
{
    /// <summary>
    /// Implements IDisposable so the page can detach it from the CrossAgendaManager singleton;
    /// Dispose empties the shared cache and removes handlers but keeps the agenda object itself.
    /// </summary>
    public class AgendaViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Builds the instructor list and maps persisted ids onto it; one instance per view model,
        /// created in the constructor.
        /// </summary>
        InstructorManager _InstructorManager;
        /// <summary>
        /// Replaces the shared BaseViewModel.CurrentAgenda with a new Agenda built on the calendars
        /// plugin and a fresh LocalSettingsService, not the injected settingsService; the injected
        /// one is the one every other method here reads and writes.
        /// </summary>
        public AgendaViewModel(INavigation navigation, ILocalSettingsService settingsService)
        {
            CurrentAgenda = new Agenda(Plugin.Calendars.CrossCalendars.Current, new LocalSettingsService());
            _InstructorManager = new InstructorManager();

            Navigation = navigation;
            SettingsService = settingsService;

            Title = "Agenda Guide";

            // Gives the appointment and selected-instructor bindings an empty, non-null collection
            // before the first agenda event arrives.
            if (_appointments == null)
            {
                _appointments = new ObservableCollection<ScheduleAppointment>();
            }

            if (_selectedinstructor == null)
            {
                _selectedinstructor = new ObservableCollection<object>();
            }
        }

        /// <summary>
        /// Restores the ids written by SaveCurrentInstructors as space-separated text, e.g. "3 7 "
        /// splits into "3", "7" and ""; the empty token fails TryParse and is skipped, and zero or
        /// negative ids are dropped. Ids are added to the existing set, so repeats collapse in the
        /// HashSet. It runs when the first agenda arrives, before rendering.
        /// </summary>
        void LoadInstructorIDs()
        {
            string strIds = SettingsService.GetString("CurrentInstructorsIdsKey");
            if (!string.IsNullOrEmpty(strIds))
            {
                foreach (string strId in strIds.Split(' '))
                {
                    int id;
                    if (int.TryParse(strId, out id))
                    {
                        if (id > 0)
                        {
                            currentSelectedInstructor.Add(id);
                        }
                    }
                }
            }
        }

        #region Properties
        /// <summary>
        /// Set true when VisibleDatesChanged requests a week, and false once UpdateAgenda runs or
        /// the connect command finds no school configured.
        /// </summary>
        bool _isLoading;
        public const string IsLoadingPropertyName = "IsLoading";
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            set
            {
                _isLoading = value;

                OnPropertyChanged(IsLoadingPropertyName);
            }
        }

        /// <summary>
        /// True when no MultisedeIdKey setting is stored; the agenda is then hidden and no
        /// subscription is made.
        /// </summary>
        bool _noSchoolAvailable;
        public const string NoSchoolAvailablePropertyName = "NoSchoolAvailable";
        public bool NoSchoolAvailable
        {
            get
            {
                return _noSchoolAvailable;
            }

            set
            {
                _noSchoolAvailable = value;

                OnPropertyChanged(NoSchoolAvailablePropertyName);
            }
        }

        /// <summary>
        /// Replaced as a whole by UpdateCurrentInstructors from the id set
        /// currentSelectedInstructor; that id set, not this collection, is what gets persisted.
        /// </summary>
        private ObservableCollection<object> _selectedinstructor;
        public const string SelectedInstructorPropertyName = "SelectedInstructor";
        public ObservableCollection<object> SelectedInstructor
        {
            get
            {
                return _selectedinstructor;
            }

            set
            {
                _selectedinstructor = value;

                OnPropertyChanged(SelectedInstructorPropertyName);
            }
        }

        /// <summary>
        /// Stays null until the first instructor, bookable or agenda event, since the constructor
        /// does not create it.
        /// </summary>
        private ObservableCollection<object> _instructors;

        public const string InstructorsPropertyName = "Instructors";
        public ObservableCollection<object> Instructors
        {
            get
            {
                return _instructors;
            }

            set
            {
                _instructors = value;

                OnPropertyChanged(InstructorsPropertyName);
            }
        }

        /// <summary>
        /// Switches to day view only from week or work-week view and records the previous mode in
        /// _lastScheduleView for ReturnToLastView. It checks the stored CalendarViewKey setting
        /// rather than the ScheduleView property. In any other mode, e.g. already in day view, it
        /// changes nothing and returns false.
        /// </summary>
        internal bool GoToDayView()
        {
            ScheduleView currentScheduleView = (ScheduleView)SettingsService.GetInt("CalendarViewKey");

            if (currentScheduleView == ScheduleView.WeekView ||
                currentScheduleView == ScheduleView.WorkWeekView)
            {
                _lastScheduleView = (int)currentScheduleView;

                ScheduleView = ScheduleView.DayView;
                SettingsService.SetInt("CalendarViewKey", (int)ScheduleView.DayView);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Restores the mode recorded by GoToDayView. While _lastScheduleView is still -1 (no
        /// switch since construction), it only shows an alert pointing the user to the view menu.
        /// The recorded value is not reset, so repeated calls restore the same mode.
        /// </summary>
        internal void ReturnToLastView()
        {
            if (_lastScheduleView == -1)
            {
                // DisplayAlert is not awaited, so the method returns while the alert is still on
                // screen.
                Application.Current.MainPage.DisplayAlert("Informazione", "Nessun cambio vista precedentemente impostato.\n\rUsare il menu 'Vista calendari' in alto a sinistra.", "Ok");
                return;
            }

            ScheduleView = (ScheduleView)_lastScheduleView;
            SettingsService.SetInt("CalendarViewKey", _lastScheduleView);
        }

        private ObservableCollection<ScheduleAppointment> _appointments;

        public const string AppointmentsPropertyName = "Appointments";
        public ObservableCollection<ScheduleAppointment> Appointments
        {
            get
            {
                return _appointments;
            }

            set
            {
                _appointments = value;

                OnPropertyChanged(AppointmentsPropertyName);
            }
        }
      
        /// <summary>
        /// The initial mode comes from AppSettings.PresetCalendar cast to the enum, not from the
        /// CalendarViewKey setting that the other methods write.
        /// </summary>
        private ScheduleView _currentScheduleView = (ScheduleView)AppSettings.PresetCalendar;

        public const string ScheduleViewPropertyName = "ScheduleView";
        public ScheduleView ScheduleView
        {
            get
            {
                return _currentScheduleView;
            }

            set
            {
                _currentScheduleView = value;

                OnPropertyChanged(ScheduleViewPropertyName);
            }
        }

        /// <summary>
        /// Depends on the picker's items being in the same order as the ScheduleView enum values,
        /// since the selected index is cast directly and stored.
        /// </summary>
        public void OnAgendaPickerChanged(object sender)
        {
            int selectedIndex = ((Picker)sender).SelectedIndex;
            ScheduleView = (ScheduleView)selectedIndex;
            SettingsService.SetInt("CalendarViewKey", selectedIndex);
        }

        /// <summary>
        /// Clears the shared reservation cache and sets App.IsStarted to true, which stops
        /// VisibleDatesChanged, InvokeRefresh and Current_OnReservationChanged from fetching or
        /// rebuilding. It then removes the six handlers attached by ExecuteConnectAgendaCommand.
        /// Any exception is swallowed, so PopAgendaPage still pops the page.
        /// </summary>
        public void Dispose()
        {
            try
            {
                BaseViewModel.CurrentAgenda.sCacheReservations.ClearCache();

                App.IsStarted = true;

                CrossAgendaManager.Current.OnAgendaChanged -= Current_OnAgendaChanged;
                CrossAgendaManager.Current.OnInstructorChanged -= Current_OnInstructorChanged;
                CrossAgendaManager.Current.OnVehicleChanged -= Current_OnVehicleChanged;
                CrossAgendaManager.Current.OnBookableChanged -= Current_OnBookableChanged;
                CrossAgendaManager.Current.OnReservationEditChanged -= Current_OnReservationEditChanged;
                CrossAgendaManager.Current.OnReservationChanged -= Current_OnReservationChanged;
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// Disposes before popping so manager events stop reaching this view model once the page
        /// leaves; PopAsync is not awaited.
        /// </summary>
        internal void PopAgendaPage()
        {
            Dispose();
            Application.Current.MainPage.Navigation.PopAsync();
        }

        /// <summary>
        /// Dates visible after the previous scroll; null until the first VisibleDatesChanged call,
        /// which only records them.
        /// </summary>
        private List<DateTime> vistaCorrente;
        /// <summary>
        /// Called when the calendar scrolls; fetches the week now shown unless it is already in the
        /// reservation cache.
        /// </summary>
        internal void VisibleDatesChanged(List<DateTime> visibleDates)
        {
            if (visibleDates == null)
            {
                return;
            }

            // allo startup della pagina, inizializzo la variabile
            if (vistaCorrente == null)
            {
                // The first call fetches nothing, because there is no earlier range to compare the
                // scroll direction against.
                vistaCorrente = visibleDates;
                return;
            }

            // se la nuova vista è posticcipata rispetto alla precedente, la data base per lo spostamento sarà la Domenica della settimana impostata
            // altrimenti, la data base sarà il Lunedì della settimana impostata
            bool bIsPosticipata = visibleDates[0] > vistaCorrente[0];
            vistaCorrente = visibleDates;

            // se la prenotazione si trova nella cache, non eseguo la chiamata ai controller
            DateTime baseDateToSearch;
            if (bIsPosticipata)
            {
                baseDateToSearch = SDateParser.GetDomenicaDellaData(visibleDates[0].Date);
            }
            else
            {
                baseDateToSearch = SDateParser.GetLunediDellaData(visibleDates[0].Date);
            }

            // A cache hit stops here, so scrolling back to a week that is already loaded sends no
            // request.
            if (BaseViewModel.CurrentAgenda.sCacheReservations.IsCached(baseDateToSearch))
            {
                return;
            }
            
            // il controller 'visualizzazione_agenda' vuole accoppiati data inizio e fine che siano Lunedì e Domenica. 
            DateTime firstDay = SDateParser.GetLunediDellaData(baseDateToSearch);
            DateTime endDay = SDateParser.GetDomenicaDellaData(baseDateToSearch);

            // No request is made while App.IsStarted is true, e.g. after Dispose; IsLoading is
            // cleared later by UpdateAgenda when the agenda event comes back.
            if (App.IsStarted == false)
            {
                IsLoading = true;
                CrossAgendaManager.Current.GetAgenda(firstDay, endDay);
            }
        }

        /// <summary>
        /// Set false while no school is configured or while the first agenda is being applied; set
        /// true after each UpdateAgenda or when the agenda event carries no data.
        /// </summary>
        private bool _agendaIsVisible;
        public const string AgendaIsVisiblePropertyName = "AgendaIsVisible";
        public bool AgendaIsVisible
        {
            get
            {
                return _agendaIsVisible;
            }

            set
            {
                _agendaIsVisible = value;

                OnPropertyChanged(AgendaIsVisiblePropertyName);
            }
        }

        /// <summary>
        /// Within this class it is only ever set to false, when the connect command fails.
        /// </summary>
        private bool _isRunning;
        public const string IsRunningPropertyName = "IsRunning";
        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }

            set
            {
                _isRunning = value;

                OnPropertyChanged(IsRunningPropertyName);
            }
        }
        #endregion

        /// <summary>
        /// Finds the tapped appointment's reservation in the shared cache through its RecurrenceId,
        /// which is cast to an IdReservation. It then resolves instructor, candidate and vehicle
        /// from CurrentAgenda and pushes the details page without animation. IsBusy ignores further
        /// taps until the push completes or the error alert is raised.
        /// </summary>
        internal async Task ShowAppointmentDetails(CellTappedEventArgs args)
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            CustomScheduleAppointment customAppointment = (CustomScheduleAppointment)args.Appointment;

            Reservation reservation = BaseViewModel.CurrentAgenda.sCacheReservations.GetReservationById((IdReservation)customAppointment.RecurrenceId);

            if (reservation != null)
            {
                Instructor instructor = BaseViewModel.CurrentAgenda.GetInstructorById(reservation.InstructorId);

                // The candidate is looked up by the appointment's DravofenCandidateId, while
                // instructor and vehicle use the reservation's own ids.
                Bookable candidate = BaseViewModel.CurrentAgenda.GetBookableByIdDravofen(customAppointment.DravofenCandidateId);
                Vehicle veicolo = BaseViewModel.CurrentAgenda.GetVehicleById(reservation.VehicleId);

                AppointmentDetails appointmentDetails = new AppointmentDetails(reservation, candidate, instructor, veicolo);
                await Application.Current.MainPage.Navigation.PushAsync(new AppointmentDetailsPage(appointmentDetails), false);
            }
            else
            {
                DisplayErrorAlert(ErrorShowDetailsReservation);
            }

            IsBusy = false;
        }

        const string ErrorShowDetailsReservation = "Errore nel recupero dettagli per questa prenotazione";

        /// <summary>
        /// Shows the go-to-date popup and waits on its TaskCompletionSource. The taskCompleted flag
        /// makes SetResult run once, since a second SetResult on a completed source throws. The
        /// popup is popped before the chosen date is returned.
        /// </summary>
        internal async Task<DateTime> ShowGoToDate(DateTime starterDate)
        {
            PopupGoToDateView popup = new PopupGoToDateView();
            PopupGoToDatePage<DateTime> popupPage = new PopupGoToDatePage<DateTime>(popup);

            bool taskCompleted = false;
            popup.GoToDateEventHandler += (sender, obj) =>
            {
                if (!taskCompleted)
                {
                    taskCompleted = true;
                    popupPage.PageClosedTaskCompletionSource.SetResult(((PopupGoToDateView)sender).SelectedDate);
                }
            };

            await PushPopupOverNavigationStack(popupPage);

            DateTime result = await popupPage.PageClosedTask;

            await PopPopupFromNavigationStack();

            return result != starterDate ? result : starterDate;
        }

        /// <summary>
        /// Created on first get and then cached, so bindings reuse one Command instance.
        /// </summary>
        Command _connectAgendaCommand;
        public Command ConnectAgendaCommand
        {
            get { return _connectAgendaCommand ?? (_connectAgendaCommand = new Command(() => ExecuteConnectAgendaCommand())); }
        }

        /// <summary>
        /// Without a MultisedeIdKey setting it hides the agenda, ends loading and stops, attaching
        /// nothing. Otherwise the handlers are attached before SubscribeToAgenda, so events raised
        /// by the subscription find them in place.
        /// </summary>
        void ExecuteConnectAgendaCommand()
        {
            try
            {
                string MultisedeId = SettingsService.GetString("MultisedeIdKey");

                NoSchoolAvailable = string.IsNullOrEmpty(MultisedeId);

                if (NoSchoolAvailable)
                {
                    AgendaIsVisible = false;
                    IsLoading = false;
                    return;
                }

                CrossAgendaManager.Current.OnInstructorChanged += Current_OnInstructorChanged;
                CrossAgendaManager.Current.OnVehicleChanged += Current_OnVehicleChanged;
                CrossAgendaManager.Current.OnBookableChanged += Current_OnBookableChanged;
                CrossAgendaManager.Current.OnAgendaChanged += Current_OnAgendaChanged;

                CrossAgendaManager.Current.OnReservationEditChanged += Current_OnReservationEditChanged;
                CrossAgendaManager.Current.OnReservationChanged += Current_OnReservationChanged;

                CrossAgendaManager.Current.SubscribeToAgenda();
            }
            catch (AgendaException e)
            {
                IsRunning = false;
                DisplayErrorAlert(e.Message);
            }
            catch (Exception)
            {
                IsRunning = false;
                DisplayErrorAlert("Qualcosa è andato storto, impossibile visualizzare l'agenda ora.");
            }
        }

        /// <summary>
        /// Ignores the event arguments and rebuilds the view from the shared CurrentAgenda cache,
        /// but only while App.IsStarted is false.
        /// </summary>
        private void Current_OnReservationChanged(object source, Interfaces.ReservationEventArgs eventArgs)
        {
            if (App.IsStarted == false)
            {
                UpdateAgenda();
            }
        }

        /// <summary>
        /// Lets the page force a rebuild from the cached agenda; like the reservation handler, it
        /// does nothing once App.IsStarted is true.
        /// </summary>
        internal void InvokeRefresh()
        {
            if (App.IsStarted == false)
            {
                UpdateAgenda();
            }
        }

        /// <summary>
        /// Null arguments are ignored; otherwise the bookables replace the agenda's set, and
        /// appointments and instructors are rebuilt, since candidate names come from bookables.
        /// </summary>
        private void Current_OnBookableChanged(object source, Interfaces.BookableEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            

            UpdateBookables(e._bookables);
        }

        /// <summary>
        /// Only replaces the agenda's vehicles; appointments are not rebuilt here, so vehicle icons
        /// change at the next rebuild.
        /// </summary>
        private void Current_OnVehicleChanged(object source, Interfaces.VehicleEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            UpdateVehicles(e);
        }

        private void Current_OnInstructorChanged(object source, Interfaces.InstructorEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            UpdateCurrentInstructors(e._instructors);
        }

        /// <summary>
        /// Applies each reservation change in turn. Edit fetches the single reservation, or reloads
        /// the whole cached date range when the cache holds nothing. Delete removes it from the
        /// cache. Sync clears the cache and reloads the range. Undefined and unknown operations are
        /// ignored.
        /// </summary>
        private void Current_OnReservationEditChanged(object source, Interfaces.ReservationEditEventArgs eventArgs)
        {
            if (eventArgs == null || eventArgs._reservationEdit == null)
            {
                return;
            }

            foreach (KeyValuePair<long, ReservationEdit> reservation in eventArgs._reservationEdit)
            {
                switch (reservation.Value.Tipo_Operazione)
                {
                    case ETipoOperazione.Edit:
                        if (BaseViewModel.CurrentAgenda.sCacheReservations.ReservationsCached.Count == 0)
                        {
                            // Su iPhoneX, a volta, sembra che non rilanci l'Agenda, forzo manualmente
                            BaseViewModel.CurrentAgenda.sCacheReservations.ClearReservationCache();
                            CrossAgendaManager.Current.GetAgenda(BaseViewModel.CurrentAgenda.sCacheReservations.StartCacheDate, BaseViewModel.CurrentAgenda.sCacheReservations.EndCacheDate);
                        }
                        else
                        {
                            // Only the first id taken from IdPrenotazione is requested.
                            CrossAgendaManager.Current.GetReservation(reservation.Value.IdPrenotazione.GetFirstIdPrenotazione());
                        }
                        break;

                    case ETipoOperazione.Delete:
                        // RemoveReservation returning false means nothing matched, so an unknown
                        // id causes no rebuild.
                        if (BaseViewModel.CurrentAgenda.sCacheReservations.RemoveReservation(reservation.Value.IdPrenotazione))
                        {
                            UpdateAgenda();
                        }
                        break;

                    case ETipoOperazione.Sync:
                        BaseViewModel.CurrentAgenda.sCacheReservations.ClearReservationCache();
                        CrossAgendaManager.Current.GetAgenda(BaseViewModel.CurrentAgenda.sCacheReservations.StartCacheDate, BaseViewModel.CurrentAgenda.sCacheReservations.EndCacheDate);
                        break;

                    case ETipoOperazione.Undefined:
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// A null argument resets state instead of rendering. The timestamp is set twelve months
        /// back, App.IsStarted is reset to false so scrolling can fetch again, and the agenda is
        /// shown with what it already holds.
        /// </summary>
        private void Current_OnAgendaChanged(object source, Interfaces.AgendaEventArgs e)
        {
            if (e == null)
            {
                App.lastTimestamp = SDateParser.ToMillisecondFrom1900(DateTime.UtcNow.AddMonths(-12));
                App.IsStarted = false;
                AgendaIsVisible = true;
                IsLoading = false;

                return;
            }

            // On the first agenda, the event's agenda becomes the shared CurrentAgenda, and the
            // saved instructor ids are restored before rendering so they are marked selected.
            // Rendering is queued on the main thread, while IsOnStart is cleared right away.
            if (IsOnStart)
            {
                BaseViewModel.CurrentAgenda = e.Agenda;
                AgendaIsVisible = false;

                LoadInstructorIDs();
                Device.BeginInvokeOnMainThread(() =>
                {
                    UpdateAgenda(e);
                });

                IsOnStart = false;
            }
            else
            {
                // Later agendas do not replace CurrentAgenda. Appointments come from e.Agenda, but
                // UpdateAppointments still looks up candidates and vehicles in CurrentAgenda.
                UpdateAgenda(e);
            }
        }

        private void UpdateVehicles(Interfaces.VehicleEventArgs e)
        {
            BaseViewModel.CurrentAgenda.Vehicles = e._vehicle;
        }

        private void UpdateBookables(SortedList<int, Bookable> bookables)
        {
            BaseViewModel.CurrentAgenda.Bookables = bookables;

            UpdateAppointments(BaseViewModel.CurrentAgenda);
            UpdateCurrentInstructors(BaseViewModel.CurrentAgenda.Instructors);
        }

        /// <summary>
        /// Rebuilds the instructor list, then maps the persisted id set onto the new list so the
        /// selection survives every rebuild.
        /// </summary>
        private void UpdateCurrentInstructors(SortedList<int, SyncFusionInstructor> instructors)
        {
            Instructors = _InstructorManager.BuildCurrentInstructors(instructors);

            // update percentuale guide istruttore
            OnPropertyChanged(InstructorsPropertyName);

            if (currentSelectedInstructor != null)
            {
                SelectedInstructor = _InstructorManager.UpdateSelectedInstructor(Instructors, currentSelectedInstructor);
            }
        }

        /// <summary>
        /// Rebuilds from the shared CurrentAgenda and ends the loading state; unlike the overload
        /// that takes event arguments, it leaves App.IsStarted unchanged.
        /// </summary>
        private async Task UpdateAgenda()
        {
            UpdateAppointments(BaseViewModel.CurrentAgenda);
            UpdateCurrentInstructors(BaseViewModel.CurrentAgenda.Instructors);

            AgendaIsVisible = true;
            IsLoading = false;
        }

        /// <summary>
        /// Renders the agenda carried by the event and sets App.IsStarted to false, which turns
        /// week fetching on scroll and reservation refreshes back on.
        /// </summary>
        async Task UpdateAgenda(Interfaces.AgendaEventArgs e)
        {
            UpdateAppointments(e.Agenda);
            UpdateCurrentInstructors(e.Agenda.Instructors);

            AgendaIsVisible = true;
            IsLoading = false;
            App.IsStarted = false;
        }

        /// <summary>
        /// Builds a new collection and assigns it in one step, so Appointments raises one change
        /// rather than one per item. When the agenda or its cached list is null, Appointments keeps
        /// its previous contents.
        /// </summary>
        private void UpdateAppointments(Agenda agenda)
        {
            ObservableCollection<ScheduleAppointment> appointmentCollection = new ObservableCollection<ScheduleAppointment>();

            if (agenda != null &&
                (agenda.sCacheReservations.ReservationsCached != null))
            {
                foreach (Reservation reservation in agenda.sCacheReservations.ReservationsCached)
                {
                    Bookable candidate = BaseViewModel.CurrentAgenda.GetBookableByIdDravofen(reservation.DravofenCandidateId);

                    string candidateName = candidate == null ? "" : candidate.GetSurnameName();
                    // A reservation without a matching candidate gets an empty name and icon index
                    // -1, and its vehicle is not looked up; otherwise the icon is the IndicePng of
                    // the reservation's vehicle.
                    int candidateIconIndex = candidate == null ? -1 : BaseViewModel.CurrentAgenda.GetVehicleById(reservation.VehicleId).IndicePng;
                    CustomScheduleAppointment customApp = reservation.AsScheduleAppointment(candidateName, candidateIconIndex);
                    appointmentCollection.Add(customApp);
                }

                Appointments = appointmentCollection;
            }
        }

        /// <summary>
        /// The persisted selection of instructor ids: filled from settings on the first agenda,
        /// edited by CheckInstructorItem and saved by SaveCurrentInstructors.
        /// </summary>
        public HashSet<int> currentSelectedInstructor = new HashSet<int>();

        /// <summary>
        /// -1 means no view switch has been recorded; otherwise it holds the int ScheduleView value
        /// saved by GoToDayView.
        /// </summary>
        internal int _lastScheduleView = -1;

        /// <summary>
        /// Adds or removes the instructor id found for the tapped item, then persists the whole
        /// set; when no id is found (-1) the set is unchanged but still saved.
        /// </summary>
        public void CheckInstructorItem(ICollection collection, EInstructorsType eInstructor)
        {
            int instructorId = _InstructorManager.GetInstructorItem(collection);

            if (instructorId != -1)
            {
                // Any type other than New removes the id; removing an id that is absent leaves the
                // set as it was.
                if (eInstructor == EInstructorsType.New)
                {
                    currentSelectedInstructor.Add(instructorId);
                }
                else
                {
                    currentSelectedInstructor.Remove(instructorId);
                }
            }

            SaveCurrentInstructors();

        }
        /// <summary>
        /// Writes each id followed by a space, e.g. {3, 7} becomes "3 7 " in HashSet enumeration
        /// order. An empty set stores no ids, and LoadInstructorIDs then restores none.
        /// </summary>
        void SaveCurrentInstructors()
        {
            string value = "";
            if (currentSelectedInstructor.Count > 0)
            {
                foreach (int instructorId in currentSelectedInstructor)
                {
                    value += instructorId.ToString() + " ";
                }
            }

            SettingsService.SetString("CurrentInstructorsIdsKey", value);
        }
    }
}
