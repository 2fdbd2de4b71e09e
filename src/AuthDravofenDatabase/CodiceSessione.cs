using FenneMex.CloudService;

namespace FenneMex.AuthDravofenDatabase
{
    /// <summary>
    /// Code of an Auth QR code: "&lt;session id&gt;;&lt;major&gt;.&lt;minor&gt;", the web login session to
    /// authorise and the authentication version of the web page, e.g. "a1b2c3;1.1". The session id
    /// is a key of the cloud, so it cannot hold '.', '#', '$', '[', ']' or '/'.
    /// </summary>
    public class CodiceSessione
    {
        private readonly bool _isValid;

        public string IdSessione { get; private set; }
        public VersioneAuthentication VersioneAuth { get; private set; }

        public CodiceSessione(string codice)
        {
            var parti = (codice ?? string.Empty).Split(';');
            if (parti.Length == 2)
            {
                IdSessione = parti[0];
                var versione = parti[1].Split('.');
                if (versione.Length == 2 && int.TryParse(versione[0], out int major) && int.TryParse(versione[1], out int minor))
                {
                    VersioneAuth = new VersioneAuthentication(major, minor);
                    _isValid = IdSessione.Length > 0 && IdSessione.IndexOfAny(".#$[]/".ToCharArray()) < 0;
                }
            }
        }

        public bool IsValid()
        {
            return _isValid;
        }
    }
}
