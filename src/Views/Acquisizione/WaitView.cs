/*
 * Shows a fixed waiting message centred on a white background, with the flex items stacked in a
 * column.
 */
using FenneMex.Utils;
using Xamarin.Forms;

namespace FenneMex.Views.Acquisizione
{
    public class WaitView : FlexLayout
    {
        private const string _waitingMessage = "Dispositivo pronto per l'acquisizione dei dati";

        public Label deviceName;
        public WaitView()
        {
            BackgroundColor = Color.White;

            deviceName = new Label();

            var message = new Label();
            message.Text = _waitingMessage;

            this.Direction = Xamarin.Forms.FlexDirection.Column;
            this.AlignItems = Xamarin.Forms.FlexAlignItems.Center;
            // SpaceEvenly puts equal space above and below the message.
            this.JustifyContent = FlexJustify.SpaceEvenly;

            Children.Add(message);
        }
    }
}
