namespace FenneMex.Enum
{
    /// <summary>
    /// Enumerations shared by the app; reached as Enum.Enum.X or through "using static".
    /// Values that are stored on the cloud or used as indexes keep their numbers.
    /// </summary>
    public class Enum
    {
        /// <summary>
        /// Bit index in SCapabilities: capabilities 1 = photo, 2 = signature, 4 = GDPR consents.
        /// </summary>
        public enum EDeviceCapabilities
        {
            Photo = 0,
            Signature = 1,
            Gdpr = 2,
        }

        public enum ERappresentazioneData
        {
            Estesa,
            Breve,
        }

        /// <summary>
        /// "tipo_operazione" of a booking change; a change without it reads as Undefined.
        /// </summary>
        public enum ETipoOperazione
        {
            Edit = 1,
            Delete = 2,
            Sync = 3,
            Undefined = 4,
        }

        /// <summary>
        /// "fase" of a candidate assigned to a device: set by the office when it assigns the
        /// candidate, moved on by the device while the data are captured and once they are sent.
        /// </summary>
        public enum EPhase
        {
            Assegnata = 0,
            InCorso = 1,
            Completata = 2,
        }

        public enum EInstructorsType
        {
            New,
            Old,
        }

        public enum EOrientationValue
        {
            Portrait,
            Landscape,
        }

        /// <summary>
        /// "stato" of a service report.
        /// </summary>
        public enum EStatoSegnalazione
        {
            NonImpostato = 0,
            Info = 1,
            Attenzione = 2,
            Problema = 3,
            Risolto = 4,
        }

        /// <summary>
        /// Steps of the candidate data capture, in the order they are shown.
        /// </summary>
        public enum ProcedureDatiView
        {
            WAIT_CONNECTION = 0,
            WELCOME_PAGE = 1,
            INFORMATIVA_PRIVACY = 2,
            GDPR = 3,
            SIGNATURE_PAGE = 4,
            PHOTO_PAGE = 5,
            SEND_DATA = 6,
        }
    }
}
