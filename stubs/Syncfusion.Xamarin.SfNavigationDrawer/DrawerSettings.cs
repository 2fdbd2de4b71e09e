// Stands in for Syncfusion.SfNavigationDrawer.XForms.DrawerSettings, Position and Transition
// (Syncfusion.Xamarin.SfNavigationDrawer): the drawer's header and content views, sizes, side and transition.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public enum Position
    {
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// Syncfusion's Transition also has Push. Only these two exist here, and SfNavigationDrawer in
    /// this stub never reads either of them.
    /// </summary>
    public enum Transition
    {
        SlideOnTop,
        Reveal
    }

    public class DrawerSettings : BindableObject
    {
        public static readonly BindableProperty DrawerHeaderViewProperty =
            BindableProperty.Create(nameof(DrawerHeaderView), typeof(View), typeof(DrawerSettings), null);

        public static readonly BindableProperty DrawerContentViewProperty =
            BindableProperty.Create(nameof(DrawerContentView), typeof(View), typeof(DrawerSettings), null);

        public static readonly BindableProperty DrawerWidthProperty =
            BindableProperty.Create(nameof(DrawerWidth), typeof(double), typeof(DrawerSettings), 200d);

        public static readonly BindableProperty DrawerHeightProperty =
            BindableProperty.Create(nameof(DrawerHeight), typeof(double), typeof(DrawerSettings), 500d);

        public static readonly BindableProperty DrawerHeaderHeightProperty =
            BindableProperty.Create(nameof(DrawerHeaderHeight), typeof(double), typeof(DrawerSettings), 100d);

        /// <summary>
        /// Syncfusion's DrawerSettings also has a DrawerFooterView. There is none here, so the
        /// footer row sized by this height stays empty.
        /// </summary>
        public static readonly BindableProperty DrawerFooterHeightProperty =
            BindableProperty.Create(nameof(DrawerFooterHeight), typeof(double), typeof(DrawerSettings), 70d);

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(Position), typeof(DrawerSettings), Position.Left);

        public static readonly BindableProperty TransitionProperty =
            BindableProperty.Create(nameof(Transition), typeof(Transition), typeof(DrawerSettings), Transition.SlideOnTop);

        public static readonly BindableProperty ContentBackgroundColorProperty =
            BindableProperty.Create(nameof(ContentBackgroundColor), typeof(Color), typeof(DrawerSettings), Color.Default);

        public View DrawerHeaderView
        {
            get { return (View)GetValue(DrawerHeaderViewProperty); }
            set { SetValue(DrawerHeaderViewProperty, value); }
        }

        public View DrawerContentView
        {
            get { return (View)GetValue(DrawerContentViewProperty); }
            set { SetValue(DrawerContentViewProperty, value); }
        }

        public double DrawerWidth
        {
            get { return (double)GetValue(DrawerWidthProperty); }
            set { SetValue(DrawerWidthProperty, value); }
        }

        public double DrawerHeight
        {
            get { return (double)GetValue(DrawerHeightProperty); }
            set { SetValue(DrawerHeightProperty, value); }
        }

        public double DrawerHeaderHeight
        {
            get { return (double)GetValue(DrawerHeaderHeightProperty); }
            set { SetValue(DrawerHeaderHeightProperty, value); }
        }

        public double DrawerFooterHeight
        {
            get { return (double)GetValue(DrawerFooterHeightProperty); }
            set { SetValue(DrawerFooterHeightProperty, value); }
        }

        public Position Position
        {
            get { return (Position)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public Transition Transition
        {
            get { return (Transition)GetValue(TransitionProperty); }
            set { SetValue(TransitionProperty, value); }
        }

        public Color ContentBackgroundColor
        {
            get { return (Color)GetValue(ContentBackgroundColorProperty); }
            set { SetValue(ContentBackgroundColorProperty, value); }
        }
    }
}
