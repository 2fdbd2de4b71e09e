/*
 * Checks that phone.BootScreen shows the login page with its username and password entries, and
 * that a Login button can be found.
 */
using Xunit;

namespace FenneMex.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootShowsTheLoginPageWithItsEntriesAndButton()
        {
            using (var phone = Harness.Boot())
            {
                Assert.Contains("--- page LoginPage ---", phone.BootScreen);
                Assert.Contains("[UsernameEntry]", phone.BootScreen);
                Assert.Contains("[PasswordEntry]", phone.BootScreen);
                Assert.True(phone.Find("button \"Login\"") > 0);
            }
        }
    }
}
