using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DeviceStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenneMex.Tests
{
    /// <summary>
    /// Starts the services stand-in once for the test run, points the app at it and boots phones on it.
    /// </summary>
    public static class Harness
    {
        public static readonly string BaseUrl;
        public static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(Harness).Assembly.CodeBase).LocalPath);

        static Harness()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = ServicesStandIn.Server.Start(port, Path.Combine(Folder, "users.txt"), Path.Combine(Folder, "rss.xml"));
            Environment.SetEnvironmentVariable("CUSTOMERS_SERVICE_URL", BaseUrl + ServicesStandIn.Server.CustomersPath);
            Environment.SetEnvironmentVariable("TOKEN_SERVICE_URL", BaseUrl + ServicesStandIn.Server.TokenPath);
            Environment.SetEnvironmentVariable("RSS_FEED_URL", BaseUrl + ServicesStandIn.Server.RssPath);
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fennemex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Boots a phone on the given cloud content (JSON; the sample cloud file when null).</summary>
        public static Phone Boot(string cloudJson = null, string data = null, bool tablet = false)
        {
            string cloud = Path.Combine(Folder, "cloud.json");
            if (cloudJson != null)
            {
                cloud = Path.Combine(NewFolder(), "cloud.json");
                File.WriteAllText(cloud, cloudJson);
            }
            return Phone.Boot(new PhoneOptions { CloudFile = cloud, DataDirectory = data ?? NewFolder(), Tablet = tablet });
        }

        /// <summary>Types the sample user's credentials on the login page and taps Login.</summary>
        public static string SignIn(Phone phone, string user = "mario.rossi", string password = "Patente2024")
        {
            phone.Send("type " + phone.Find("[UsernameEntry]") + " " + user);
            phone.Send("type " + phone.Find("[PasswordEntry]") + " " + password);
            return phone.Send("tap " + phone.Find("button \"Login\""));
        }
    }
}
