/*
 * Builds a welcome screen as a two-row grid. The top row holds a tab bar with "Annulla" and
 * "AVANTI". The bottom row holds a flex layout with the candidate's greeting, plus an image placed
 * in the same cell at the right. Font sizes are 28 on phones and 40 elsewhere.
 */
using System;
using FenneMex.Models;
using FenneMex.Utils;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace FenneMex.Views.Acquisizione
{
    public class WelcomeView : Grid
    {
        public TabBarView tabBar;
        /// <summary>
        /// The parameterless constructor leaves the grid empty, with no rows and no tab bar.
        /// </summary>
        public WelcomeView()
        {
            
        }

        public WelcomeView(SCandidate candidate)
        {

            BackgroundColor = Color.White;

            // The header row takes the tab bar's height (50 on phones, 100 elsewhere), and the
            // body row takes the remaining height.
            var rowHeader = new RowDefinition { Height = GridLength.Auto } ;
            var rowBody = new RowDefinition { Height = GridLength.Star };
            RowDefinitions.Add(rowHeader);
            RowDefinitions.Add(rowBody);

            var flexLayout = new FlexLayout
            {
                BackgroundColor = Color.White,
                Direction = FlexDirection.Column,
                AlignItems = Xamarin.Forms.FlexAlignItems.Center,
                JustifyContent = FlexJustify.SpaceEvenly
            };

            var formattedWelcomeMessage = new FormattedString();
            // The "\n\r\n\r" sequences put blank lines between the greeting, the name and the
            // prompt.
            formattedWelcomeMessage.Spans.Add(new Span { Text = "Benvenuta/o \n\r\n\r", FontAttributes = FontAttributes.None, FontSize = Device.Idiom == TargetIdiom.Phone ? 28 : 40 });
            // The candidate's name goes in bold; candidate must not be null, because Name is read
            // directly.
            formattedWelcomeMessage.Spans.Add(new Span { Text = candidate.Name + "\n\r\n\r", FontAttributes = FontAttributes.Bold, FontSize = Device.Idiom == TargetIdiom.Phone ? 28 : 40 });
            formattedWelcomeMessage.Spans.Add(new Span { Text = "Premi 'Avanti' per continuare", FontAttributes = FontAttributes.None, FontSize = Device.Idiom == TargetIdiom.Phone ? 28 : 40 });
            var welcomeMessage = new Label 
            { 
                VerticalOptions = LayoutOptions.Center, 
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = SColor.NavigationBarColor,
                FontSize = Device.Idiom == TargetIdiom.Phone ? 28 : 40,
                FormattedText = formattedWelcomeMessage,
            };

			var headerImage = new Image { Source = "ic_increase.png" };

			headerImage.HorizontalOptions = LayoutOptions.End;
            headerImage.Margin = new Thickness(0, 0, 16, 0);
            headerImage.Aspect = Aspect.AspectFit;
            // The image is a quarter of the screen width; for example, a width of 400 gives 100.
            headerImage.WidthRequest = App.DisplayScreenWidth / 4;

            tabBar = new TabBarView("", "AVANTI", "Annulla");

            Children.Add(tabBar,0,0);
            Children.Add(flexLayout,0,1);
            // The image shares row 1 with the flex layout and is added after it, so it is drawn on
            // top, aligned to the right.
            Children.Add(headerImage,0,1);

            flexLayout.Children.Add(welcomeMessage);



        }
    }
}
