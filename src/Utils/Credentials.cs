/*
 * Holds a username and a password; UsernamePasswordEmpty is true as soon as either one is null or
 * empty.
 */
namespace FenneMex.Utils
{
    public class Credentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UsernamePasswordEmpty => string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(Username);
    }
}
