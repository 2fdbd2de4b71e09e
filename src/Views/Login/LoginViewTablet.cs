/*
 * Builds the tablet login screen as a scroll view: a translucent rounded frame holding the logo,
 * the username and password inputs and a login button, with a footer label below. The entries and
 * the button are public fields, and no login action is attached here. Within this class only focus
 * movement, password reveal and width adaptation are handled. OnSizeAllocated resizes the layout
 * whenever the allocated size changes, switching between a full-width form in portrait and a
 * half-width centered form in landscape.
 */
using Xamarin.Forms;
using FenneMex.Utils;
using Syncfusion.XForms.Buttons;

namespace FenneMex.Views.Login
{
    public class LoginViewTablet : ScrollView
    {
        /// <summary>
        /// Holds the last allocated size, so OnSizeAllocated reworks the layout only when the size
        /// really changes. Both start at 0, so the first real allocation always applies.
        /// </summary>
        double width;
        double height;
        /// <summary>
        /// Tracks whether the password is currently shown; it starts false to match IsPassword
        /// being true on the entry.
        /// </summary>
        bool IsPasswordVisible;
        public Entry password;
        public Entry username;
        public SfButton loginButton;
        StackLayout pageLayout;
        public LoginViewTablet()
        {
            // Opacity 0.75 applies to the whole frame, including its contents, which gives the
            // form a see-through look.
            Frame formFrame = new Frame
            {
                CornerRadius = 12,
                Opacity = 0.75,
                Margin = new Thickness(16, 0),
                BackgroundColor = SColor.SuperDarkGrey,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            Label dravofenCloudLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = "DRAVOFEN Cloud",
                TextColor = Color.WhiteSmoke,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 30
            };

            Image logo = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                WidthRequest = 80,
                Margin = new Thickness(0, 16),
                Source = "ic_nuvola_bianca.png"
            };
            StackLayout logoLabelStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children = { logo, dravofenCloudLabel }
            };

            password = new Entry
            {
                IsPassword = true,
                TextColor = Color.WhiteSmoke,
            };
            username = new Entry
            {
                TextColor = Color.WhiteSmoke,
            };
            // Pressing return in the username field moves focus straight to the password field.
            username.Completed += (s, e) =>
            {
                password.Focus();
            };

            //Show Password image
            Image showPasswordImage = new Image
            {
                Source = "ic_show_psw.png",
                Aspect = Aspect.AspectFit,
                GestureRecognizers =
                {
                    new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            // The entry's IsPassword takes the flag's old value, then the flag
                            // flips. The first tap sets IsPassword to false (text shown) and the
                            // flag to true. The second tap sets IsPassword back to true.
                            password.IsPassword = IsPasswordVisible;
                            IsPasswordVisible = !IsPasswordVisible;
                        })
                    }
                }
            };
            // The password entry is hosted inside the STextInput through InputView, with a lock
            // icon before it and the reveal image after it.
            STextInput passwordInput = new STextInput("Password", "")
            {
                LeadingView = new Image { Source = "ic_lock.png", Aspect = Aspect.AspectFit },
                TrailingView = showPasswordImage,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                InputView = password
            };
            STextInput usernameInput = new STextInput("Username", "")
            {
                LeadingView = new Image { Source = "ic_account.png", Aspect = Aspect.AspectFit },
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                InputView = username
            };

            loginButton = new SfButton
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "Login",
                FontSize = 20,
                TextColor = SColor.SuperDarkGrey,
                MinimumWidthRequest = 80,
                BackgroundColor = Color.White,
                WidthRequest = 100,
                Margin = new Thickness(0, 16, 0, 0),
                CornerRadius = new Thickness(12)
            };

            Label footerLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 24),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Text = "DRAVOFEN Veltario Multimedia",
                TextColor = SColor.SuperDarkGrey,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };

            StackLayout vStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { usernameInput, passwordInput, loginButton }
            };

            StackLayout spacingStack = new StackLayout
            {
                Margin = new Thickness(16),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { logoLabelStack, vStackLayout }
            };

            formFrame.Content = spacingStack;

            // pageLayout is kept as a field because OnSizeAllocated changes its width and
            // alignment.
            pageLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                Children = { formFrame, footerLabel }
            };

            Content = pageLayout;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;

                // Portrait, where height is greater than width, fills the full width; otherwise
                // the form is centered at half width. For example, 768 by 1024 gives a width of
                // 768, and 1024 by 768 gives 512, centered. A square size takes the half-width
                // branch.
                pageLayout.HorizontalOptions = height > width ? LayoutOptions.FillAndExpand : LayoutOptions.Center;
                pageLayout.WidthRequest = height > width ? width : width / 2;
            }
        }
    }
}
