/*
 * Connects to the support manager, keeps its latest list of services and turns each list of
 * reports it pushes into one HTML page that is exposed through ContenutoHtml. The constructor
 * attaches two event handlers, waits for authentication and then requests the services. Reports
 * come through the reports event, are sorted newest first and are rendered as coloured cards, with
 * one tag for each flagged service. Tags depend on ListaServizi, so reports that arrive before any
 * services list get an empty tag row. IsLoading is set to true when a reports event starts and to
 * false when it is handled; Disconnect detaches both handlers before closing the manager.
 */
using static FenneMex.Enum.Enum;
using FenneMex.Interfaces;
using FenneMex.DravofenSupport;
using System;
using System.Linq;
using System.Net;

namespace FenneMex.ViewModels
{
    public class DravofenSupportViewModel : BaseViewModel
    {
        /// <summary>
        /// Number of reports in the latest reports event; set to 0 when that event carries no list.
        /// </summary>
        public int _totaleSegnalazioni;
        /// <summary>
        /// Set only by the services event and null until then; BuildServiziCoinvoltiTag reads it to
        /// turn flag positions into service names.
        /// </summary>
        SServiziImpattabili ListaServizi;
        public const string IsLoadingPropertyName = "IsLoading";
        /// <summary>
        /// Starts as true, so loading is shown before the first reports event arrives.
        /// </summary>
        private bool _isLoading = true;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged(IsLoadingPropertyName);
            }
        }

        public const string ContenutoHtmlPropertyName = "ContenutoHtml";
        private string _contenutoHtml;
        public string ContenutoHtml
        {
            get
            {
                return _contenutoHtml;
            }
            set
            {
                _contenutoHtml = value;
                OnPropertyChanged(ContenutoHtmlPropertyName);
            }
        }


        /// <summary>
        /// The constructor returns as soon as ConnectToDravofenSupport reaches its first await, so
        /// authentication continues after construction.
        /// </summary>
        public DravofenSupportViewModel()
        {
            ConnectToDravofenSupport();
        }

        private async void ConnectToDravofenSupport()
        {
            IsLoading = true;

            // Handlers are attached before authentication, so a Disconnect made while it is
            // pending removes them.
            CrossDravofenSupportManager.Current.OnListaServiziChanged += Current_OnListaServiziChanged;
            CrossDravofenSupportManager.Current.OnSegnalazioniChanged += Current_OnSegnalazioniChanged;

            // RetrieveServices runs only after Authenticate has completed, so services are
            // requested by an authenticated manager.
            await CrossDravofenSupportManager.Current.Authenticate();
            CrossDravofenSupportManager.Current.RetrieveServices();
        }

        void Current_OnListaServiziChanged(object source, ListaServiziEventArgs eventArgs)
        {
            // A null event or list is ignored, so the previous services list is kept.
            if (eventArgs == null || eventArgs._listaServizi == null) return;

            ListaServizi = eventArgs._listaServizi;
        }

        void Current_OnSegnalazioniChanged(object source, SegnalazioniEventArgs eventArgs)
        {
            IsLoading = true;

            // A reports event with no list clears the count and stops loading without changing
            // ContenutoHtml, so the last page stays shown.
            if (eventArgs == null || eventArgs._listaSegnalazioni == null)
            {
                _totaleSegnalazioni = 0;
                IsLoading = false;
                return;
            }
            // The count is taken from the unsorted list; sorting does not change it.
            _totaleSegnalazioni = eventArgs._listaSegnalazioni.ListaSegnalazioni.Count();
            CreateHtmlPage(eventArgs._listaSegnalazioni.OrderByDateDesc(eventArgs._listaSegnalazioni.ListaSegnalazioni));
            IsLoading = false;
        }

        private void CreateHtmlPage(System.Collections.ObjectModel.ObservableCollection<SSegnalazione> observableCollections)
        {
            // The status colour goes on the parent div, and the white child floats right at 97%
            // width, so a narrow strip of that colour shows on the left of each card.
            var head = @"<html><head><meta name='viewport' content='width = device-width, initial-scale=1'><style>.parent {width: 100%; display: inline-block; margin: 0 0 8px 0; padding: 0; border-radius:10px}.son {overflow:hidden; width: 97%!important; height: auto; background-color: white; display: block; float: right; margin: 0; padding: 0; border-radius:0 10px 10px 0; font-family:roboto}.content { padding-left:8px; display: block; font-family:roboto}.scrolling-wrapper { display:flex; overflow-x:auto; flex-wrap:nowrap; -webkit-overflow-scrolling:touch;  margin:5px}.card {flex: 0 0 auto; text-align:center; vertical-align: middle; padding: 5px; margin:5px; border-radius:25px; border: 2px solid black; width: 80px}</style></head>";
            var body = @"";
            // An empty collection gives a body with no cards, which still produces a valid page.
            foreach (var item in observableCollections)
            {
                var boxColore = BuildStringBoxColor(item.StatoSegnalazione);
                // Title and description are HTML-encoded, so any markup in them is shown as text.
                var titolo = @"<h2 class='content'>" + WebUtility.HtmlEncode(item.Titolo) + "</h2>";
                var descrizione = @"<span class='content'>" + WebUtility.HtmlEncode(item.Descrizione) + "</span>";
                // DateTime.MinValue marks a report that is not resolved: such a report shows its
                // insertion time, and any other shows its resolution time, both converted to local
                // time.
                var label = item.OrarioUtcRisoluzione == DateTime.MinValue ? "Segnalata il: " + item.OrarioUtcInserimento.ToLocalTime().ToString() : "Risolto il: " + item.OrarioUtcRisoluzione.ToLocalTime().ToString();
                label = @"<h4 class='content' style='color:"+boxColore+"'>"+label+"</h4>";
                var serviziCoinvolti = BuildServiziCoinvoltiTag(item.ServiziCoinvolti);
                body = body + "<div class='parent' style='background-color:"+boxColore+"'>" + "<div class='son'>" + label + titolo + descrizione + serviziCoinvolti + "</div></div>";
            }
            ContenutoHtml = head + "<body style='background-color:#f8f9fa'>" + body + "</body></html>";
        }

        /// <summary>
        /// Maps a report state to the CSS colour used for the card strip and the date label;
        /// NonImpostato and any unlisted value both give white.
        /// </summary>
        private string BuildStringBoxColor(EStatoSegnalazione eStatoSegnalazione)
        {
            switch (eStatoSegnalazione)
            {
                case EStatoSegnalazione.NonImpostato:
                    return "white";
                case EStatoSegnalazione.Info:
                    return FenneMex.Utils.SColorString.SegnalazioneInformazione;
                case EStatoSegnalazione.Attenzione:
                    return FenneMex.Utils.SColorString.SegnalazioneAttenzione;
                case EStatoSegnalazione.Problema:
                    return FenneMex.Utils.SColorString.SegnalazioneProblema;
                case EStatoSegnalazione.Risolto:
                    return FenneMex.Utils.SColorString.SegnalazioneRisolto;
                default:
                    return "white";
            }
        }

        /// <summary>
        /// Each character of serviziCoinvolti is a flag for the service whose key is its index; for
        /// example, "0101" adds cards for keys 1 and 3 when those keys are in the list.
        /// </summary>
        private string BuildServiziCoinvoltiTag(string serviziCoinvolti)
        {
            var html = @"<div class='scrolling-wrapper'>";
            for (int i=0; i < serviziCoinvolti.Length; ++i)
            {
                // A flag for a position with no service in the list (past its end) names no known
                // service and is skipped.
                if (serviziCoinvolti[i] == '1' && ListaServizi != null && ListaServizi.ListaServiziImpattabili.ContainsKey(i))
                {
                    // The service value is converted to text and HTML-encoded before it goes into
                    // the card.
                    html = html + @"<div class='card'>" + WebUtility.HtmlEncode(Convert.ToString(ListaServizi.ListaServiziImpattabili[i])) + "</div>";
                }
            }
            html = html + "</div>";
            return html;
        }

        internal void Disconnect()
        {
            // The handlers are removed before the manager disconnects, so no event from that
            // disconnect reaches this view model.
            CrossDravofenSupportManager.Current.OnListaServiziChanged -= Current_OnListaServiziChanged;
            CrossDravofenSupportManager.Current.OnSegnalazioniChanged -= Current_OnSegnalazioniChanged;
            CrossDravofenSupportManager.Current.Disconnect();
        }
    }
}
