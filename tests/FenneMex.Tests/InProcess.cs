using System;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace FenneMex.Tests
{
    /// <summary>
    /// Starts Xamarin.Forms in the test process once, as MainActivity does (Forms.Init on the UI thread), for the tests
    /// that drive the app's managers and view models directly against the Harness's services and the in-memory cloud.
    /// </summary>
    public static class InProcess
    {
        static readonly UiThread Ui = Start();

        static UiThread Start()
        {
            GC.KeepAlive(Harness.BaseUrl);
            UiThread ui = UiThread.Start("app");
            ui.UnhandledException += e => Console.Error.WriteLine("The app crashed: " + e);
            ui.Invoke(() => Forms.Init(new Activity(), null));
            return ui;
        }

        /// <summary>Runs the action on the UI thread, then waits until the app is idle.</summary>
        public static void Run(Action action)
        {
            Ui.Invoke(action);
            Ui.WaitForIdle(TimeSpan.FromMilliseconds(60), TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(30));
        }
    }
}
