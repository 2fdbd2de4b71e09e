/*
 * Builds the login screen in code, choosing a phone or a tablet login view by device idiom. Both
 * branches wire the view the same way, binding the username and password entries to the view model
 * and the button to LoginCommand.
 */
using Xamarin.Forms;
using FenneMex.Interfaces;
using FenneMex.Models;
using FenneMex.ViewModels;
using FenneMex.Views.Login;

namespace FenneMex.Pages
{
    public class LoginPage : BasePage
    {
        private LoginViewModel ViewModel => BindingContext as LoginViewModel;

        public LoginPage()
        {
            //Navigation Bar hidden
            NavigationPage.SetHasNavigationBar(this, false);

            //Binding Context binded to the View Model
            BindingContext = new LoginViewModel(Navigation);

            // The phone and tablet branches differ only in the view type they create.
            if(Device.Idiom == TargetIdiom.Phone) // solo per Smartphone
            {
                //Login View
                LoginViewPhone loginViewPhone = new LoginViewPhone();

                BackgroundImageSource = "ic_sfondo.png";

                //Binding Username
                loginViewPhone.username.SetBinding(Entry.TextProperty, nameof(ViewModel.Username));

                //Binding Password
                loginViewPhone.password.SetBinding(Entry.TextProperty, nameof(ViewModel.Password));

                // Pressing return in the password field runs LoginCommand directly, the same
                // command bound to the button.
                loginViewPhone.password.Completed += (s, e) => ViewModel.LoginCommand.Execute(null);

                //Binding click event to login Command
                loginViewPhone.loginButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, nameof(ViewModel.LoginCommand));

                Content = loginViewPhone;
            } 
            else //solo per tablet
            {
                //Login View
                LoginViewTablet loginViewTablet = new LoginViewTablet();

                BackgroundImageSource = "ic_sfondo.png";

                //Binding Username
                loginViewTablet.username.SetBinding(Entry.TextProperty, nameof(ViewModel.Username));

                //Binding Password
                loginViewTablet.password.SetBinding(Entry.TextProperty, nameof(ViewModel.Password));

                loginViewTablet.password.Completed += (s, e) => ViewModel.LoginCommand.Execute(null);

                //Binding click event to login Command
                loginViewTablet.loginButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, nameof(ViewModel.LoginCommand));

                Content = loginViewTablet;
            }

            // Runs after the content and bindings are in place, so any values StartCommand sets on
            // Username or Password reach the entries.
            ViewModel.StartCommand.Execute(null);
        }
    }
}
