using System;
using FenneMex.Models;
using FenneMex.Views.DettaglioGuida;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenneMex.Pages
{
    /// <summary>
    /// Lesson detail opened from the agenda: the candidate's lesson, or the free drive when there is
    /// no candidate. The candidate's agenda, phone and address rows open the statistics page, the
    /// dialer and the map.
    /// </summary>
    public class AppointmentDetailsPage : BasePage
    {
        const string TitleText = "Dettaglio guida";

        public AppointmentDetailsPage(AppointmentDetails appointmentDetails)
        {
            Title = TitleText;
            BackgroundColor = Color.White;

            if (appointmentDetails.IsFreeDrive())
            {
                Content = new DettaglioGuidaLiberaView(appointmentDetails);
                return;
            }

            var dettaglioGuidaView = new DettaglioGuidaView(appointmentDetails);

            dettaglioGuidaView.statisticheGuideCell.Tapped += async (s, e) =>
                await Navigation.PushAsync(new StatisticheGuidePage(appointmentDetails.GetDravofenId()));

            // Phone and address rows exist only when the candidate has them.
            if (dettaglioGuidaView.cellularCell != null)
            {
                dettaglioGuidaView.cellularCell.Tapped += (s, e) =>
                    Launcher.OpenAsync(new Uri("tel:" + appointmentDetails.GetCellNumber()));
            }

            if (dettaglioGuidaView.addressCell != null)
            {
                dettaglioGuidaView.addressCell.Tapped += (s, e) =>
                    Launcher.OpenAsync(new Uri("geo:0,0?q=" + Uri.EscapeDataString(appointmentDetails.GetAddress())));
            }

            Content = dettaglioGuidaView;
        }
    }
}
