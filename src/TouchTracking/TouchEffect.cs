/*
 * Defines a touch-tracking routing effect and its event data. Attaching TouchEffect to a view lets
 * the platform effect registered under its name report touches through OnTouchAction, which raises
 * TouchAction with the touched element as sender.
 */
using System;
using Android.Views;
using TouchTracking;
using AView = Android.Views.View;
using XView = Xamarin.Forms.View;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

namespace TouchTracking
{
     public class TouchActionEventArgs : EventArgs
    {
        /// <summary>
        /// All properties have private setters, so the event data cannot change once constructed.
        /// </summary>
        public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
        {
            Id = id;
            Type = type;
            Location = location;
            IsInContact = isInContact;
        }

        public long Id { private set; get; }

        public TouchActionType Type { private set; get; }

        public Point Location { private set; get; }

        public bool IsInContact { private set; get; }
    }

     public class TouchEffect : RoutingEffect
     {
         public event TouchActionEventHandler TouchAction;

        /// <summary>
        /// This string must equal the resolution group and export name the platform effect is
        /// registered under, or the effect does not attach.
        /// </summary>
        public TouchEffect() : base("XamarinDocs.TouchEffect")
        {
        }

        public bool Capture { set; get; }

        public void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            TouchAction?.Invoke(element, args);
        }
    }
}
