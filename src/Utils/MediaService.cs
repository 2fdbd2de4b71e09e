/*
 * Turns an image file name into a FileImageSource. On iOS the name gets the IOSBaseImagePath
 * prefix; on every other platform the name is used unchanged.
 */
using Xamarin.Forms;

namespace FenneMex.Utils
{
    public class MediaService
    {
		const string IOSBaseImagePath = "";

		public static FileImageSource ResolveOSImagePath(string fileName)
		{
			string pathAndFileName = string.Empty;
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					pathAndFileName = $"{IOSBaseImagePath}{fileName}";
					break;
				case Device.Android:
					// Images in drawable do not need a path
					pathAndFileName = fileName;
					break;
				default:
					pathAndFileName = fileName;
					break;

			}
			return (FileImageSource)ImageSource.FromFile(pathAndFileName);
		}
	}
}
