/*
 * Changes the device name in its popup through the settings menu, then boots a second instance on
 * the same data folder to check that the name survives a restart.
 */
using Xunit;

namespace FenneMex.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void DeviceNameTypedInThePopupIsShownAndKeptAfterARestart()
        {
            // Both boots share this folder, which is what carries the name from one to the other.
            string data = Harness.NewFolder();
            using (var phone = Harness.Boot(data: data))
            {
                Harness.SignIn(phone);
                phone.Send("tap " + phone.Find("[HamburgerButton]"));
                phone.Send("tap " + phone.Find("label \"Impostazioni\""));
                phone.Send("tap " + phone.Find("label \"Nome del dispositivo\""));
                Assert.Contains("--- popup PopupDeviceNamePage", phone.LastScreen);

                phone.Send("type " + phone.Find("entry") + " Tablet aula 2");
                string screen = phone.Send("tap " + phone.Find("button \"OK\""));

                Assert.Contains("--- page SettingsPage", screen);
                Assert.Contains("label \"Tablet aula 2\"", screen);
            }
            // There is no SignIn call here: the second instance goes straight to the menu.
            using (var phone = Harness.Boot(data: data))
            {
                phone.Send("tap " + phone.Find("[HamburgerButton]"));
                string screen = phone.Send("tap " + phone.Find("label \"Impostazioni\""));

                Assert.Contains("label \"Tablet aula 2\"", screen);
            }
        }
    }
}
