using System.IO;
using System.Linq;
using System.Xml.Linq;
using ServicesStandIn;
using Xunit;

namespace FenneMex.Tests
{
    public class HomeTests
    {
        [Fact]
        public void MainPageListsTheFeedItemsAfterSignIn()
        {
            var items = XDocument.Load(Path.Combine(Harness.Folder, "rss.xml")).Descendants("item").ToList();
            Assert.NotEmpty(items);
            using (var phone = Harness.Boot())
            {
                string screen = Harness.SignIn(phone);
                foreach (XElement item in items)
                {
                    Assert.Contains("label \"" + (string)item.Element("title") + "\"", screen);
                    Assert.Contains("label \"" + (string)item.Element("pubDate") + "\"", screen);
                    Assert.Contains("image " + (string)item.Element("enclosure").Attribute("url"), screen);
                }
            }
        }

        [Fact]
        public void AFeedThatCannotBeReadIsToldAndTheHomePageStays()
        {
            // The app reads the feed address from RSS_FEED_URL, which the Harness set. It is
            // restored in finally so that later tests, which run one at a time, get the real feed
            // back.
            string feed = System.Environment.GetEnvironmentVariable("RSS_FEED_URL");
            System.Environment.SetEnvironmentVariable("RSS_FEED_URL", Harness.BaseUrl + "/mancante.xml");
            try
            {
                using (var phone = Harness.Boot())
                {
                    Assert.Contains("--- dialog \"Attenzione\"", Harness.SignIn(phone));
                    // Closing the "Attenzione" dialog with "alert 1" must leave the home page and
                    // its menu button.
                    Assert.Contains("[HamburgerButton]", phone.Send("alert 1"));
                }
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("RSS_FEED_URL", feed);
            }
        }

        [Fact]
        public void RefusedConnectionShowsTheRetryViewUntilRicaricaConnects()
        {
            int port = new System.Uri(Harness.BaseUrl).Port;
            string users = Path.Combine(Harness.Folder, "users.txt"), rss = Path.Combine(Harness.Folder, "rss.xml");
            using (var phone = Harness.Boot())
            {
                // The token service refuses the app's key: the home page cannot connect.
                Server.Stop();
                Server.Start(port, users, rss, "chiave-diversa");
                try
                {
                    Assert.Contains("button \"Ricarica\"", Harness.SignIn(phone));
                    // A retry while the key is still refused shows the retry view again. After the
                    // restart with the default key, the next retry reaches the home page.
                    Assert.Contains("button \"Ricarica\"", phone.Send("tap " + phone.Find("button \"Ricarica\"")));
                }
                finally
                {
                    Server.Stop();
                    Server.Start(port, users, rss);
                }
                Assert.Contains("[HamburgerButton]", phone.Send("tap " + phone.Find("button \"Ricarica\"")));
            }
        }
    }
}
