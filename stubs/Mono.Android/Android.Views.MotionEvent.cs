// Stand-in for Mono.Android's Android.Views.MotionEvent: a touch event (action, pointers and their positions in
// pixels relative to the view that receives it), as the host's touch screen delivers them.
using System.Collections.Generic;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 255
    }

    [System.Flags]
    public enum MetaKeyStates
    {
        None = 0
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly List<(int id, float x, float y)> _pointers = new List<(int, float, float)>();

        MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }

        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;

        /// <summary>The pointer the action is about (PointerDown/PointerUp), from the action's upper bits.</summary>
        public int ActionIndex => ((int)Action >> 8) & 0xff;

        public int PointerCount => _pointers.Count;

        public int GetPointerId(int pointerIndex) => _pointers[pointerIndex].id;

        public float GetX(int pointerIndex) => _pointers[pointerIndex].x;

        public float GetY(int pointerIndex) => _pointers[pointerIndex].y;

        /// <summary>A one-finger event (pointer id 0) at (x, y) pixels.</summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        {
            var e = new MotionEvent(action);
            e._pointers.Add((0, x, y));
            return e;
        }
    }
}
