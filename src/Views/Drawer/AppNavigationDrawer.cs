/*
 * Builds the app's side navigation drawer: a white table of icon rows for agenda, services,
 * authenticator, settings and logout, with texts taken partly from App.TextResources and partly
 * from fixed Italian strings. The table becomes the drawer content. The header is borrowed from a
 * MainDrawerSettings built with its parameterless constructor.
 */
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;

namespace FenneMex.Views.Drawer
{
    public class AppNavigationDrawer : SfNavigationDrawer
    {
        /// <summary>
        /// Cell fields are public so the owning page can reach each row after construction; no tap
        /// handling is attached here.
        /// </summary>
        public TableView menuItemsTableView;
        public TableRoot items;
        public TableSection cells;
        public SViewCell agendaCell;
        public SViewCell acquisireDatiCandidatoCell;
        public SViewCell impostazioniCell;
        public SViewCell logoutCell;
        public SViewCell dravofenSupportCell;
        public SViewCell dravofenAuthenticator;

        public AppNavigationDrawer()
        {
            agendaCell = new SViewCell(
                "ic_agenda_istruttore.png",
                App.TextResources.GetString("InstructorsAgenda"),
                ""
            );
            acquisireDatiCandidatoCell = new SViewCell("ic_tablet_wifi_menu.png", App.TextResources.GetString("AcquisisiciDatiCandidato"), App.TextResources.GetString("foto_firma_GDPR"));
            dravofenSupportCell = new SViewCell("ic_services.png", "Servizi DRAVOFEN", "Stato dei servizi DRAVOFEN");
            dravofenAuthenticator = new SViewCell("ic_qr_code.png", "DRAVOFEN Authenticator", "Servizio di autenticazione DRAVOFEN");
            // AutomationId gives UI tests a stable handle on the settings row.
            impostazioniCell = new SViewCell("ic_settings.png", App.TextResources.GetString("Impostazioni"), "")
            {
                AutomationId = "SettingButton",
            };
            logoutCell = new SViewCell("ic_logout.png", App.TextResources.GetString("logout"), App.TextResources.GetString("LogoutAccount"));
            menuItemsTableView = new TableView
            {
                BackgroundColor = Color.White,
                RowHeight = 60,
                // Lets the services row below take its own height.
                HasUnevenRows = true,
            };

            items = new TableRoot();
            cells = new TableSection()
            {
                agendaCell,
                dravofenSupportCell,
                dravofenAuthenticator
            };
            cells.Add(impostazioniCell);
            cells.Add(logoutCell);

            items.Add(cells);
            menuItemsTableView.Root = items;

            // The services row stays in the section but is drawn with zero height, so it is hidden
            // without changing the order of the other rows.
            dravofenSupportCell.Height = 0;

            // A separate MainDrawerSettings is created only to take its built header; a footer
            // height of 0 leaves no footer space.
            DefaultDrawerSettings = new MainDrawerSettings()
            {
                DrawerHeaderView = new MainDrawerSettings().DrawerHeaderView,
                DrawerContentView = menuItemsTableView,
                DrawerFooterHeight = 0,
            };
        }
    }
}
