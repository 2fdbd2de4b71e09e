// Stand-in for Mono.Android's Android.App, Android.Content(.Res/.PM), Android.OS, Android.Util and Android.Runtime
// types the app and the Forms platform stand-in use: contexts, the activity and its window, display metrics.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        readonly Resources _resources = new Resources();

        public virtual Resources Resources => _resources;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        SensorLandscape = 6,
        ReverseLandscape = 8,
        UserLandscape = 11
    }
}

namespace Android.Util
{
    /// <summary>Screen size and densities; starts as DisplayMetrics.setToDefaults(), the host sets the device's.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }

        public float Density { get; set; } = 1f;

        public float ScaledDensity { get; set; } = 1f;
    }

    public enum ComplexUnitType
    {
        Dip = 1,
        Sp = 2
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Runtime
{
    [System.AttributeUsage(System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : System.Attribute
    {
    }
}

namespace Android.App
{
    public class Application : Context
    {
        /// <summary>The process' application context.</summary>
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        bool _superCalled;

        public Window Window { get; } = new Window();

        public virtual ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            _superCalled = true;
        }

        protected virtual void OnStart()
        {
            _superCalled = true;
        }

        /// <summary>host side: the activity becomes visible, as Android's framework starts it (onStart).</summary>
        public void PerformStart()
        {
            _superCalled = false;
            OnStart();
            if (!_superCalled)
            {
                throw new Java.Lang.RuntimeException("Activity " + GetType().Name + " did not call through to super.onStart()");
            }
        }

        /// <summary>
        /// host side: starts the activity as Android's framework does (onCreate, which must call through to the base).
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            _superCalled = false;
            OnCreate(savedInstanceState);
            if (!_superCalled)
            {
                throw new Java.Lang.RuntimeException("Activity " + GetType().Name + " did not call through to super.onCreate()");
            }
        }
    }
}
