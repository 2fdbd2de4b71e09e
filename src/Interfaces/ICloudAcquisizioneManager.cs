/*
 * Declares a cloud manager that authenticates per multisede id, adds, updates or removes a device,
 * reports its free status, phases and acquired candidate data, and subscribes to session and
 * current-anagrafica feeds. Most calls take a GUID identifying the device.
 */
using System.Threading.Tasks;
using FenneMex.Enum;
using FenneMex.Models;
using FenneMex.Utils;

namespace FenneMex.Interfaces
{
    public delegate void SessioniGestioneEventHandler(object source, SessioniGestioneEventArgs eventArgs);
    public delegate void CurrentAnagraficaEventHandler(object source, CurrentAnagraficaEventArgs eventArgs);

    public interface ICloudAcquisizioneManager
    {
        Task Authenticate(string multisedeId);
        void SubscribeToSessioniGestione(string GUID);
        /// <summary>
        /// Both Invoke methods accept ParserJsonEventArgs, whereas subscribers to the two events
        /// below receive typed SessioniGestione and CurrentAnagrafica args instead.
        /// </summary>
        void InvokeSessioniGestioneReady(ParserJsonEventArgs eventArgs);
        void InvokeCurrentAnagraficaChanged(ParserJsonEventArgs eventArgs);
        void SendCandidateData(SDatiAcquisiti sDati, string candidateId, string GUID);
        void RemoveDeviceFromCloud(string GUID);
        void UpdateDeviceStatus(string GUID, bool isFree);
        void UpdatePhase(string GUID, string idPratica, Enum.Enum.EPhase fase);
        void SubscribeToCurrentAnagrafica(string GUID, string candidateId);
        void AddOrUpdateDeviceToCloud(Dispositivo deviceInfo, string GUID);
        void SendDataForStatistic(string GUID);
        void Disconnect();
        event SessioniGestioneEventHandler OnSessioniGestioneChanged;
        event CurrentAnagraficaEventHandler OnCurrentAnagraficaChanged;
    }
}
