/*
 * Declares switching screen orientation to landscape, portrait, or any except upside-down.
 */
namespace FenneMex.Interfaces
{
    public interface IOrientation
    {
        void SetLandscape();
        void SetPortrait();
        void AllButUpsideDown();
    }
}
