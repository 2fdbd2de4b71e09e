using FenneMex.Interfaces;
using Xamarin.Forms;

namespace FenneMex.DravofenSupport
{
    /// <summary>
    /// The platform's services status manager, one instance for the whole app.
    /// </summary>
    public static class CrossDravofenSupportManager
    {
        public static IDravofenSupportManager Current => DependencyService.Get<IDravofenSupportManager>();
    }
}
