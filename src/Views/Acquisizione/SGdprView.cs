/*
 * Builds the privacy-consent screen as a three-row grid: a tab bar on top, a bold heading, and a
 * scrollable list of three consent questions. Each question is a label whose sentence has a bold
 * middle part, followed by a horizontal radio group with a "give consent" and a "deny consent"
 * button. The three radio groups and the tab bar are public fields, so surrounding code reads the
 * user's choices and handles the tab bar buttons through them. Everything is built in the
 * constructor, and no handlers are attached here.
 */
namespace FenneMex.Views.Acquisizione
{
    using FenneMex.Utils;
    using Syncfusion.XForms.Buttons;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public class SGdprView : Grid
    {
        #region Costanti

        /// <summary>
        /// Each consent sentence is kept as three pieces (start, bold middle, end) so the
        /// constructor can turn them into three spans and bold only the middle piece; changing one
        /// consent text means editing all three of its pieces together.
        /// </summary>
        private const string _ConsensoDidatticoPermissionStartNormal = "Per quanto riguarda il trattamento dei dati finalizzato ";
        private const string _ConsensoDidatticoPermissionMiddleBold = "all'invio di informazioni relative ai servizi (didattici e amministrativi) forniti dall'autoscuola";
        private const string _ConsensoDidatticoPermissionEndNormal = " ai propri clienti:";

        private const string _ConsensoRinnovoPermissionStartNormal = "Per quanto riguarda il trattamento dei dati finalizzato ";
        private const string _ConsensoRinnovoPermissionMiddleBold = "alla proposta di rinnovo della sua patente";
        private const string _ConsensoRinnovoPermissionEndNormal = " presso l'autoscuola:";

        private const string _ConsensoFotoPermissionStartNormal = "Per quanto riguarda le ";
        private const string _ConsensoFotoPermissionMiddleBold = "fotografie e/o i video per la pubblicazione a titolo gratuito sul sito internet dell'autoscuola";
        private const string _ConsensoFotoPermissionEndNormal = " e/o sulle pagine dell'autoscuola presenti presso i principali social network:";
        #endregion

        /// <summary>
        /// One group per consent question. No button is given an IsChecked value here, so the
        /// initial selection is whatever the radio controls default to, and readers of these fields
        /// should allow for no answer.
        /// </summary>
        public SfRadioGroup ConsensoDidatticoRadioGroup;
        public SfRadioGroup ConsensoRinnovoRadioGroup;
        public SfRadioGroup ConsensoFotoRadioGroup;

        /// <summary>
        /// Kept as a field so callers can reach the tab bar built at the end of the constructor.
        /// </summary>
        public TabBarView tabBar;

        public SGdprView()
        {
            BackgroundColor = Color.White;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;

            // Rows 0 and 1 size to their content (tab bar and heading). Row 2 is star-sized and
            // takes the remaining height, so the ScrollView placed there is bounded by the screen
            // and scrolls when the consent list is taller.
            RowDefinition auto = new RowDefinition();
            auto.Height = GridLength.Auto;

            RowDefinition star = new RowDefinition();
            star.Height = GridLength.Star;

            // The same Auto RowDefinition instance is added for both the first and second rows.
            RowDefinitions.Add(auto);
            RowDefinitions.Add(auto);
            RowDefinitions.Add(star);

            // Font size depends on the device idiom: a tablet gets the Small named size and any
            // other idiom gets Large. The same ternary is repeated for every span and radio button
            // below.
            Label infoText = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Informativa sulla privacy - Reg. UE n. 679/2016 (GDPR)"
            };

            // The spans are added in start, middle, end order, so the rendered label reads as one
            // sentence with only the middle span in bold.
            FormattedString infoConsentoDidattico = new FormattedString();
            infoConsentoDidattico.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoDidatticoPermissionStartNormal, FontAttributes = FontAttributes.None });
            infoConsentoDidattico.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoDidatticoPermissionMiddleBold, FontAttributes = FontAttributes.Bold });
            infoConsentoDidattico.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoDidatticoPermissionEndNormal, FontAttributes = FontAttributes.None });

            // A Thickness of (16, 0) gives 16 units of left and right margin and none at the top
            // or bottom, indenting the text inside the full-width stack.
            Label labelConsentoDidattico = new Label();
            labelConsentoDidattico.Margin = new Thickness(16, 0);
            labelConsentoDidattico.FormattedText = infoConsentoDidattico;

            FormattedString infoConsentoRinnovo = new FormattedString();
            infoConsentoRinnovo.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoRinnovoPermissionStartNormal, FontAttributes = FontAttributes.None });
            infoConsentoRinnovo.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoRinnovoPermissionMiddleBold, FontAttributes = FontAttributes.Bold });
            infoConsentoRinnovo.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoRinnovoPermissionEndNormal, FontAttributes = FontAttributes.None });

            Label labelConsentoRinnovo = new Label();
            labelConsentoRinnovo.Margin = new Thickness(16, 0);
            labelConsentoRinnovo.FormattedText = infoConsentoRinnovo;

            FormattedString infoConsentoFotoVideo = new FormattedString();
            infoConsentoFotoVideo.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoFotoPermissionStartNormal, FontAttributes = FontAttributes.None });
            infoConsentoFotoVideo.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoFotoPermissionMiddleBold, FontAttributes = FontAttributes.Bold });
            infoConsentoFotoVideo.Spans.Add(new Span { FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)), Text = _ConsensoFotoPermissionEndNormal, FontAttributes = FontAttributes.None });

            Label labelConsentoFoto = new Label();
            labelConsentoFoto.Margin = new Thickness(16, 0);
            labelConsentoFoto.FormattedText = infoConsentoFotoVideo;

            // The horizontal orientation places the two buttons side by side. Each button uses
            // CenterAndExpand, so they share the row width equally.
            ConsensoDidatticoRadioGroup = new SfRadioGroup();
            ConsensoDidatticoRadioGroup.HorizontalOptions = LayoutOptions.FillAndExpand;
            ConsensoDidatticoRadioGroup.Orientation = StackOrientation.Horizontal;

            // The deny button is created first but added to its group second, so on screen it
            // appears after the give button.
            SfRadioButton ConsensoDidatticoNegatoElement = new SfRadioButton
            {
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Nego il consenso",
                Margin = new Thickness(0, 8),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CheckedColor = SColor.BlueDravofenColor,
                UncheckedColor = SColor.BlueDravofenColor,
                TextColor = SColor.SuperDarkGrey
            };
            SfRadioButton ConsensoDidatticoDatoElement = new SfRadioButton
            {
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Do il consenso",
                Margin = new Thickness(0, 8),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CheckedColor = SColor.BlueDravofenColor,
                UncheckedColor = SColor.BlueDravofenColor,
                TextColor = SColor.SuperDarkGrey
            };
            // The order of adding children sets the display order: "Do il consenso" first, then
            // "Nego il consenso". The same order is used for all three groups.
            ConsensoDidatticoRadioGroup.Children.Add(ConsensoDidatticoDatoElement);
            ConsensoDidatticoRadioGroup.Children.Add(ConsensoDidatticoNegatoElement);

            // Built the same way as the first group, differing only in the field it is assigned
            // to.
            ConsensoRinnovoRadioGroup = new SfRadioGroup();
            ConsensoRinnovoRadioGroup.HorizontalOptions = LayoutOptions.FillAndExpand;
            ConsensoRinnovoRadioGroup.Orientation = StackOrientation.Horizontal;

            SfRadioButton ConsensoRinnovoNegatoElement = new SfRadioButton
            {
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Nego il consenso",
                Margin = new Thickness(0, 8),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CheckedColor = SColor.BlueDravofenColor,
                UncheckedColor = SColor.BlueDravofenColor,
                TextColor = SColor.SuperDarkGrey
            };
            SfRadioButton ConsensoRinnovoDatoElement = new SfRadioButton
            {
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Do il consenso",
                Margin = new Thickness(0, 8),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CheckedColor = SColor.BlueDravofenColor,
                UncheckedColor = SColor.BlueDravofenColor,
                TextColor = SColor.SuperDarkGrey
            };
            ConsensoRinnovoRadioGroup.Children.Add(ConsensoRinnovoDatoElement);
            ConsensoRinnovoRadioGroup.Children.Add(ConsensoRinnovoNegatoElement);

            // Third group, again with the give button added before the deny button.
            ConsensoFotoRadioGroup = new SfRadioGroup();
            ConsensoFotoRadioGroup.HorizontalOptions = LayoutOptions.FillAndExpand;
            ConsensoFotoRadioGroup.Orientation = StackOrientation.Horizontal;

            SfRadioButton ConsensoFotoNegatoElement = new SfRadioButton
            {
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Nego il consenso",
                Margin = new Thickness(0, 8),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CheckedColor = SColor.BlueDravofenColor,
                UncheckedColor = SColor.BlueDravofenColor,
                TextColor = SColor.SuperDarkGrey
            };
            SfRadioButton ConsensoFotoDatoElement = new SfRadioButton
            {
                FontSize = Device.Idiom == TargetIdiom.Tablet ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Do il consenso",
                Margin = new Thickness(0, 8),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                CheckedColor = SColor.BlueDravofenColor,
                UncheckedColor = SColor.BlueDravofenColor,
                TextColor = SColor.SuperDarkGrey
            };
            ConsensoFotoRadioGroup.Children.Add(ConsensoFotoDatoElement);
            ConsensoFotoRadioGroup.Children.Add(ConsensoFotoNegatoElement);

            // The order of Children sets the vertical order: each question label sits directly
            // above its own radio group. Start alignment keeps the stack at the top of the scroll
            // area rather than stretched.
            StackLayout checkboxStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Children = {
                    labelConsentoDidattico,
                    ConsensoDidatticoRadioGroup,
                    labelConsentoRinnovo,
                    ConsensoRinnovoRadioGroup,
                    labelConsentoFoto,
                    ConsensoFotoRadioGroup
                }
            };

            // Only the consent list scrolls. The tab bar and heading stay fixed in the grid rows
            // above.
            ScrollView ViewScrollViewElement = new ScrollView
            {
                Content = checkboxStackLayout
            };

            // TabBarView swaps the literal "Indietro" for its AppSettings tag and shows "AVANTI" as
            // given; TabbarSignatureView swaps both.
            tabBar = new TabBarView("CONSENSI GDPR", "AVANTI", "Indietro");

            // Grid.Children.Add takes the column and then the row, so everything goes in column 0,
            // and rows 0, 1 and 2 match the Auto, Auto and Star definitions above.
            Children.Add(tabBar, 0, 0);
            Children.Add(infoText, 0, 1);
            Children.Add(ViewScrollViewElement, 0, 2);
        }
    }
}
