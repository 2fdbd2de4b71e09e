// Stands in for Xamarin.Essentials.DeviceInfo: the name the phone's owner gave it; here the name of the machine
// playing the phone.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Name => Environment.MachineName;
    }
}
