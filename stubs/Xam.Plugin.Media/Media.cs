// Stands in for Xam.Plugin.Media (Plugin.Media): the phone's camera app. TakePhotoAsync opens the camera and
// completes when the host delivers the picture taken (`photo FILE` on the device stand-in) or the user goes back.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
    }

    public sealed class MediaFile : IDisposable
    {
        readonly Func<Stream> streamGetter;
        bool disposed;

        public MediaFile(Func<Stream> streamGetter)
        {
            this.streamGetter = streamGetter;
        }

        public Stream GetStream()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(MediaFile));
            }
            return streamGetter();
        }

        public void Dispose()
        {
            disposed = true;
        }
    }

    public interface IMedia
    {
        Task<bool> Initialize();

        bool IsCameraAvailable { get; }

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static readonly Lazy<IMedia> implementation = new Lazy<IMedia>(() => new MediaImplementation(), true);

        public static IMedia Current => implementation.Value;
    }

    public class MediaImplementation : IMedia
    {
        readonly object gate = new object();
        TaskCompletionSource<MediaFile> pending;

        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsCameraAvailable => true;

        /// <summary>host side: true while the camera is open, waiting for a picture.</summary>
        public bool IsTakingPhoto
        {
            get
            {
                lock (gate)
                {
                    return pending != null;
                }
            }
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            lock (gate)
            {
                if (pending != null)
                {
                    throw new InvalidOperationException("Only one operation can be active at a time");
                }
                pending = new TaskCompletionSource<MediaFile>(TaskCreationOptions.RunContinuationsAsynchronously);
                return pending.Task;
            }
        }

        /// <summary>host side: the camera takes the picture in <paramref name="jpegFile"/>; it is stored in the
        /// app's pictures folder and handed to the app.</summary>
        public void DeliverPhoto(string jpegFile)
        {
            TaskCompletionSource<MediaFile> source;
            lock (gate)
            {
                source = pending;
                pending = null;
            }
            if (source == null)
            {
                throw new InvalidOperationException("The camera is not open.");
            }
            string folder = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Pictures");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture) + ".jpg");
            File.Copy(jpegFile, path, true);
            source.SetResult(new MediaFile(() => File.OpenRead(path)));
        }

        /// <summary>host side: the user leaves the camera without a picture (the app gets null).</summary>
        public void CancelPhoto()
        {
            TaskCompletionSource<MediaFile> source;
            lock (gate)
            {
                source = pending;
                pending = null;
            }
            source?.SetResult(null);
        }
    }
}
