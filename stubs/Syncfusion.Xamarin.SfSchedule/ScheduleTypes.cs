// Stands in for Syncfusion.SfSchedule.XForms' data, settings and event-argument types (Syncfusion.Xamarin.SfSchedule):
// ScheduleView, ScheduleAppointment, ScheduleResource, the view and resource settings, and the schedule's event args.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfSchedule.XForms
{
    /// <summary>
    /// Syncfusion's ScheduleView also has TimelineView, which this stub lacks.
    /// </summary>
    public enum ScheduleView
    {
        DayView,
        WeekView,
        WorkWeekView,
        MonthView
    }

    public enum SelectionMode
    {
        Single,
        Multiple
    }

    /// <summary>
    /// Syncfusion's appointment also has IsAllDay and RecurrenceRule, among other members. None
    /// exist here, so an appointment is only its own start and end.
    /// </summary>
    public class ScheduleAppointment
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Subject { get; set; }
        public string Notes { get; set; }
        public Color Color { get; set; }
        public object RecurrenceId { get; set; }
        public ObservableCollection<object> ResourceIds { get; set; }
    }

    public class ScheduleResource
    {
        public object Id { get; set; }
        public string Name { get; set; }
        public Color Color { get; set; }
    }

    public class ResourceViewSettings
    {
        public SelectionMode SelectionMode { get; set; }
        public int VisibleResourceCount { get; set; }
    }

    public class DayLabelSettings
    {
        public string TimeFormat { get; set; }
    }

    public class DayViewSettings
    {
        public Color TimeSlotBorderColor { get; set; }
        public DayLabelSettings DayLabelSettings { get; set; }
    }

    public class WeekLabelSettings
    {
        public string TimeFormat { get; set; }
    }

    public class WeekViewSettings
    {
        public Color TimeSlotBorderColor { get; set; }
        public WeekLabelSettings WeekLabelSettings { get; set; }
    }

    public class WorkWeekLabelSettings
    {
        public string TimeFormat { get; set; }
    }

    public class WorkWeekViewSettings
    {
        public Color TimeSlotBorderColor { get; set; }
        public WorkWeekLabelSettings WorkWeekLabelSettings { get; set; }
    }

    public class CellTappedEventArgs : EventArgs
    {
        public object Appointment { get; set; }
    }

    public class ViewHeaderTappedEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    public class AppointmentLoadedEventArgs : EventArgs
    {
        public object appointment { get; set; }
        public View view { get; set; }
    }

    public class VisibleDatesChangedEventArgs : EventArgs
    {
        public List<DateTime> visibleDates { get; set; }
    }
}
