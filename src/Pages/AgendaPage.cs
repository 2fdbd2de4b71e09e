/*
 * Builds the instructor agenda screen in code: a navigation drawer whose content is a grid with a
 * header row and a scrollable schedule, plus a drawer holding a view picker. The page first shows
 * a loading layout and runs ConnectAgendaCommand. After that, the view model's property changes
 * decide what Content shows: the drawer once AgendaIsVisible changes, or a retry layout when
 * IsRunning turns false, whose button restarts the same sequence. Schedule events (visible dates,
 * header taps, double taps, selected instructors) go to the view model. The header buttons toggle
 * the picker drawer, toggle the instructors row and open a go-to-date dialog.
 */
using System;
using System.Collections.Specialized;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using FenneMex.SettingsService;
using FenneMex.Utils;
using FenneMex.Models;
using FenneMex.ViewModels;
using FenneMex.Views;
using FenneMex.Views.Drawer;
using FenneMex.Enum;

namespace FenneMex.Pages
{
    public class AgendaPage : BasePage
    {
        private SfNavigationDrawer agendaNavigationDrawer;
        private CalendarDrawerSettings calendarDrawer;
        /// <summary>
        /// The schedule control. Its view, selected resources, appointments and resources are bound
        /// to the view model, and its events are routed to the handlers below.
        /// </summary>
        SAgendaIstruttore AgendaIstruttore;
        /// <summary>
        /// Height to restore when the instructors row is shown again; taken from the control at
        /// construction and recomputed on orientation changes.
        /// </summary>
        private int _heightResourceView;
        /// <summary>
        /// Kept as a field so OrientationChanged can update its padding.
        /// </summary>
        Grid mainContent;

        /// <summary>
        /// Null whenever BindingContext is not an AgendaViewModel; the constructor sets
        /// BindingContext first, so every later use relies on it.
        /// </summary>
        private AgendaViewModel ViewModel => BindingContext as AgendaViewModel;

        public AgendaPage()
		{
            {
                //Navigation Bar hidden
                NavigationPage.SetHasNavigationBar(this, false);

                //Binding Context binded to the View
                BindingContext = new AgendaViewModel(Navigation, new LocalSettingsService());

                agendaNavigationDrawer = new SfNavigationDrawer();

                Title = "Agenda istruttore";

                BackgroundColor = Color.White;

                //Initializing drawers
                calendarDrawer = new CalendarDrawerSettings(ViewModel.SettingsService.GetInt("CalendarViewKey"));

                //sets user current viewmode in the calendarDrawer
                calendarDrawer.agendaPicker.SelectedIndexChanged += AgendaPicker_SelectedIndexChanged;

                //Image Close of the agenda picker
                calendarDrawer.closeImage.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() => CloseImage_Clicked())
                });

                //Set the defatult drawers
                agendaNavigationDrawer.DefaultDrawerSettings = calendarDrawer;

                // iOS gets 30 units of top padding, other platforms none.
                mainContent = new Grid()
                {
                    Padding = new Thickness(0, Device.RuntimePlatform == "iOS" ? 30 : 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White
                };

                // Row 0 sizes to the header; row 1 takes all remaining height for the schedule.
                RowDefinition row0Definition = new RowDefinition { Height = GridLength.Auto };
                RowDefinition row1Definition = new RowDefinition { Height = GridLength.Star };
                mainContent.RowDefinitions.Add(row0Definition);
                mainContent.RowDefinitions.Add(row1Definition);

                var layout = new FlexLayout
                {
                    Wrap = FlexWrap.Wrap,
                    JustifyContent = FlexJustify.SpaceAround,
                    BackgroundColor = Color.White,
                    Padding = new Thickness(3, 0)
                };

                var errorLabel = new Label
                {
                    Text = "Errore nel download dell'agenda." + "\r\nRiprovare più tardi.",
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = SColor.Black,
                };

                // Visible only while the view model's NoSchoolAvailable is true.
                errorLabel.SetBinding(IsVisibleProperty, nameof(ViewModel.NoSchoolAvailable));

                layout.Children.Add(errorLabel);

                // The control is built for the orientation known at construction;
                // TimeIntervalHeight is 45 on iOS and 90 elsewhere.
                AgendaIstruttore = new SAgendaIstruttore(currentOrientationValue)
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TimeIntervalHeight = Device.RuntimePlatform == "iOS" ? 45 : 90
                };

                // Semi-transparent gray overlay with a spinner, shown or hidden by IsLoading in
                // the property handler below.
                var loadingLayout = new StackLayout
                {
                    BackgroundColor = Color.LightGray,
                    Opacity = 0.7,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                {
                    new SActivityIndicator
                    {
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        IsRunning = true,
                        IsEnabled = true,
                    }
                }
                };

