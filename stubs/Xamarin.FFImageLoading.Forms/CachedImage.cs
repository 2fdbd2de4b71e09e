// Stands in for FFImageLoading.Forms.CachedImage (Xamarin.FFImageLoading.Forms): an image view whose source
// (SourceProperty, Aspect) is the one of Xamarin.Forms.Image, so the screen shows it like any image.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
