using FenneMex.Interfaces;
using Xamarin.Forms;

namespace FenneMex.AuthDravofenDatabase
{
    /// <summary>
    /// The platform's web authentication manager, one instance for the whole app.
    /// </summary>
    public static class CrossAuthDravofen
    {
        public static IAuthDravofen Current => DependencyService.Get<IAuthDravofen>();
    }
}
