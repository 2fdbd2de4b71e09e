/*
 * Shows an RSS feed as a pull-to-refresh list. Each row has a cached thumbnail, a bold title and a
 * small publication date. The view creates its own RssFeedViewModel as binding context and starts
 * a refresh during construction. The list binds to the model's Items and IsRefreshing and reuses
 * its RefreshCommand for the pull gesture. Tapping a row passes the item's Link and Title to the
 * model's ShowRssWebViewPage.
 */
using FenneMex.Utils;
using FenneMex.ViewModels.RssFeed;
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace FenneMex.Views
{
    public class RssFeedView : Grid
    {
        StackLayout rssLayout;
        RssFeedViewModel ViewModel => BindingContext as RssFeedViewModel;

        public RssFeedView()
        {
            // This must come before anything reads ViewModel, because that property is only a cast
            // of BindingContext and would be null otherwise.
            BindingContext = new RssFeedViewModel();
            BackgroundColor = Color.White;

            // Loading starts before the list exists. The Items and IsRefreshing bindings set
            // further down pick up the model's current values once they are attached.
            ViewModel.RefreshCommand.Execute(null);

            ListView RssListView = new ListView
            {
                BackgroundColor = Color.White,
                SelectionMode = ListViewSelectionMode.Single,            
                RowHeight = -1,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
                RefreshCommand = ViewModel.RefreshCommand,
                ItemTemplate = new DataTemplate(() =>
                {
                    StackLayout feedLayout = new StackLayout
                    {
                        Margin = new Thickness(8),
                        Orientation = StackOrientation.Horizontal
                    };

                    CachedImage rssImage = new CachedImage
                    {
                        HorizontalOptions = LayoutOptions.Center,              
                        Aspect = Aspect.AspectFit,
                        WidthRequest = 100
                    };

                    // Binding paths inside the template resolve against each feed item, so they
                    // must match property names on the item objects.
                    rssImage.SetBinding(CachedImage.SourceProperty, "Thumbnail");

                    feedLayout.Children.Add(rssImage);

                    Label rssTitleText = new Label
                    {
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        FontSize = 18,
                        TextColor = SColor.SuperDarkGrey,
                        FontAttributes = FontAttributes.Bold
                    };

                    rssTitleText.SetBinding(Label.TextProperty, "Title");

                    Label pubDateLabel = new Label
                    {
                        VerticalOptions = LayoutOptions.End,
                        FontSize = 8,
                        TextColor = Color.Gray,
                    };

                    pubDateLabel.SetBinding(Label.TextProperty, "PubDate");

                    StackLayout itemTextLayout = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children = { rssTitleText, pubDateLabel }
                    };

                    feedLayout.Children.Add(itemTextLayout);

                    return new ViewCell { View = feedLayout };
                })
            };

            RssListView.SetBinding(ListView.ItemsSourceProperty, "Items");
            RssListView.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            RssListView.ItemSelected += RssListView_ItemSelected;

            rssLayout = new StackLayout()
            {
                Children =
                {
                    RssListView
                }
            };

            Children.Add(RssListView);
        }

        void RssListView_ItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            // Clearing SelectedItem fires ItemSelected again with null, and this check ignores
            // that second call. Clearing also lets the same row be tapped again afterwards.
            if (args.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
                // The cast assumes Items holds only RssItemViewModel objects. Any other type
                // throws InvalidCastException here.
                RssItemViewModel item = (RssItemViewModel)args.SelectedItem;
                ViewModel.ShowRssWebViewPage(item.Link, item.Title);
            }
        }
    }
}
