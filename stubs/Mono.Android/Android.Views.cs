// Stand-in for Mono.Android's Android.Views and Android.Widget types: a plain view tree (size, padding, parent,
// visibility, layout callbacks), the window flags and TextView with its text size in pixels.
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Imitates Android's view tree, window flags and TextView; ViewGroup sets its children's
    /// Parent, and TextView turns sp and dip sizes into pixels via display metrics.
    /// </summary>
    public interface IViewParent
    {
    }

    public enum ViewStates
    {
        Visible = 0,
        Gone = 8
    }

    public enum TextDirection
    {
        Inherit = 0,
        Rtl = 4
    }

    public class View : Java.Lang.Object
    {
        ViewStates _visibility = ViewStates.Visible;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public IViewParent Parent { get; internal set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }

        public int Width => Right - Left;

        public int Height => Bottom - Top;

        /// <summary>
        /// Padding is always zero here, as nothing sets it, unlike Android's View.setPadding.
        /// </summary>
        public int PaddingLeft { get; }

        public int PaddingTop { get; }

        public int PaddingRight { get; }

        public int PaddingBottom { get; }

        public virtual TextDirection TextDirection { get; set; } = TextDirection.Inherit;

        public ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    OnVisibilityChanged(this, value);
                }
            }
        }

        /// <summary>Places the view (in pixels, relative to its parent) and lets it lay out its content.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            // OnLayout runs on every call here, while Android's View.layout skips it when the
            // bounds are unchanged and no layout was requested.
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
        }

        public void GetDrawingRect(Rect outRect)
        {
            outRect.Set(0, 0, Width, Height);
        }

        public event System.EventHandler<TouchEventArgs> Touch;

        /// <summary>Delivers a touch event to the view's Touch handlers; true when one of them handled it.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return false;
        }

        public class TouchEventArgs : System.EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly System.Collections.Generic.List<View> _children = new System.Collections.Generic.List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => _children[index];

        public void AddView(View child)
        {
            // No check for an existing parent, unlike Android, which throws IllegalStateException
            // when the child already has one.
            _children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (_children.Remove(child))
            {
                child.Parent = null;
            }
        }

        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);
    }

    [System.Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }

    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public virtual string Text { get; set; } = string.Empty;

        public TextPaint Paint { get; } = new TextPaint();

        /// <summary>Text size in pixels.</summary>
        public float TextSize => Paint.TextSize;

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            DisplayMetrics metrics = Context.Resources.DisplayMetrics;
            switch (unit)
            {
                case ComplexUnitType.Sp:
                    Paint.TextSize = size * metrics.ScaledDensity;
                    break;
                case ComplexUnitType.Dip:
                    Paint.TextSize = size * metrics.Density;
                    break;
                default:
                    Paint.TextSize = size;
                    break;
            }
        }
    }
}
