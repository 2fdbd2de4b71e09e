namespace FenneMex.Analytics
{
    /// <summary>
    /// Logs the app's custom events through the platform analytics service.
    /// </summary>
    public static class SAnalytics
    {
        public static void LogCustomEvent(string eventName)
        {
            App.AnalyticsEvent.LogCustomEvent(eventName);
        }
    }
}
