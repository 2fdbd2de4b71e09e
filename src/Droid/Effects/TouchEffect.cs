/*
 * Forwards the native touches of an element's Android view to the shared TouchTracking.TouchEffect
 * attached to the same element. OnAttached finds the view and that effect and subscribes OnTouch,
 * and OnDetached unsubscribes it. OnTouch maps each Android action to a TouchActionType and calls
 * FireEvent, which converts the pixel location and passes the pointer id to OnTouchAction.
 */
using System.Linq;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TouchTracking;

[assembly: ResolutionGroupName("XamarinDocs")]
[assembly: ExportEffect(typeof(FenneMex.Droid.Effects.TouchEffect), "TouchEffect")]
namespace FenneMex.Droid.Effects
{
    /// <summary>
    /// Android side of TouchTracking.TouchEffect: the touch events of the native view become
    /// TouchActionEventArgs with the location in device-independent units relative to the view.
    /// </summary>
    public class TouchEffect : PlatformEffect
    {
        Android.Views.View view;
        TouchTracking.TouchEffect touchEffect;

        protected override void OnAttached()
        {
            // Control can be null, and then the Container view receives the touches.
            view = Control ?? Container;
            touchEffect = Element.Effects.OfType<TouchTracking.TouchEffect>().FirstOrDefault();

            // With no shared effect on the element, nothing is forwarded; OnDetached repeats this
            // check, so it removes only a handler that was added.
            if (touchEffect != null && view != null)
            {
                view.Touch += OnTouch;
            }
        }

        protected override void OnDetached()
        {
            if (touchEffect != null && view != null)
            {
                view.Touch -= OnTouch;
            }
        }

        void OnTouch(object sender, Android.Views.View.TouchEventArgs args)
        {
            MotionEvent motionEvent = args.Event;
            // ActionIndex names the finger that went down or up; a Move ignores it and reports
            // every pointer.
            int pointerIndex = motionEvent.ActionIndex;

            switch (motionEvent.ActionMasked)
            {
                case MotionEventActions.Down:
                case MotionEventActions.PointerDown:
                    FireEvent(motionEvent, pointerIndex, TouchActionType.Pressed, true);
                    break;

                case MotionEventActions.Move:
                    // A move event carries every finger still down.
                    for (int index = 0; index < motionEvent.PointerCount; index++)
                    {
                        FireEvent(motionEvent, index, TouchActionType.Moved, true);
                    }
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.PointerUp:
                    FireEvent(motionEvent, pointerIndex, TouchActionType.Released, false);
                    break;

                case MotionEventActions.Cancel:
                    FireEvent(motionEvent, pointerIndex, TouchActionType.Cancelled, false);
                    break;
            }
            // Consuming each event keeps Android sending the rest of the gesture (moves and up) to
            // this view.
            args.Handled = true;
        }

        void FireEvent(MotionEvent motionEvent, int pointerIndex, TouchActionType type, bool isInContact)
        {
            // FromPixels divides by the screen density: at density 2, an x of 300 px becomes 150
            // units.
            Point location = new Point(view.Context.FromPixels(motionEvent.GetX(pointerIndex)),
                                       view.Context.FromPixels(motionEvent.GetY(pointerIndex)));

            // The pointer id, unlike the index, stays the same for a finger across events, so
            // subscribers can follow each finger.
            touchEffect.OnTouchAction(Element, new TouchActionEventArgs(motionEvent.GetPointerId(pointerIndex), type, location, isInContact));
        }
    }
}
