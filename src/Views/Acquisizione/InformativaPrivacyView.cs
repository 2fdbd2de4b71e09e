/*
 * Builds the privacy-notice page shown during acquisition. It is a white grid whose constructor
 * places only the tab bar, and a layout method chosen by the caller adds the title and the GDPR
 * notice text. AsTabletView and AsPhoneView both fill the same two rows below the bar. They differ
 * in title size, body font and whether the body can scroll. The constructor creates the row
 * definitions both methods rely on, and only one of the two methods should be called, once, since
 * a second call would stack another title and body in the same cells.
 */
using Xamarin.Forms;

using FenneMex.ViewModels.Acquisizione;

namespace FenneMex.Views.Acquisizione
{
    /// <summary>
    /// A grid of three rows: row 0 holds the tab bar, row 1 the centred bold title and row 2 the
    /// notice body.
    /// </summary>
    public class InformativaPrivacyView : Grid
    {
        /// <summary>
        /// Public so code outside the view can reach the bar built in the constructor; it is
        /// assigned once and never replaced.
        /// </summary>
        public TabBarView tabBar;

        public InformativaPrivacyView()
        {
            // The two Auto rows size to the tab bar and the title, and the Star row takes the
            // rest, so the body in row 2 gets all the height left after the bar and the heading.
            RowDefinition row1 = new RowDefinition { Height = GridLength.Auto };
            RowDefinition row2 = new RowDefinition { Height = GridLength.Auto };
            RowDefinition row3 = new RowDefinition { Height = GridLength.Star };
            RowDefinitions.Add(row1);
            RowDefinitions.Add(row2);
            RowDefinitions.Add(row3);

            BackgroundColor = Color.White;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;

            // The three captions are passed straight to the bar; this view attaches no handlers to
            // it.
            tabBar = new TabBarView("INFORMATIVA PRIVACY", "AVANTI", "Indietro");

            // Only the bar is placed here; rows 1 and 2 stay empty until AsTabletView or
            // AsPhoneView runs.
            Children.Add(tabBar, 0, 0);
        }

        /// <summary>
        /// Tablet layout: the heading uses the large Title named size and the body goes straight
        /// into row 2 with no ScrollView, so on a tablet the whole notice has to fit within the
        /// height of the Star row.
        /// </summary>
        public void AsTabletView()
        {
            Label title = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                Text = "Informativa sulla privacy - Reg. UE n. 679/2016 (GDPR)"
            };

            // The body uses MagicLabel rather than a plain Label and sets no font size of its own;
            // the 16-unit side margins keep the text off the screen edges. The notice text is
            // repeated word for word in AsPhoneView, so any change to the wording has to be made
            // in both places.
            Label text = new MagicLabel
            {
                Margin = new Thickness(16, 0, 16, 0),
                Text = "Gentile Cliente,\n\r" +
                       "per noi la Sua privacy è importante, ed è per questo che, in base al Regolamento Europeo in materia di protezione dei dati personali n. 679 / 2016, la informiamo di come utilizziamo, conserviamo e proteggiamo i Suoi dati personali.\n\r\n\r" +
                       "Categorie di dati personali, finalità e motivi legali: chiediamo i suoi dati personali per questi motivi:\n\r" +
                       "1) Per tenerla informata su tutti servizi(didattici e amministrativi) offerti dall'Autoscuola\n\r" +
                       "2) Per proporle il rinnovo della sua patente presso l'autoscuola; queste informazioni potranno esserle inviate sia con modalità automatizzate (ad es. email, sms, applicazioni per messaggeria istantanea, ecc.) sia con modalità non automatizzate (ad es.  posta ordinaria, telefono con operatore, ecc.)\n\r" +
                       "3) Per poterla coinvolgere in fotografie e/ o video per la pubblicazione sul sito internet dell'autoscuola e/o sulle pagine dell'autoscuola presso i principali social network(come, a titolo di esempio, facebook, youtube... ). Utilizzeremo le riprese e le immagini esclusivamente a fini pubblicitari e promozionali dell'autoscuola. NON utilizzeremo le riprese in contesti diversi o in ambiti tali da " +
                       " pregiudicare " +
                       " la " +
                       " dignità personale e/o il decoro dei partecipanti.\n\r\n\r" +
                       "Modalità del trattamento: tratteremo i suoi dati sia con sistemi informatici, sia con supporti cartacei. In entrambi i casi adotteremo tutte le misure per garantire la loro sicurezza e riservatezza. Non trasferiremo i Suoi dati personali al di fuori dell'Unione Europea.\n\r\n\r" +
                       "Natura del trattamento: per poterla informare su tutte le iniziative della nostra autoscuola, e/ o per poterla coinvolgere in foto o video, il conferimento dei Suoi dati è facoltativo." +
                       "Se non ci darà l'autorizzazione all'utilizzo dei suoi dati non potremo tenerla informata su tutte le iniziative della nostra autoscuola e coinvolgerla in eventuali fotografie e / o video.\n\r\n\r" +
                       "Comunicazione del trattamento: i Suoi dati personali potranno essere comunicati a:\n\r" +
                       "   -  autorità ed enti pubblici competenti per lo svolgimento di tutte le attività legate all'incarico che ci ha affidato.\n\r" +
                       "   -  eventuali responsabili esterni del trattamento da noi nominati allo svolgimento di alcune attività collegate alle finalità sopra elencate.\n\r\n\r" +
                       "Conservazione dei dati personali: conserveremo i Suoi dati personali per il periodo stabilito dalle norme in vigore, e necessario per l'adempimento di tutti gli obblighi contrattuali con Lei in essere. I Suoi dati forniti per le altre finalità saranno conservati fino alla scadenza della Sua patente, in modo da poter proporle il rinnovo presso la nostra autoscuola in caso di Suo consenso.\n\r\n\r" +
                       "Diritti dell'interessato: In qualsiasi momento può contattare questa autoscuola per richiedere l'accesso, la rettifica o la cancellazione dei Suoi dati personali, la portabilità dei dati, la limitazione di trattamento dei dati personali, per opporsi al trattamento dei Suoi dati personali e per presentare un reclamo all'autorità di controllo."
            };

