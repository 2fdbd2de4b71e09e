// Stands in for the analytics service of the Android app: each custom event is printed on the console.
using System;
using FenneMex.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(FenneMex.Droid.Analytics.AnalyticsEvent))]
namespace FenneMex.Droid.Analytics
{
    public class AnalyticsEvent : IAnalyticsEvent
    {
        public void LogCustomEvent(string EventName, string paramName = "")
        {
            Console.WriteLine("analytics: " + EventName + (string.IsNullOrEmpty(paramName) ? string.Empty : " " + paramName));
        }
    }
}
