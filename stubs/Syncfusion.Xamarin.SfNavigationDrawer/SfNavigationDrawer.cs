// Stands in for Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer (Syncfusion.Xamarin.SfNavigationDrawer): shows
// its ContentView and, while open (IsOpen), the drawer of DefaultDrawerSettings (header over content) on its side;
// all of it is Forms children of the drawer, so whatever is on screen is in the visual tree.
using System.ComponentModel;
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : Xamarin.Forms.ContentView
    {
        public static readonly BindableProperty ContentViewProperty =
            BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfNavigationDrawer), null,
                propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).ShowContentView((View)o, (View)n));

        public static readonly BindableProperty DefaultDrawerSettingsProperty =
            BindableProperty.Create(nameof(DefaultDrawerSettings), typeof(DrawerSettings), typeof(SfNavigationDrawer), null,
                propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).UseSettings((DrawerSettings)o, (DrawerSettings)n));

        /// <summary>
        /// Opening or closing only shows or hides the panel at once, with no slide. Syncfusion
        /// animates the drawer in and out over Duration.
        /// </summary>
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfNavigationDrawer)b)._drawerPanel.IsVisible = (bool)n);

        /// <summary>
        /// This is only stored, so no swipe opens or closes the drawer here. Syncfusion does this
        /// by swipe when the value is true.
        /// </summary>
        public static readonly BindableProperty EnableSwipeGestureProperty =
            BindableProperty.Create(nameof(EnableSwipeGesture), typeof(bool), typeof(SfNavigationDrawer), true);

        public static readonly BindableProperty DurationProperty =
            BindableProperty.Create(nameof(Duration), typeof(double), typeof(SfNavigationDrawer), 400d);

        readonly Grid _root = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
        readonly Grid _drawerPanel = new Grid { RowSpacing = 0, IsVisible = false };

        public SfNavigationDrawer()
        {
            _drawerPanel.RowDefinitions.Add(new RowDefinition());
            _drawerPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            _drawerPanel.RowDefinitions.Add(new RowDefinition());
            _root.Children.Add(_drawerPanel);
            Content = _root;
        }

        public View ContentView
        {
            get { return (View)GetValue(ContentViewProperty); }
            set { SetValue(ContentViewProperty, value); }
        }

        public DrawerSettings DefaultDrawerSettings
        {
            get { return (DrawerSettings)GetValue(DefaultDrawerSettingsProperty); }
            set { SetValue(DefaultDrawerSettingsProperty, value); }
        }

        /// <summary>host side too: true while the drawer is open.</summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public bool EnableSwipeGesture
        {
            get { return (bool)GetValue(EnableSwipeGestureProperty); }
            set { SetValue(EnableSwipeGestureProperty, value); }
        }

        public double Duration
        {
            get { return (double)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public void ToggleDrawer()
        {
            IsOpen = !IsOpen;
        }

        void ShowContentView(View oldView, View newView)
        {
            if (oldView != null)
            {
                _root.Children.Remove(oldView);
            }
            if (newView != null)
            {
                // Below the drawer panel, which opens over it.
                _root.Children.Insert(0, newView);
            }
        }

        void UseSettings(DrawerSettings oldSettings, DrawerSettings newSettings)
        {
            if (oldSettings != null)
            {
                oldSettings.PropertyChanged -= Settings_PropertyChanged;
            }
            if (newSettings != null)
            {
                newSettings.PropertyChanged += Settings_PropertyChanged;
            }
            ArrangeDrawer();
        }

        void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ArrangeDrawer();
        }

        void ArrangeDrawer()
        {
            DrawerSettings settings = DefaultDrawerSettings;
            _drawerPanel.Children.Clear();
            if (settings == null)
            {
                return;
            }

            _drawerPanel.RowDefinitions[0].Height = new GridLength(settings.DrawerHeaderHeight);
            _drawerPanel.RowDefinitions[2].Height = new GridLength(settings.DrawerFooterHeight);
            if (settings.DrawerHeaderView != null)
            {
                _drawerPanel.Children.Add(settings.DrawerHeaderView, 0, 0);
            }
            if (settings.DrawerContentView != null)
            {
                _drawerPanel.Children.Add(settings.DrawerContentView, 0, 1);
            }

            _root.BackgroundColor = settings.ContentBackgroundColor;
            // Transition is never read, so the panel always lies over the content, as with
            // SlideOnTop. Syncfusion's Reveal and Push move the content instead.
            bool sideways = settings.Position == Position.Left || settings.Position == Position.Right;
            _drawerPanel.WidthRequest = sideways ? settings.DrawerWidth : -1;
            _drawerPanel.HeightRequest = sideways ? -1 : settings.DrawerHeight;
            switch (settings.Position)
            {
                case Position.Left:
                    _drawerPanel.HorizontalOptions = LayoutOptions.Start;
                    _drawerPanel.VerticalOptions = LayoutOptions.Fill;
                    break;
                case Position.Right:
                    _drawerPanel.HorizontalOptions = LayoutOptions.End;
                    _drawerPanel.VerticalOptions = LayoutOptions.Fill;
                    break;
                case Position.Top:
                    _drawerPanel.HorizontalOptions = LayoutOptions.Fill;
                    _drawerPanel.VerticalOptions = LayoutOptions.Start;
                    break;
                default:
                    _drawerPanel.HorizontalOptions = LayoutOptions.Fill;
                    _drawerPanel.VerticalOptions = LayoutOptions.End;
                    break;
            }
        }
    }
}
