using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using FenneMex.SettingsService;
using FenneMex.Utils;

namespace FenneMex.CloudService
{
    /// <summary>
    /// Chiede al servizio dei token della scuola il token personalizzato con cui le app agenda,
    /// autenticazione e supporto accedono al cloud. Un rifiuto o un errore di rete solleva
    /// un'eccezione, così l'autenticazione del chiamante fallisce.
    /// </summary>
    public static class CloudTokenRegistration
    {
        /// <summary>
        /// Indirizzo del servizio dei token: TOKEN_SERVICE_URL se impostata.
        /// </summary>
        private static readonly string _tokenServiceUrl = Environment.GetEnvironmentVariable("TOKEN_SERVICE_URL") ?? "https://token-service.example/token";

        public static Task<string> GetAgendaToken()
        {
            return GetToken("agenda");
        }

        public static Task<string> GetAuthDravofenToken()
        {
            return GetToken("authentication");
        }

        public static Task<string> GetDravofenSupportToken()
        {
            return GetToken("support");
        }

        /// <summary>
        /// Invia la chiave del servizio, la sede (MultisedeId) e l'app; restituisce il token.
        /// </summary>
        private static async Task<string> GetToken(string app)
        {
            JObject richiesta = new JObject
            {
                { "key", Config.DravofenKey },
                { "multisede", AppSettings.MultisedeId },
                { "app", app }
            };

            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // Una risposta di errore del servizio (chiave o sede rifiutate) solleva WebException.
                string risposta = await client.UploadStringTaskAsync(_tokenServiceUrl, richiesta.ToString());
                return (string)JObject.Parse(risposta)["token"];
            }
        }
    }
}
