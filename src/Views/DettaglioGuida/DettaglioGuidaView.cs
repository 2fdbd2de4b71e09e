/*
 * Builds the full detail panel for one appointment as a form-style TableView. A "Candidato"
 * section comes first: surname, name, the optional mobile and address rows, the permit expiry, and
 * an agenda row. A "Prenotazione" section follows: an optional note, then the time, vehicle,
 * instructor and mandatory-drive rows. Optional rows are added only when AppointmentDetails
 * returns a non-empty string. The agenda, mobile and address cells are exposed through properties
 * with private setters. The mobile and address properties stay null when their row is omitted, so
 * any code using them must check for null.
 */
using FenneMex.Models;
using FenneMex.Utils;
using FenneMex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenneMex.Views.DettaglioGuida
{
    public class DettaglioGuidaView : StackLayout
    {
        const string guidaTableSectionTitle = "Prenotazione";
        const string candidatoTableSectionTitle = "Candidato";

        const string surnameCellImageUrl = "ic_id_card_cognome.png";
        const string surnameCellTitle = "Cognome";

        const string nameCellImageUrl = "ic_id_card_nome.png";
        const string nameCellTitle = "Nome";

        const string orarioCellImageUrl = "ic_clock.png";
        const string orarioCellTitle = "Orario della guida";

        const string obbligatoriaCellImageUrl = "ic_guida_obbligatoria.png";
        const string obbligatoriaCellTitle = "Guida obbligatoria";

        const string scadenzaFoglioRosaCellImageUrl = "ic_pink_paper.png";
        const string scadenzaFoglioRosaCellTitle = "Scadenza foglio rosa";

        const string agendaCandidatoCellImageUrl = "ic_candidate_agenda.png";
        const string agendaCandidatoCellTitle = "Agenda personale del candidato";
        const string statisticheCellSubTitle = "Lista delle guide prenotate e fatte";

        const string cellularCellImageUrl = "ic_phone.png";
        const string cellularCellTitle = "Cellulare";

        const string addressCellImageUrl = "ic_google_maps.png";
        const string addressCellTitle = "Indirizzo di residenza";

        const string noteCellImageUrl = "ic_document.png";
        const string noteCellTitle = "Note";

        const string veicoloCellTitle = "Veicolo utilizzato";
        const string istruttoreCellTitle = "Istruttore assegnato";

        /// <summary>
        /// Always created; its value is the fixed subtitle text, not appointment data.
        /// </summary>
        public SViewCell statisticheGuideCell { get; private set; }

        /// <summary>
        /// Null unless the appointment has a non-empty mobile number.
        /// </summary>
        public SViewCell cellularCell { get; private set; }

        /// <summary>
        /// Null unless the appointment has a non-empty address.
        /// </summary>
        public SViewCell addressCell { get; private set; }

        public DettaglioGuidaView(AppointmentDetails _appointment)
        {
            BackgroundColor = Color.White;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            // Null marks an omitted row; the checks below replace it only when a value exists.
            cellularCell = null;
            addressCell = null;

            TableView tableViewLayout = new TableView()
            {
                BackgroundColor = Color.White,
                RowHeight = 60
            };
            tableViewLayout.Intent = TableIntent.Form;

            TableRoot rootTableView = new TableRoot();
            var candidatoTableSection = new TableSection();
            candidatoTableSection.Title = candidatoTableSectionTitle;

            var sectionTableGuida = new TableSection();
            sectionTableGuida.Title = guidaTableSectionTitle;

            // Cells are built before either section, but their order on screen follows the order
            // of the Add calls below.
            var surnameCell = new SViewCell(surnameCellImageUrl, surnameCellTitle, _appointment.GetSurname());
            var nameCell = new SViewCell(nameCellImageUrl, nameCellTitle, _appointment.GetName());


            var orarioGuidaCell = new SViewCell(orarioCellImageUrl, orarioCellTitle, _appointment.GetStringOrarioGuida());

            var veicoloCell = new SViewCell(ImageManager.GetImageVehicle(_appointment.GetImageVeicoloGuida()), veicoloCellTitle, _appointment.GetVeicoloGuida());

            var istruttoreCell = new SViewCell(ImageManager.GetImageInstructor(_appointment.GetImageIstruttore()), istruttoreCellTitle, _appointment.GetIstruttoreGuida());

            var obbligatoriaCell = new SViewCell(obbligatoriaCellImageUrl, obbligatoriaCellTitle, _appointment.GetGuidaObbligatoria());

            var scadenzaFoglioRosaCell = new SViewCell(scadenzaFoglioRosaCellImageUrl, scadenzaFoglioRosaCellTitle, _appointment.GetScadenzaFoglioRosa());

            // Unlike the other rows, the third argument is a constant description rather than a
            // value read from the appointment.
            statisticheGuideCell = new SViewCell(agendaCandidatoCellImageUrl, agendaCandidatoCellTitle, statisticheCellSubTitle);

            // The candidate section has four to six rows: surname, name, optional mobile, optional
            // address, expiry and agenda. With no mobile and no address it has four.
            candidatoTableSection.Add(surnameCell);
            candidatoTableSection.Add(nameCell);
            var cellularNumber = _appointment.GetCellNumber();
            // For an empty number, no cell is created and cellularCell remains null.
            if (!string.IsNullOrEmpty(cellularNumber))
            {
                cellularCell = new SViewCell(cellularCellImageUrl, cellularCellTitle, cellularNumber);
                candidatoTableSection.Add(cellularCell);
            }

            var address = _appointment.GetAddress();
            if (!string.IsNullOrEmpty(address))
            {
                addressCell = new SViewCell(addressCellImageUrl, addressCellTitle, address);
                candidatoTableSection.Add(addressCell);
            }
            candidatoTableSection.Add(scadenzaFoglioRosaCell);
            candidatoTableSection.Add(statisticheGuideCell);

            // When present, the note becomes the first row of the booking section, ahead of the
            // time row.
            var note = _appointment.GetNoteGuida();
            if (!string.IsNullOrEmpty(note))
            {
                var noteGuidaCell = new SViewCell(noteCellImageUrl, noteCellTitle, note);
                sectionTableGuida.Add(noteGuidaCell);
            }

            sectionTableGuida.Add(orarioGuidaCell);
            sectionTableGuida.Add(veicoloCell);
            sectionTableGuida.Add(istruttoreCell);
            sectionTableGuida.Add(obbligatoriaCell);

            // The candidate section is added first, so it appears above the booking section.
            rootTableView.Add(candidatoTableSection);
            rootTableView.Add(sectionTableGuida);
            tableViewLayout.Root = rootTableView;

            Children.Add(tableViewLayout);
        }
    }
}
