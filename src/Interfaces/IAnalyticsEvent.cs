/*
 * Defines a contract for logging a named custom analytics event, with an optional parameter name.
 */
namespace FenneMex.Interfaces
{
    public interface IAnalyticsEvent
    {
        void LogCustomEvent(string EventName, string paramName = "");
    }
}
