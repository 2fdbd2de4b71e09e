/*
 * Declares asynchronous authentication and session login, each reporting success as a bool, plus
 * disconnect.
 */
using System.Threading.Tasks;

namespace FenneMex.Interfaces
{
    public interface IAuthDravofen
    {
        Task<bool> Authenticate();
        Task<bool> Login(string idSessione, string idcloud);
        void Disconnect();
    }
}
