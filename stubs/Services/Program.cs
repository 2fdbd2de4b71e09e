// Stands in for the app's outside web services (customers SOAP service, cloud token service, news feed):
// the command line that starts them on this machine.
using System;
using System.IO;
using System.Threading;

namespace ServicesStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            int port = 8090;
            string users = Path.Combine(dir, "users.txt");
            string rss = Path.Combine(dir, "rss.xml");
            string key = Server.DefaultServiceKey;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--users": users = args[i + 1]; break;
                    case "--rss": rss = args[i + 1]; break;
                    case "--key": key = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: mono ServicesStandIn.exe [--port N] [--users FILE] [--rss FILE] [--key SERVICE_KEY]");
                        return 2;
                }
            }
            Server.Start(port, users, rss, key);
            string baseUrl = "http://localhost:" + port;
            Console.WriteLine("services stand-in listening on " + baseUrl + " (users " + users + ", feed " + rss + ")");
            Console.WriteLine("  CUSTOMERS_SERVICE_URL=" + baseUrl + Server.CustomersPath);
            Console.WriteLine("  TOKEN_SERVICE_URL=" + baseUrl + Server.TokenPath);
            Console.WriteLine("  RSS_FEED_URL=" + baseUrl + Server.RssPath);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
