using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Media;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.OS;
using Android.Content.PM;
using Android.Provider;
using Android.App;
using Plugin.CurrentActivity;
using FenneMex.Views;
using FenneMex.Exceptions;
using FenneMex.Droid.Renderes;

using Plugin.Media;
using FenneMex.Avvisi;
using FenneMex.Utils;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;

[assembly: Xamarin.Forms.Dependency(typeof(AcquisizioneDatiPageRenderer))]

namespace FenneMex.Droid.Renderes
{
    public class AcquisizioneDatiPageRenderer : PageRenderer
    {
        public AcquisizioneDatiPageRenderer(Context context) : base(context)
        {
            (context as Activity).Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);            
        }    
    }
}