            // Column 0 in both cases: the Auto row under the bar takes the heading and the Star
            // row takes the body.
            this.Children.Add(title, 0, 1);
            this.Children.Add(text, 0, 2);
        }

        /// <summary>
        /// Phone layout: the heading drops to the Default named size and the body to Small, so more
        /// of the notice fits on a narrow screen.
        /// </summary>
        public void AsPhoneView()
        {
            Label title = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                Text = "Informativa sulla privacy - Reg. UE n. 679/2016 (GDPR)"
            };

            // A plain Label with the same 16-unit margins and the same notice text as the tablet
            // body, at Small size.
            Label text = new Label
            {
                Margin = new Thickness(16, 0, 16, 0),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = "Gentile Cliente,\n\r" +
                       "per noi la Sua privacy è importante, ed è per questo che, in base al Regolamento Europeo in materia di protezione dei dati personali n. 679 / 2016, la informiamo di come utilizziamo, conserviamo e proteggiamo i Suoi dati personali.\n\r\n\r" +
                       "Categorie di dati personali, finalità e motivi legali: chiediamo i suoi dati personali per questi motivi:\n\r" +
                       "1) Per tenerla informata su tutti servizi(didattici e amministrativi) offerti dall'Autoscuola\n\r" +
                       "2) Per proporle il rinnovo della sua patente presso l'autoscuola; queste informazioni potranno esserle inviate sia con modalità automatizzate (ad es. email, sms, applicazioni per messaggeria istantanea, ecc.) sia con modalità non automatizzate (ad es.  posta ordinaria, telefono con operatore, ecc.)\n\r" +
                       "3) Per poterla coinvolgere in fotografie e/ o video per la pubblicazione sul sito internet dell'autoscuola e/o sulle pagine dell'autoscuola presso i principali social network(come, a titolo di esempio, facebook, youtube... ). Utilizzeremo le riprese e le immagini esclusivamente a fini pubblicitari e promozionali dell'autoscuola. NON utilizzeremo le riprese in contesti diversi o in ambiti tali da " +
                       " pregiudicare " +
                       " la " +
                       " dignità personale e/o il decoro dei partecipanti.\n\r\n\r" +
                       "Modalità del trattamento: tratteremo i suoi dati sia con sistemi informatici, sia con supporti cartacei. In entrambi i casi adotteremo tutte le misure per garantire la loro sicurezza e riservatezza. Non trasferiremo i Suoi dati personali al di fuori dell'Unione Europea.\n\r\n\r" +
                       "Natura del trattamento: per poterla informare su tutte le iniziative della nostra autoscuola, e/ o per poterla coinvolgere in foto o video, il conferimento dei Suoi dati è facoltativo." +
                       "Se non ci darà l'autorizzazione all'utilizzo dei suoi dati non potremo tenerla informata su tutte le iniziative della nostra autoscuola e coinvolgerla in eventuali fotografie e / o video.\n\r\n\r" +
                       "Comunicazione del trattamento: i Suoi dati personali potranno essere comunicati a:\n\r" +
                       "   -  autorità ed enti pubblici competenti per lo svolgimento di tutte le attività legate all'incarico che ci ha affidato.\n\r" +
                       "   -  eventuali responsabili esterni del trattamento da noi nominati allo svolgimento di alcune attività collegate alle finalità sopra elencate.\n\r\n\r" +
                       "Conservazione dei dati personali: conserveremo i Suoi dati personali per il periodo stabilito dalle norme in vigore, e necessario per l'adempimento di tutti gli obblighi contrattuali con Lei in essere. I Suoi dati forniti per le altre finalità saranno conservati fino alla scadenza della Sua patente, in modo da poter proporle il rinnovo presso la nostra autoscuola in caso di Suo consenso.\n\r\n\r" +
                       "Diritti dell'interessato: In qualsiasi momento può contattare questa autoscuola per richiedere l'accesso, la rettifica o la cancellazione dei Suoi dati personali, la portabilità dei dati, la limitazione di trattamento dei dati personali, per opporsi al trattamento dei Suoi dati personali e per presentare un reclamo all'autorità di controllo."
            };

            this.Children.Add(title, 0, 1);
            // The body is wrapped in a ScrollView so the long notice scrolls inside the Star row
            // instead of being cut off at the row's height.
            this.Children.Add(new ScrollView { Content = text }, 0, 2);
        }
    }
}
