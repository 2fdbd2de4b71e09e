/*
 * ViewCell for side-menu rows: a horizontal stack with an icon and a title, both filled by
 * bindings to the row item.
 */
using Xamarin.Forms;

namespace FenneMex.Utils
{
    public class MenuItemCell : ViewCell
    {
        public MenuItemCell()
        {
			// The icon has a fixed width of 32, and AspectFit keeps its proportions within that
			// width.
			var image = new Image { WidthRequest = 32, Aspect = Aspect.AspectFit };
			var label = new Label { TextColor = SColor.DrawerItemColor, FontSize = 20, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalTextAlignment = TextAlignment.Center };
            var detail = new Label { TextColor = Color.DarkGray };
			var layout = new StackLayout
			{
				Padding = new Thickness(8, 0),
				BackgroundColor = Color.WhiteSmoke
			};
			// Bindings resolve against the cell's BindingContext, so each row item should expose
			// Title and Image properties.
			label.SetBinding(Label.TextProperty, new Binding("Title"));
			detail.SetBinding(Label.TextProperty, new Binding("Description"));
			image.SetBinding(Image.SourceProperty, new Binding("Image"));

			// The horizontal orientation puts the icon left of the label, which expands to take
			// the remaining width.
			layout.Orientation = StackOrientation.Horizontal;
			layout.HorizontalOptions = LayoutOptions.Fill;
			image.HorizontalOptions = LayoutOptions.Start;

			layout.Children.Add(image);
			layout.Children.Add(label);

			View = layout;
        }
    }
}
