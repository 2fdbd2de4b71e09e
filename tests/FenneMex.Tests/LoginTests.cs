/*
 * Checks sign-in and what it leaves in the phone's data folder. A successful sign-in stores the
 * school id. A wrong password leads back to the login page. Stored credentials sign a new boot
 * straight in until logout, and after logout a boot starts on an empty login page.
 */
using System.IO;
using DeviceStandIn;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenneMex.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SignInOpensMainPageAndStoresTheSchool()
        {
            string data = Harness.NewFolder();
            using (var phone = Harness.Boot(data: data))
            {
                Assert.Contains("--- page MainPage ---", Harness.SignIn(phone));
            }
            // Settings are kept in shared_prefs/default.json inside the phone's data folder, and
            // MultisedeIdKey holds the school the user signed into.
            var settings = JObject.Parse(File.ReadAllText(Path.Combine(data, "shared_prefs", "default.json")));
            Assert.Equal("AS0001", (string)settings["MultisedeIdKey"]);
        }

        [Fact]
        public void WrongPasswordStaysStoredCredentialsSignInAgainUntilLogout()
        {
            string data = Harness.NewFolder();
            using (var phone = Harness.Boot(data: data))
            {
                Assert.Contains("Username o password non corretti.", Harness.SignIn(phone, password: "sbagliata"));
                // "alert 1" closes the error dialog and leaves the login page open for another
                // try.
                Assert.Contains("--- page LoginPage ---", phone.Send("alert 1"));
                Harness.SignIn(phone);
                Logout(phone);
                // Signed in again in the same run, the home page connects to the cloud and shows its menu.
                Assert.Contains("[HamburgerButton]", Harness.SignIn(phone));
            }
            // Each boot reuses the same data folder. The second starts signed in from the stored
            // credentials, and after its logout the third starts on the login page with an empty
            // password.
            using (var phone = Harness.Boot(data: data))
            {
                Assert.Contains("[HamburgerButton]", phone.BootScreen);
                Logout(phone);
            }
            using (var phone = Harness.Boot(data: data))
            {
                Assert.Contains("--- page LoginPage ---", phone.BootScreen);
                Assert.Contains("[PasswordEntry] \"\"", phone.BootScreen);
            }
        }

        /// <summary>
        /// Opens the menu, taps Logout and checks that the login page comes back.
        /// </summary>
        static void Logout(Phone phone)
        {
            phone.Send("tap " + phone.Find("[HamburgerButton]"));
            Assert.Contains("--- page LoginPage ---", phone.Send("tap " + phone.Find("label \"Logout\"")));
        }
    }
}
