/*
 * Supplies drawer settings through one of two constructors. The parameterless one builds only the
 * branded header. The TableView one sets only the content and keeps the table in menuTableView.
 * Neither sets both, so callers that need a header and a menu combine them, as the app drawer
 * does.
 */
using FenneMex.Utils;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;

namespace FenneMex.Views.Drawer
{
    public class MainDrawerSettings : DrawerSettings
    {
        public TableView menuTableView;
        public MainDrawerSettings()
        {
            DrawerHeaderView = HeaderLayout();
        }
        public MainDrawerSettings(TableView tableView)
        {
            menuTableView = tableView;
            DrawerContentView = tableView;
        }

        Grid HeaderLayout()
        {
            Grid grid = new Grid()
            {
                BackgroundColor = SColor.NavigationBarColor,
            };

            Image image = new Image
            {
                Margin = new Thickness(0, 16, 0, 0),
                Aspect = Aspect.AspectFit,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "ic_nuvola_bianca.png"
            };

            Label label = new Label
            {
                Text = "DRAVOFEN CLOUD",
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            // The image goes in row 0 and the label in row 1 of the single-column grid, which
            // stacks the logo above the name.
            grid.Children.Add(image, 0, 0);
            grid.Children.Add(label, 0, 1);

            return grid;
        }
    }
}
