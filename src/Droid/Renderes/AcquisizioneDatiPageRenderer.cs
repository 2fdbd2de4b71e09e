/*
 * Registered as the Android renderer for AcquisizioneDatiPage, it keeps the device screen on once
 * the renderer is created.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Content.Res;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Plugin.CurrentActivity;
using FenneMex.Views;
using FenneMex.Exceptions;
using FenneMex.Droid.Renderes;

using FenneMex.Utils;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(FenneMex.Pages.Acquisizione.AcquisizioneDatiPage), typeof(AcquisizioneDatiPageRenderer))]

namespace FenneMex.Droid.Renderes
{
    public class AcquisizioneDatiPageRenderer : PageRenderer
    {
        /// <summary>
        /// The context is cast to Activity to reach its window; KeepScreenOn is passed as both flag
        /// and mask, so only that bit changes.
        /// </summary>
        public AcquisizioneDatiPageRenderer(Context context) : base(context)
        {
            (context as Activity).Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);            
        }    
    }
}
