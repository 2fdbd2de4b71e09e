using System.Xml;

namespace FenneMex.ViewModels.RssFeed
{
    /// <summary>
    /// One news item of the feed, read from an RSS 2.0 "item" element; a missing field reads as
    /// empty.
    /// </summary>
    public class RssItemViewModel
    {
        public string Title { get; private set; }

        public string Link { get; private set; }

        public string PubDate { get; private set; }

        /// <summary>
        /// Address of the item's image, taken from its enclosure.
        /// </summary>
        public string Thumbnail { get; private set; }

        public RssItemViewModel(XmlNode node)
        {
            Title = node["title"]?.InnerText ?? string.Empty;
            Link = node["link"]?.InnerText ?? string.Empty;
            PubDate = node["pubDate"]?.InnerText ?? string.Empty;
            Thumbnail = node["enclosure"]?.GetAttribute("url") ?? string.Empty;
        }
    }
}
