/*
 * Builds image file names for vehicles and instructors from a number, and picks a scale factor
 * that keeps an image at or under about six megapixels.
 */
namespace FenneMex.Utils
{
    public class ImageManager
    {
        const string PNG_EXTENSION = ".png";
        const string VEICOLO = "veicolo";
        const string ISTRUTTORE = "istruttore";

        public static string GetImageVehicle(int pngVeicolo)
        {
            // For example, 3 gives "veicolo3.png".
            return VEICOLO + pngVeicolo + PNG_EXTENSION;
        }

        public static string GetImageInstructor(int pngInstructor)
        {
            return ISTRUTTORE + pngInstructor + PNG_EXTENSION;
        }

        /// <summary>
        /// Picks the largest of 1, 0.75 and 0.5 that keeps pixels at or under 6 million, else 0.25.
        /// </summary>
        public float ScaleFactor(int height, int width)
        {
            float threeQuarters = 0.75f;
            float half = 0.50f;
            float quarter = 0.25f;

            int PIXELS_PER_MEGAPIXEL = 1000000;

            // CurrentSize returns a float, so the division is not truncated: 6.5 million pixels
            // gives 6.5 and fails the test. For example, 4000×3000 is 12 million, 0.75 gives 6.75
            // million, and 0.5 gives 3 million, so the result is 0.5.
            if (CurrentSize(height, width) / PIXELS_PER_MEGAPIXEL <= 6)
            {
                return 1;
            }

            if (CurrentSize(height, width, threeQuarters) / PIXELS_PER_MEGAPIXEL <= 6)
            {
                return threeQuarters;
            }

            if (CurrentSize(height, width, half) / PIXELS_PER_MEGAPIXEL <= 6)
            {
                return half;
            }
            return quarter;
        }

        private float CurrentSize(int height, int width, float Scalefactor = 1)
        {
            // Both sides are scaled, so the area shrinks by the square of the factor.
            return Scalefactor * height * (Scalefactor*width);
        }
    }
}
