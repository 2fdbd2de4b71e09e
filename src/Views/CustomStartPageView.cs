/*
 * Builds a settings page where the user picks which of three pages opens at startup, shown as a
 * radio group inside a framed card under a description label. The saved choice is read once from
 * AppSettings.StartPage when the page is created. Every change in the group is written straight
 * back as the chosen option's index.
 */
using FenneMex.Pages;
using FenneMex.Utils;
using Syncfusion.XForms.Buttons;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using FenneMex.SettingsService;

namespace FenneMex.Views
{
     public class CustomStartPageView : BasePage
    {
        private string customPageDescriptionText = "Seleziona di seguito la pagina d'avvio dell'applicazione";

        /// <summary>
        /// List order defines the stored values: Home is 0, the second entry 1, the third 2.
        /// </summary>
        private ObservableCollection<string> _customPagesDescription = new ObservableCollection<string> { "Home", "Agenda Istruttore", "Acquisizione Dati" };
        /// <summary>
        /// Captured once at construction; a start page changed elsewhere later is not reflected
        /// until a new page instance is built.
        /// </summary>
        private int CurrentCustomStartPage = AppSettings.StartPage;

        public CustomStartPageView()
        {
            BackgroundColor = Color.White;
            Title = "Selezione pagina d'avvio";
           
            var customRadioGroup = new SfRadioGroup();

            for (int i = 0; i < _customPagesDescription.Count; i++)
            {
                // ClassId carries the option index as text so the handler can recover it; the
                // button whose index equals the saved value starts checked, and a saved value
                // outside 0 to 2 leaves none checked.
                var customRadioButton = new SfRadioButton() { ClassId = i.ToString(), IsChecked = CurrentCustomStartPage == i, FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Medium, typeof(Label)), 
                    Margin = new Thickness(0, 8), CheckedColor = SColor.BlueDravofenColor, UncheckedColor = SColor.BlueDravofenColor, Text = _customPagesDescription[i], TextColor = SColor.SuperDarkGrey, HorizontalOptions = LayoutOptions.StartAndExpand };
                customRadioGroup.Children.Add(customRadioButton);
            }
            // Subscribed only after every button is added with its initial state, so building the
            // group runs no handler and writes nothing.
            customRadioGroup.CheckedChanged += RadioGroup_CheckedChanged;


            Label customDescriptionLabel = new Label() { Text = customPageDescriptionText ,HorizontalOptions = LayoutOptions.CenterAndExpand, TextColor = SColor.SuperDarkGrey, FontSize = Device.Idiom == TargetIdiom.Phone ? 12 : 20 };

            Frame customFrame = new Frame()
            {
                Margin = 8,
                HasShadow = false,
                CornerRadius = 8,
                BackgroundColor = Color.WhiteSmoke,
                Content = customRadioGroup
            };


            var customStackLayout = new StackLayout()
            {
                Spacing = 8,
                Children = {
                    customDescriptionLabel,
                    customFrame }
            };

            Content = customStackLayout;

            
        }
        private void RadioGroup_CheckedChanged(object sender, Syncfusion.XForms.Buttons.CheckedChangedEventArgs e)
        {
            //Get the selected option from the RadioGroup.
            var element = ((SfRadioGroup)sender).CheckedItem;
            // Saved immediately; for example, checking the third option parses ClassId "2" and
            // stores 2.
            AppSettings.StartPage = int.Parse(element.ClassId);
        }
    }
}
