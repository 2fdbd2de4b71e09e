namespace FenneMex.CloudService
{
    /// <summary>
    /// Version "major.minor" of the web authentication: the app handles every session whose major
    /// version is not newer than its own.
    /// </summary>
    public class VersioneAuthentication
    {
        public int Major { get; private set; }
        public int Minor { get; private set; }

        public VersioneAuthentication(int major, int minor)
        {
            Major = major;
            Minor = minor;
        }

        /// <summary>
        /// True when this major version is newer than the other's.
        /// </summary>
        public bool VersioneMajorMaggiore(VersioneAuthentication altra)
        {
            return Major > altra.Major;
        }
    }
}
