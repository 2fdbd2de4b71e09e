/*
 * Loads an RSS feed over the network and exposes its items for binding. Both RefreshCommand and
 * the Url setter lead to LoadRssFeed, which checks connectivity, requests the feed asynchronously,
 * parses it in the callback, wraps each item element in an RssItemViewModel and swaps Items in one
 * assignment. Without a connection, or on a failed request, an alert is shown and Items is left as
 * it was. ShowRssWebViewPage opens an item's link in a new page.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Input;
using System.Xml;
using Xamarin.Essentials;
using Xamarin.Forms;

using FenneMex.Pages;

namespace FenneMex.ViewModels.RssFeed
{
    public class RssFeedViewModel : BaseViewModel
    {
        private string _feedTitle;
        public const string FeedTitlePropertyName = "FeedTitle";

        private IList<RssItemViewModel> _items;
        public const string ItemsPropertyName = "Items";

        private bool isRefreshing;
        public const string IsRefreshingPropertyName = "IsRefreshing";

        public ICommand RefreshCommand { get; private set; }

        const string ErroreConnessioneMessage = "Ci sono dei problemi nella connessione al servizio, verificare la propria connessione ad internet e se il problema persiste riprovare più tardi.";

        /// <summary>
        /// Read once per instance; without the environment variable a fixed feed address is used.
        /// </summary>
        private string url = System.Environment.GetEnvironmentVariable("RSS_FEED_URL") ?? "http://www.patente.it/upload/rss/rss2.0.xml";

        public RssFeedViewModel()
        {
            // The command reports it can run only while IsRefreshing is false, and always loads
            // the current url field.
            RefreshCommand = new Command(() => LoadRssFeed(url), () => !IsRefreshing);
        }

        public string Url
        {
            get { return url; }
            set
            {
                url = value;

                // A null or empty value is still stored but triggers no load.
                if (!string.IsNullOrEmpty(url))
                {
                    LoadRssFeed(url);
                }
            }
        }

        public string FeedTitle
        {
            get { return _feedTitle; }
            set
            {
                _feedTitle = value;
            }
        }

        public IList<RssItemViewModel> Items
        {
            get { return _items; }
            set
            {
                // Items is replaced as a whole rather than changed in place, so this one
                // notification is what refreshes a bound list.
                _items = value;
                OnPropertyChanged(ItemsPropertyName);
            }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                OnPropertyChanged(IsRefreshingPropertyName);
            }
        }

        /// <summary>
        /// Method to get RSS Feed and parse the result.
        /// </summary>
        public void LoadRssFeed(string url)
        {
            if (Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                var request = WebRequest.Create(url);
                request.BeginGetResponse((args) =>
                {
                    try
                    {
                        var response = request.EndGetResponse(args);

                        var rss = new XmlDocument();
                        // With no resolver, DTDs and external entities named in the feed are not
                        // fetched.
                        rss.XmlResolver = null;
                        var feedXml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                        // Closing the response gives its connection back; an open one holds one of the
                        // few connections allowed to the host, and later requests to it wait for ever.
                        response.Close();

                        rss.LoadXml(feedXml);
                        // Matches every item element at any depth, in document order; a feed with
                        // none yields an empty list that replaces the old items.
                        XmlNodeList nodes = rss.GetElementsByTagName("item");

                        var items = new List<RssItemViewModel>();

                        foreach (XmlNode xmlNode in nodes)
                        {
                            items.Add(new RssItemViewModel(xmlNode));
                        }

                        Items = items;
                    }
                    catch (Exception)
                    {
                        // A failed request or a feed that cannot be read keeps the list as it
                        // was, and the user is told as when there is no connection.
                        Device.BeginInvokeOnMainThread(() => Application.Current.MainPage.DisplayAlert("Attenzione", ErroreConnessioneMessage, "Ok"));
                    }

                    // Runs on the callback thread after success and failure alike.
                    IsRefreshing = false;
                }, null);
            }
            else
            {
                // Offline, no request is made and the alert is shown on the calling thread.
                IsRefreshing = false;
                Application.Current.MainPage.DisplayAlert("Attenzione", ErroreConnessioneMessage, "Ok");
            }
        }

        internal void ShowRssWebViewPage(string link, string title)
        {
            // The page is pushed without animation.
            Application.Current.MainPage.Navigation.PushAsync(new RssWebViewPage(link, title), false);
        }
    }
}
