using FenneMex.Utils;
using Xamarin.Forms;

namespace FenneMex.Views
{
    /// <summary>
    /// Button of the app's popups, styled as the confirm or the cancel choice.
    /// </summary>
    public class CustomButton : Button
    {
        const string OkText = "OK";
        const string CancelText = "Annulla";

        public CustomButton()
        {
            FontAttributes = FontAttributes.Bold;
            CornerRadius = 8;
        }

        public void AsOkButton()
        {
            Text = OkText;
            BackgroundColor = SColor.BlueDravofenColor;
            TextColor = Color.White;
        }

        public void AsCancelButton()
        {
            Text = CancelText;
            BackgroundColor = Color.White;
            TextColor = SColor.BlueDravofenColor;
        }
    }
}