                AgendaIstruttore.CellDoubleTapped += SfSchedule_CellDoubleTapped;
                AgendaIstruttore.ViewHeaderTapped += AgendaIstruttore_ViewHeaderTapped;
                // Captured before any toggle so ShowHideInstructors_Clicked has a height to
                // restore after hiding the row.
                _heightResourceView = AgendaIstruttore.ResourceViewHeight;
                AgendaIstruttore.SetBinding(SfSchedule.ScheduleViewProperty, nameof(ViewModel.ScheduleView));
                // Two-way, so selections made on the control reach SelectedInstructor.
                AgendaIstruttore.SetBinding(SfSchedule.SelectedResourcesProperty, nameof(ViewModel.SelectedInstructor), BindingMode.TwoWay);
                AgendaIstruttore.SetBinding(SfSchedule.DataSourceProperty, nameof(ViewModel.Appointments), BindingMode.TwoWay);
                AgendaIstruttore.SetBinding(SfSchedule.ScheduleResourcesProperty, nameof(ViewModel.Instructors), BindingMode.TwoWay);
                AgendaIstruttore.OnAppointmentLoadedEvent += AgendaIstruttore_OnAppointmentLoadedEvent;
                AgendaIstruttore.VisibleDatesChangedEvent += AgendaIstruttore_VisibleDatesChangedEvent;
                layout.Children.Add(AgendaIstruttore);

                // One handler for all view model changes; it swaps Content between the loading,
                // agenda and retry layouts and keeps the overlay and the selected instructors in
                // step.
                this.ViewModel.PropertyChanged += (s, e) =>
                {

                    if (e.PropertyName == nameof(this.ViewModel.AgendaIsVisible))
                    {
                        // Fills the page when the agenda is shown, otherwise centers the content,
                        // which leaves the error label in the middle.
                        layout.VerticalOptions = this.ViewModel.AgendaIsVisible ? LayoutOptions.FillAndExpand : LayoutOptions.CenterAndExpand;
                        // Replaces the loading layout set at the end of the constructor; this runs
                        // on any change of AgendaIsVisible, true or false.
                        Content = agendaNavigationDrawer;
                    }
                    if (e.PropertyName == nameof(this.ViewModel.IsLoading))
                    {
                       loadingLayout.IsVisible = this.ViewModel.IsLoading;
                    }

                    // It sits outside any name check, so it runs on every property change: the
                    // collection handler is removed first, and stays attached once.
                    AgendaIstruttore.SelectedResources = this.ViewModel.SelectedInstructor;
                    AgendaIstruttore.SelectedResources.CollectionChanged -= SelectedResources_CollectionChanged;
                    AgendaIstruttore.SelectedResources.CollectionChanged += SelectedResources_CollectionChanged;

                    // Only a change of IsRunning to false shows the retry layout; a fresh
                    // RetryLayout and button handler are created each time.
                    if (e.PropertyName == nameof(this.ViewModel.IsRunning) && !this.ViewModel.IsRunning)
                    {
                        var retryLayout = new RetryLayout();
                        Content = retryLayout;
                        retryLayout.buttonRetry.Clicked += SfButtonRetry_Clicked;
                    }
                };

                // Wraps the flex layout so a tall schedule can scroll.
                var scrollView = new ScrollView
                {
                    Content = layout
                };

                var drawerMainPageHeader = new DrawerMainPageHeader();

                //Back button to Home Page
                drawerMainPageHeader.backButton.Clicked += (s, e) => ViewModel.PopAgendaPage();

                drawerMainPageHeader.ShowHideAgendaSelector.Clicked += ShowHideAgendaSelector_Clicked;

                drawerMainPageHeader.ShowHideInstructors.Clicked += ShowHideInstructors_Clicked;

                //Assigns the date to all the calendar
                drawerMainPageHeader.GoToDate.Clicked += ShowGoToDate_Clicked;

                // Header in row 0; the scroll view and the loading overlay share row 1, and the
                // overlay, added last, is drawn above the schedule.
                mainContent.Children.Add(drawerMainPageHeader, 0, 0);
                mainContent.Children.Add(scrollView, 0, 1);
                mainContent.Children.Add(loadingLayout, 0, 1);

                //Content View of Navigation Drawer Header
                agendaNavigationDrawer.ContentView = mainContent;

                BackgroundColor = Color.White;

                // The drawer built above is not shown yet: the page starts on the loading layout,
                // and the AgendaIsVisible change swaps in agendaNavigationDrawer.
                Content = LoadingLayout("Sincronizzazione in corso...");

