// Stands in for Xamarin.Essentials.Connectivity: the network state of the phone, switched by the host
// (`network on|off` on the device stand-in).
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None = 1,
        Internet = 4
    }

    public static class Connectivity
    {
        static volatile NetworkAccess networkAccess = NetworkAccess.Internet;

        public static NetworkAccess NetworkAccess => networkAccess;

        /// <summary>host side: the phone goes on line (Internet) or off line (None).</summary>
        public static void SetNetworkAccess(NetworkAccess access)
        {
            networkAccess = access;
        }
    }
}
