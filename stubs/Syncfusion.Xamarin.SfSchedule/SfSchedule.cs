// Stands in for Syncfusion.SfSchedule.XForms.SfSchedule (Syncfusion.Xamarin.SfSchedule): computes the dates its view
// shows around the current date, shows the DataSource appointments of those dates (only those of the selected
// resources when the resource view is on and some are selected) and raises the control's events; the host draws it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfSchedule.XForms
{
    public class SfSchedule : View
    {
        public static readonly BindableProperty ScheduleViewProperty =
            BindableProperty.Create(nameof(ScheduleView), typeof(ScheduleView), typeof(SfSchedule), ScheduleView.DayView,
                propertyChanged: (b, o, n) => ((SfSchedule)b).ShowDate(((SfSchedule)b)._currentDate));

        public static readonly BindableProperty DataSourceProperty =
            BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfSchedule), null,
                propertyChanged: (b, o, n) => ((SfSchedule)b).Follow(o, n));

        public static readonly BindableProperty SelectedResourcesProperty =
            BindableProperty.Create(nameof(SelectedResources), typeof(ObservableCollection<object>), typeof(SfSchedule), null,
                propertyChanged: (b, o, n) => ((SfSchedule)b).Follow(o, n));

        /// <summary>
        /// Nothing in this stub reads ScheduleResources. Syncfusion lists these resources in its
        /// resource view when ShowResourceView is true.
        /// </summary>
        public static readonly BindableProperty ScheduleResourcesProperty =
            BindableProperty.Create(nameof(ScheduleResources), typeof(ObservableCollection<object>), typeof(SfSchedule), null);

        DateTime _currentDate = DateTime.Today;
        int _firstDayOfWeek = 1;
        List<DateTime> _visibleDates;
        List<ScheduleAppointment> _visibleAppointments = new List<ScheduleAppointment>();
        readonly Dictionary<ScheduleAppointment, View> _appointmentViews = new Dictionary<ScheduleAppointment, View>();
        bool _loaded, _suspended, _updatePending;

        public SfSchedule()
        {
            _visibleDates = DatesAround(_currentDate);
        }

        public event EventHandler<CellTappedEventArgs> CellDoubleTapped;
        public event EventHandler<ViewHeaderTappedEventArgs> ViewHeaderTapped;
        public event EventHandler<AppointmentLoadedEventArgs> OnAppointmentLoadedEvent;
        public event EventHandler<VisibleDatesChangedEventArgs> VisibleDatesChangedEvent;

        public ScheduleView ScheduleView
        {
            get { return (ScheduleView)GetValue(ScheduleViewProperty); }
            set { SetValue(ScheduleViewProperty, value); }
        }

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public ObservableCollection<object> SelectedResources
        {
            get { return (ObservableCollection<object>)GetValue(SelectedResourcesProperty); }
            set { SetValue(SelectedResourcesProperty, value); }
        }

        public ObservableCollection<object> ScheduleResources
        {
            get { return (ObservableCollection<object>)GetValue(ScheduleResourcesProperty); }
            set { SetValue(ScheduleResourcesProperty, value); }
        }

        public bool ShowResourceView { get; set; }

        /// <summary>
        /// This is only stored. Syncfusion formats the view's day and month names with this locale.
        /// </summary>
        public string Locale { get; set; }

        /// <summary>1 = Sunday ... 7 = Saturday.</summary>
        public int FirstDayOfWeek
        {
            get { return _firstDayOfWeek; }
            set
            {
                _firstDayOfWeek = value;
                ShowDate(_currentDate);
            }
        }

        public int ResourceViewHeight { get; set; } = 100;

        /// <summary>
        /// Like ResourceViewHeight and the view settings, this is only stored. Nothing in this stub
        /// lays out time slots, which Syncfusion sizes by this height.
        /// </summary>
        public double TimeIntervalHeight { get; set; } = 50;

        public ResourceViewSettings ResourceViewSettings { get; set; } = new ResourceViewSettings();

        public DayViewSettings DayViewSettings { get; set; } = new DayViewSettings();

        public WeekViewSettings WeekViewSettings { get; set; } = new WeekViewSettings();

        public WorkWeekViewSettings WorkWeekViewSettings { get; set; } = new WorkWeekViewSettings();

        public void NavigateTo(DateTime date)
        {
            ShowDate(date);
        }

        public void SuspendAppointmentUpdate()
        {
            _suspended = true;
        }

        public void ResumeAppointmentUpdate()
        {
            _suspended = false;
            if (_updatePending)
            {
                LoadAppointments();
            }
        }

        #region host side
        /// <summary>host side: the dates the current view shows.</summary>
        public List<DateTime> VisibleDates => new List<DateTime>(_visibleDates);

        /// <summary>host side: the appointments on screen, by start time.</summary>
        public IReadOnlyList<ScheduleAppointment> VisibleAppointments => _visibleAppointments;

        /// <summary>host side: the view the app gave an appointment on screen in OnAppointmentLoadedEvent, or null.</summary>
        public View AppointmentView(ScheduleAppointment appointment)
        {
            View view;
            return _appointmentViews.TryGetValue(appointment, out view) ? view : null;
        }

        /// <summary>host side: the user double-taps an appointment.</summary>
        public void RaiseCellDoubleTapped(ScheduleAppointment appointment)
        {
            CellDoubleTapped?.Invoke(this, new CellTappedEventArgs { Appointment = appointment });
        }

        /// <summary>host side: the user taps the header of a day.</summary>
        public void RaiseViewHeaderTapped(DateTime date)
        {
            ViewHeaderTapped?.Invoke(this, new ViewHeaderTappedEventArgs { DateTime = date });
        }

        /// <summary>host side: the user swipes the view to the one showing this date.</summary>
        public void MoveTo(DateTime date)
        {
            ShowDate(date);
        }

        /// <summary>host side: the user taps a resource in the resource view, selecting or deselecting it.</summary>
        public void ToggleResource(object resource)
        {
            ObservableCollection<object> selected = SelectedResources;
            if (selected == null)
            {
                SelectedResources = new ObservableCollection<object> { resource };
                return;
            }
            if (selected.Contains(resource))
            {
                selected.Remove(resource);
                return;
            }
            if (ResourceViewSettings != null && ResourceViewSettings.SelectionMode == SelectionMode.Single)
            {
                foreach (object other in selected.ToList())
                {
                    selected.Remove(other);
                }
            }
            selected.Add(resource);
        }
        #endregion

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The control loads once it is in the page's tree, which is when it inherits the page's binding context.
            if (BindingContext != null)
            {
                Load();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
            {
                Load();
            }
        }

        void Load()
        {
            if (_loaded)
            {
                return;
            }
            _loaded = true;
            _updatePending = true;
            VisibleDatesChangedEvent?.Invoke(this, new VisibleDatesChangedEventArgs { visibleDates = VisibleDates });
            if (_updatePending && !_suspended)
            {
                LoadAppointments();
            }
        }

        void ShowDate(DateTime date)
        {
            _currentDate = date.Date;
            List<DateTime> dates = DatesAround(_currentDate);
            if (dates.SequenceEqual(_visibleDates))
            {
                return;
            }
            _visibleDates = dates;
            if (!_loaded)
            {
                return;
            }
            _updatePending = true;
            VisibleDatesChangedEvent?.Invoke(this, new VisibleDatesChangedEventArgs { visibleDates = VisibleDates });
            if (_updatePending && !_suspended)
            {
                LoadAppointments();
            }
        }

        List<DateTime> DatesAround(DateTime date)
        {
            int firstDay = ((FirstDayOfWeek - 1) % 7 + 7) % 7;
            switch (ScheduleView)
            {
                case ScheduleView.DayView:
                    return new List<DateTime> { date };
                case ScheduleView.WeekView:
                    return Enumerable.Range(0, 7).Select(i => WeekStart(date, firstDay).AddDays(i)).ToList();
                case ScheduleView.WorkWeekView:
                    return Enumerable.Range(0, 7).Select(i => WeekStart(date, firstDay).AddDays(i))
                        .Where(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday).ToList();
                default:
                    DateTime monthStart = WeekStart(new DateTime(date.Year, date.Month, 1), firstDay);
                    return Enumerable.Range(0, 42).Select(i => monthStart.AddDays(i)).ToList();
            }
        }

        static DateTime WeekStart(DateTime date, int firstDay)
        {
            return date.AddDays(-(((int)date.DayOfWeek - firstDay + 7) % 7));
        }

        void Follow(object oldCollection, object newCollection)
        {
            if (oldCollection is INotifyCollectionChanged oldNotifier)
            {
                oldNotifier.CollectionChanged -= Collection_CollectionChanged;
            }
            if (newCollection is INotifyCollectionChanged newNotifier)
            {
                newNotifier.CollectionChanged += Collection_CollectionChanged;
            }
            RequestAppointmentUpdate();
        }

        void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RequestAppointmentUpdate();
        }

        void RequestAppointmentUpdate()
        {
            if (!_loaded)
            {
                return;
            }
            _updatePending = true;
            if (!_suspended)
            {
                LoadAppointments();
            }
        }

        void LoadAppointments()
        {
            _updatePending = false;
            _visibleAppointments = AppointmentsOnScreen();
            _appointmentViews.Clear();
            foreach (ScheduleAppointment appointment in _visibleAppointments)
            {
                var args = new AppointmentLoadedEventArgs { appointment = appointment };
                OnAppointmentLoadedEvent?.Invoke(this, args);
                if (args.view != null)
                {
                    _appointmentViews[appointment] = args.view;
                }
            }
        }

        List<ScheduleAppointment> AppointmentsOnScreen()
        {
            if (DataSource == null)
            {
                return new List<ScheduleAppointment>();
            }
            List<object> resourceIds = null;
            if (ShowResourceView && SelectedResources != null && SelectedResources.Count > 0)
            {
                resourceIds = SelectedResources.Select(r => r is ScheduleResource resource ? resource.Id : r).ToList();
            }
            // Items that are not ScheduleAppointment are skipped. Syncfusion can also show custom
            // objects mapped through AppointmentMapping.
            return DataSource.OfType<ScheduleAppointment>()
                .Where(a => _visibleDates.Any(d => IsOnDate(a, d)))
                .Where(a => resourceIds == null || (a.ResourceIds != null && a.ResourceIds.Any(id => resourceIds.Any(r => Equals(r, id)))))
                .OrderBy(a => a.StartTime)
                .ToList();
        }

        static bool IsOnDate(ScheduleAppointment appointment, DateTime date)
        {
            DateTime dayEnd = date.AddDays(1);
            return appointment.StartTime < dayEnd && (appointment.EndTime > date || appointment.StartTime >= date);
        }
    }
}
