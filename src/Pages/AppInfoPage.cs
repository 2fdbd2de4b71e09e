/*
 * Builds a static information screen. The page's title, busy state and version text come from
 * bindings to an AppInfoViewModel that is created with the page's Navigation. Three fixed, centred
 * labels follow the version line, and all four are stacked inside a scroll view.
 */
namespace FenneMex.Pages
{
    using FenneMex.Utils;
    using FenneMex.ViewModels;
    using Xamarin.Forms;

    public class AppInfoPage : BasePage
    {
        AppInfoViewModel ViewModel => BindingContext as AppInfoViewModel;

        public AppInfoPage()
        {
            BackgroundColor = Color.White;
            // Sets an empty back-button title, so a page pushed from here shows only the back
            // arrow with no text beside it.
            NavigationPage.SetBackButtonTitle(this, string.Empty);
            // The bindings below find "Title", "IsBusy" and "VersionText" on this view model by
            // name, so renaming one of those properties silently leaves its value unset.
            BindingContext = new AppInfoViewModel(Navigation);
            this.SetBinding(TitleProperty, "Title");
            this.SetBinding(IsBusyProperty, "IsBusy");

            var versionLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, TextColor = SColor.Black };
            versionLabel.SetBinding(Label.TextProperty, "VersionText");

            var developedByLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Sviluppata da Studio Esempio SRL",
                TextColor = SColor.Black
            };

            var siteLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "www.studio-esempio.example",
                TextColor = SColor.Black
            };

            var copyrightLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Copyright 2019 Studio Esempio SRL. All rights reserved.",
                TextColor = SColor.Black
            };

            // CenterAndExpand centres the labels vertically when they fit on screen, and the
            // ScrollView still lets them scroll on short screens, with the scroll bar hidden.
            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = 10,
                    Children =
                    {
                        versionLabel,
                        developedByLabel,
                        siteLabel,
                        copyrightLabel
                    }
                }
            };

            Content = scrollView;
        }

    }



}
