/*
 * Builds a login screen in code: a translucent dark card holding a logo and title row, a username
 * field, a password field with a show/hide icon, and a login button, with a footer label beneath
 * the card. The entries and the button are public fields, so code outside this view can read the
 * typed text and react to the button. Pressing return in the username field moves focus to the
 * password field. On every size change the view swaps between a stacked portrait arrangement and a
 * side-by-side landscape arrangement by changing the orientation, spacing and margins of layouts
 * it keeps as fields.
 */
using FenneMex.Utils;
using FenneMex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenneMex.Views.Login
{
    public class LoginViewPhone : ScrollView
    {
        /// <summary>
        /// Tracks whether the password is shown. It starts false to match the password entry, which
        /// starts masked with IsPassword = true.
        /// </summary>
        bool IsPasswordVisible = false;
        /// <summary>
        /// Last size applied by OnSizeAllocated. Both start at 0, so the first real allocation
        /// always differs and sets up the layout.
        /// </summary>
        double width, height;
        /// <summary>
        /// Kept as fields so OnSizeAllocated can reorient them after construction; they are
        /// assigned inside the Content initializer below.
        /// </summary>
        StackLayout logoLayout, mainLayout;
        Image logoImage;
        public Entry password, username;
        /// <summary>
        /// Public together with the two entries so code holding this view can use them; nothing in
        /// this class handles a click.
        /// </summary>
        public Syncfusion.XForms.Buttons.SfButton loginButton;
        public LoginViewPhone()
        {
            // The whole tree is built in one initializer, and the named fields are captured with
            // parenthesized assignments along the way. Every field is therefore set before the
            // Completed handler at the end of the constructor is attached.
            Content = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new Frame
                    {
                        // Opacity on the Frame also fades everything inside it, so the entries and
                        // the button are drawn at 75% as well.
                        CornerRadius = 12,
                        Opacity = 0.75,
                        Margin = new Thickness(16,0),
                        BackgroundColor = SColor.SuperDarkGrey,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Content = (mainLayout = new StackLayout
                        {
                            Margin = new Thickness(16),
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,

                            Children ={
                                //Top layout
                                (logoLayout = new StackLayout
                                {
                                    HorizontalOptions = LayoutOptions.Center,
                                    Orientation = StackOrientation.Horizontal,
                                    Children =
                                    {
                                        (logoImage = new Image{
                                            VerticalOptions = LayoutOptions.Center,
                                            HorizontalOptions = LayoutOptions.Center,
                                            Aspect = Aspect.AspectFit,
                                            WidthRequest = 80,
                                            Margin = new Thickness(0,16),
                                            Source = "ic_nuvola_bianca.png",

                                        }),
                                        new Label{
                                            VerticalOptions = LayoutOptions.Center,
                                            HorizontalOptions = LayoutOptions.Center,
                                            Text = "DRAVOFEN Cloud",
                                            TextColor = Color.WhiteSmoke,
                                            HorizontalTextAlignment = TextAlignment.Center,
                                            FontSize = 30,
                                            AutomationId = "appNameLabel"
                                        }
                                    }
                                }),

                                //USERNAME AND PASSWORD HOLDER
                                new StackLayout(){
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    Children =
                                    {
                                        new STextInput("Username","")
                                        {
                                            VerticalOptions = LayoutOptions.Center,
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            LeadingView = new Image{Source="ic_account.png",Aspect = Aspect.AspectFit},
                                            InputView = (username = new Entry { TextColor = Color.WhiteSmoke,AutomationId="UsernameEntry"})
                                        },
                                        new STextInput("Password","") {
                                            VerticalOptions = LayoutOptions.Center,
                                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                                            LeadingView = new Image{Source="ic_lock.png",Aspect = Aspect.AspectFit},
                                            TrailingView = new Image{Source="ic_show_psw.png",Aspect = Aspect.AspectFit,
                                                GestureRecognizers =
                                                {
                                                    new TapGestureRecognizer
                                                    {
                                                        // The lambda uses the password field, which is only
                                                        // assigned further down in this same initializer.
                                                        // That works because the command runs on a tap,
                                                        // after construction has finished.
                                                        Command = new Command(() =>
                                                        {
                                                            // Masking is set from the old flag before the flag
                                                            // flips, so the first tap shows the password and the
                                                            // next one masks it again.
                                                            password.IsPassword = IsPasswordVisible;
                                                            IsPasswordVisible = !IsPasswordVisible;
                                                        })
                                                    }
                                                }},
                                            InputView = (password = new Entry { IsPassword = true, TextColor = Color.WhiteSmoke,AutomationId="PasswordEntry" })},
                                        (loginButton = new Syncfusion.XForms.Buttons.SfButton()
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
                                            CornerRadius= new Thickness(12),
                                            AutomationId= "LoginSfButton"
                                        })
                                    }
                                }
                            }
                        }),
                    },
                    new Label{
                        Margin = new Thickness(0,0,0,24),
                        VerticalOptions = LayoutOptions.End,
                        HorizontalOptions = LayoutOptions.Center,
                        Text = "DRAVOFEN Veltario Multimedia",
                        TextColor = SColor.SuperDarkGrey,
                        FontAttributes = FontAttributes.Bold,
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
                    }
                }
            };
            // Attached after Content is built because username is still null until the initializer
            // assigns it.
            username.Completed += (s, e) => { password.Focus(); };
        }

        //methods to make form responsive
        protected override void OnSizeAllocated(double width, double height)
        {
            // The base call runs first so the ScrollView still lays out its content. The
            // orientation changes below then adjust that layout.
            base.OnSizeAllocated(width, height);
            // The method runs on every layout pass, often with the same size. The comparison skips
            // the rework unless the width or height actually changed.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                // Portrait 400x800 (height > width): the logo and title sit side by side,
                // mainLayout stacks vertically with spacing 0, and the logo keeps a 16 margin
                // above and below. Landscape 800x400: the logo stacks above the title, mainLayout
                // turns horizontal with the logo block beside the fields, spacing is 16, and the
                // margin is 0. A square size fails both tests, giving a vertical logo, a vertical
                // mainLayout, spacing 16 and margin 0.
                logoLayout.Orientation = height > width ? StackOrientation.Horizontal : StackOrientation.Vertical;
                mainLayout.Orientation = height < width ? StackOrientation.Horizontal : StackOrientation.Vertical;
                mainLayout.Spacing = height > width ? 0 : 16;
                logoImage.Margin = height > width ? new Thickness(0, 16) : new Thickness(0);

            }
        }
    }
}
