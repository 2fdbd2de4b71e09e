/*
 * Declares a parsed-JSON event delegate and an internal query for notification and animation
 * settings.
 */
using FenneMex.Utils;
using System.Threading.Tasks;

namespace FenneMex.Interfaces
{
    public delegate void ParserJsonEventHandler(object source, ParserJsonEventArgs e);

    interface IDeviceInfo
    {
        Task<bool> NotificationsEnabled();
        bool AnimationsEnabled();
    }
}
