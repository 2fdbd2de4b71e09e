/*
 * Builds a white, read-only detail panel for one appointment. It uses a form-style TableView with
 * a single untitled section of SViewCell rows. Each row pairs an icon and a title constant with a
 * value read from AppointmentDetails. The vehicle and instructor icons are resolved through
 * ImageManager from the appointment's image values. The note cell is always created, but it is
 * added only when the note text is non-empty.
 */
using Xamarin.Forms;
using FenneMex.Models;
using FenneMex.ViewModels;
using FenneMex.Utils;
using FFImageLoading.Forms;
using Syncfusion.XForms.Buttons;

namespace FenneMex.Views.DettaglioGuida
{
    public class DettaglioGuidaLiberaView : StackLayout
    {
        const string subjectCellImageUrl = "ic_oggetto.png";
        const string subjectCellTitle = "Oggetto";

        const string orarioCellImageUrl = "ic_clock.png";
        const string orarioCellTitle = "Orario della guida";

        const string noteCellImageUrl = "ic_document.png";
        const string noteCellTitle = "Note";

        const string veicoloCellTitle = "Veicolo utilizzato";
        const string istruttoreCellTitle = "Istruttore assegnato";

        public DettaglioGuidaLiberaView(AppointmentDetails _appointment)
        {
            BackgroundColor = Color.White;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;

            // Every row gets a fixed height of 60, because uneven row heights are not enabled.
            TableView tableViewLayout = new TableView()
            {
                BackgroundColor = Color.White,
                RowHeight = 60
            };
            tableViewLayout.Intent = TableIntent.Form;

            TableRoot rootTableView = new TableRoot();
            var sectionTable = new TableSection();

            var subjectCell = new SViewCell(subjectCellImageUrl, subjectCellTitle, _appointment.GetSubject());

            var orarioGuidaCell = new SViewCell(orarioCellImageUrl, orarioCellTitle, _appointment.GetStringOrarioGuida());

            // The icon comes from ImageManager rather than a fixed file name, so it varies with
            // the appointment's vehicle.
            var veicoloCell = new SViewCell(ImageManager.GetImageVehicle(_appointment.GetImageVeicoloGuida()), veicoloCellTitle, _appointment.GetVeicoloGuida());

            var istruttoreCell = new SViewCell(ImageManager.GetImageInstructor(_appointment.GetImageIstruttore()), istruttoreCellTitle, _appointment.GetIstruttoreGuida());

            string note = _appointment.GetNoteGuida();
            var noteCell = new SViewCell(noteCellImageUrl, noteCellTitle, note);

            // sections
            sectionTable.Add(subjectCell);
            sectionTable.Add(orarioGuidaCell);
            sectionTable.Add(veicoloCell);
            sectionTable.Add(istruttoreCell);
            // A null or empty note leaves that row out, so the section shows four rows instead of
            // five.
            if (!string.IsNullOrEmpty(note))
            {
                sectionTable.Add(noteCell);
            }

            // The root is attached before the section is added to it; the TableView holds this
            // same TableRoot instance, so the order does not change what is shown.
            tableViewLayout.Root = rootTableView;
            rootTableView.Add(sectionTable);

            Children.Add(tableViewLayout);
        }
    }
}
