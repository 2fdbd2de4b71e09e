// Stand-in for CClarke.Plugin.Calendars (CrossCalendars): the app only passes the instance around.
namespace Plugin.Calendars.Abstractions
{
    public interface ICalendars
    {
    }
}

namespace Plugin.Calendars
{
    using Plugin.Calendars.Abstractions;

    public static class CrossCalendars
    {
        public static ICalendars Current { get; } = new CalendarsImplementation();

        sealed class CalendarsImplementation : ICalendars
        {
        }
    }
}
