/*
 * Shows the given link in a full-height WebView, titled with the given title.
 */
using Xamarin.Forms;

namespace FenneMex.Pages
{
    public class RssWebViewPage : BasePage
    {
        public RssWebViewPage(string link, string title)
        {
            Title = title;

            WebView wv = new WebView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = link,

            };

            StackLayout layout = new StackLayout { Children = { wv } };

            Content = layout;
        }
    }
}
