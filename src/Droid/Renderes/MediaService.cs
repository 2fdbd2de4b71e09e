/*
 * Decodes image bytes, scales the bitmap so its longer side matches the given bound while keeping
 * the aspect ratio, and returns it re-encoded as quality-100 JPEG.
 */
using System.IO;

using Android.Content;
using Android.Graphics;

using FenneMex.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(FenneMex.Droid.Renderes.MediaService))]
namespace FenneMex.Droid.Renderes
{
	public class MediaService : IMediaService
	{
		public byte[] ResizeImage(byte[] imageData, float width, float height)
		{
			Android.Graphics.BitmapFactory.Options options = new Android.Graphics.BitmapFactory.Options()
			{
				InPurgeable = true
			};
			Bitmap bitmap = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, options);

			//make sure that the images don't exceed maximum widht and height and keep the original rapport
			float newHeight = 0;
			float newWidth = 0;
			int currentHeight = bitmap.Height;
			int currentWidth = bitmap.Width;

			// Taller images fix the height: 3000x4000 with height 800 gives ratio 5, width 600;
			// square or wider ones fix the width instead.
			if (currentHeight > currentWidth)
			{
				newHeight = height;
				float sizeRatio = currentHeight / height;
				newWidth = currentWidth / sizeRatio;
			}
			else
			{
				newWidth = width;
				float sizeRatio = currentWidth / width;
				newHeight = currentHeight / sizeRatio;
			}
			//scale image to fit in new rect
			Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(bitmap, (int)newWidth, (int)newHeight, true);
			// Each bitmap is recycled once it is no longer needed, freeing its pixel memory.
			bitmap.Recycle();
			using (var memStream = new MemoryStream())
			{
				scaledBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, memStream);
				scaledBitmap.Recycle();
				return memStream.ToArray();
			}
		}
	}
}