                //Viene caricata l'agenda istruttore
                ViewModel.ConnectAgendaCommand.Execute(null);
            }
        }
        
        /// <summary>
        /// Config.StarterDateTime is passed to the dialog and also used to tell whether a new date
        /// was chosen. Only a result that differs from it moves the schedule.
        /// </summary>
        private async void ShowGoToDate_Clicked(object sender, EventArgs e)
        {
            var storeDate = Config.StarterDateTime;

            var final = await ViewModel.ShowGoToDate(storeDate);
            if (final != storeDate)
            {
                AgendaIstruttore.NavigateTo(final);
            }
        }

        void CloseImage_Clicked()
        {
            ToggleAgendaSelectorDrawer();
        }

        void ToggleAgendaSelectorDrawer()
        {
            agendaNavigationDrawer.ToggleDrawer();
        }

		/// <summary>
		/// Returning true consumes the hardware back button, so the page stays; the header's back
		/// button, which calls PopAgendaPage, is the way out.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			return true;
		}

        /// <summary>
        /// Puts back the loading layout and runs the connect command again, the same steps the
        /// constructor ends with, so the view model's property changes again decide what follows.
        /// </summary>
        void SfButtonRetry_Clicked(object sender, EventArgs e)
        {
            //Remove retryLayout
            Content = LoadingLayout("Sincronizzazione in corso...");
            ViewModel.ConnectAgendaCommand.Execute(null);
        }

        /// <summary>
        /// Month view is skipped, so the view model hears only non-month range changes. The
        /// control's appointment updates are suspended before the call and resumed after it.
        /// </summary>
        void AgendaIstruttore_VisibleDatesChangedEvent(object sender, VisibleDatesChangedEventArgs e)
        {
            AgendaIstruttore.SuspendAppointmentUpdate();
            if (AgendaIstruttore.ScheduleView != ScheduleView.MonthView)
            {
                ViewModel.VisibleDatesChanged(e.visibleDates);
            }
            AgendaIstruttore.ResumeAppointmentUpdate();
        }

        /// <summary>
        /// Tapping a day header either opens that day or returns to the previous view, depending on
        /// what GoToDayView returns. The target keeps the tapped date but takes the current time of
        /// day: a tap at 14:30:05 gives that day at 14:30:05.
        /// </summary>
        void AgendaIstruttore_ViewHeaderTapped(object sender, ViewHeaderTappedEventArgs e)
        {
            if (ViewModel.GoToDayView())
            {
                var now = DateTime.Now;
                var target = new DateTime(e.DateTime.Year, e.DateTime.Month, e.DateTime.Day, now.Hour, now.Minute, now.Second);
                AgendaIstruttore.NavigateTo(target);
            }
            else
            {
                ViewModel.ReturnToLastView();
            }
        }

        /// <summary>
        /// Supplies a custom view for each appointment. A null appointment keeps the default view,
        /// and any appointment that is not a CustomScheduleAppointment makes the cast throw
        /// InvalidCastException.
        /// </summary>
        void AgendaIstruttore_OnAppointmentLoadedEvent(object sender, AppointmentLoadedEventArgs args)
        {
            if (args.appointment == null)
                return;

            args.view = new DayAppointmentLayout((CustomScheduleAppointment)args.appointment, AgendaIstruttore.ScheduleView);
        }

        /// <summary>
        /// Double taps on empty cells are ignored; only a cell holding an appointment opens its
        /// details.
        /// </summary>
        async void SfSchedule_CellDoubleTapped(object sender, CellTappedEventArgs e)
        {
            if (e.Appointment != null)
            {
                await ViewModel.ShowAppointmentDetails(e);
            }
        }

        /// <summary>
        /// Hands the picker itself, not its index, to the view model.
        /// </summary>
        void AgendaPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            ViewModel.OnAgendaPickerChanged(sender);
        }

        /// <summary>
        /// Syncs the picker to the current view before opening it. This relies on the picker's item
        /// order matching the ScheduleView enum values. Setting a different index raises
        /// SelectedIndexChanged, which reaches OnAgendaPickerChanged.
        /// </summary>
        void ShowHideAgendaSelector_Clicked(object sender, EventArgs e)
        {
            calendarDrawer.agendaPicker.SelectedIndex = (int)AgendaIstruttore.ScheduleView;
            ToggleAgendaSelectorDrawer();
        }

        void ShowHideInstructors_Clicked(object sender, EventArgs e)
        {
            // Toggles between hidden (0) and the stored height: with a stored 120, 120 becomes 0
            // and 0 becomes 120.
            AgendaIstruttore.ResourceViewHeight = (AgendaIstruttore.ResourceViewHeight == 0) ? _heightResourceView : 0;
        }

        /// <summary>
        /// Added instructors are reported as New and removed ones as Old; a replace carries both
        /// lists, so both calls run.
        /// </summary>
        void SelectedResources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            { 
                ViewModel.CheckInstructorItem(e.NewItems, Enum.Enum.EInstructorsType.New);
            }
            if (e.OldItems != null)
            {
                ViewModel.CheckInstructorItem(e.OldItems, Enum.Enum.EInstructorsType.Old);
            }
        }

        /// <summary>
        /// On rotation the stored height is recomputed for the new orientation but applied only if
        /// the row is showing. A hidden row stays hidden and reappears at the new height when
        /// toggled.
        /// </summary>
        protected override void OrientationChanged(Enum.Enum.EOrientationValue newOrientation)
        {
            base.OrientationChanged(newOrientation);
            currentOrientationValue = newOrientation;
            mainContent.Padding = orientationTabBarPadding();

            _heightResourceView = AgendaIstruttore.GetResourceViewHeightByDeviceResolution(currentOrientationValue);
            if (AgendaIstruttore.ResourceViewHeight != 0)
            {
                AgendaIstruttore.ResourceViewHeight = _heightResourceView;
            }
        }
    }
}
