namespace FenneMex.Utils
{
    public class ImageManager
    {
        const string PNG_EXTENSION = ".png";
        const string VEICOLO = "veicolo";
        const string ISTRUTTORE = "istruttore";

        public static string GetImageVehicle(int pngVeicolo)
        {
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
            float compress = 0.75f;
            float compress1 = 0.50f;
            float compress2 = 0.25f;

            int TO_MEGABYTE = 1000000;

            if (CurrentSize(height, width) / TO_MEGABYTE <= 6)
            {
                return 1;
            }

            if (CurrentSize(height, width, compress) / TO_MEGABYTE <= 6)
            {
                return compress;
            }

            if (CurrentSize(height, width, compress1) / TO_MEGABYTE <= 6)
            {
                return compress1;
            }
            return compress2;
        }

        /// <summary>
        /// Scaling applies to both sides, so 0.5 leaves a quarter of the pixels.
        /// </summary>
        private float CurrentSize(int height, int width, float Scalefactor = 1)
        {
            return Scalefactor * height * (Scalefactor*width);
        }
    }
}
