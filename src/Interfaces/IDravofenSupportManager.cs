/*
 * Declares a support manager that authenticates, subscribes to reports, retrieves the service list
 * and disconnects. Its two Invoke methods accept parsed JSON, while the matching events deliver
 * typed SegnalazioniEventArgs and ListaServiziEventArgs.
 */
using System.Threading.Tasks;
using FenneMex.Utils;

namespace FenneMex.Interfaces
{
    public delegate void SegnalazioniEventHandler(object source, SegnalazioniEventArgs eventArgs);

    public delegate void ListaServiziEventHandler(object source, ListaServiziEventArgs eventArgs);

    public interface IDravofenSupportManager
    {
        Task Authenticate();
        void SubscribeToSegnalazioni();
        void RetrieveServices();
        void Disconnect();
        void InvokeSegnalazioniReady(ParserJsonEventArgs eventArgs);
        void InvokeListaServiziReady(ParserJsonEventArgs eventArgs);
        event SegnalazioniEventHandler OnSegnalazioniChanged;
        event ListaServiziEventHandler OnListaServiziChanged;
    }
}
