/*
 * Declares retrieval of a photo image overlay, returned as an untyped object.
 */
namespace FenneMex.Interfaces
{
    public interface IPhotoOverlay
    {
        object GetImageOverlay();
    }
}
