// Stands in for the Android IPlatformServices of Xamarin.Forms.Platform.Android: the UI thread and its timers, the
// named font sizes of Android, hashing, streams and the app's isolated storage, and plain native sizes for layout.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class AndroidPlatformServices : IPlatformServices
    {
        readonly UiThread ui;

        public AndroidPlatformServices(UiThread ui)
        {
            this.ui = ui;
        }

        public bool IsInvokeRequired => !ui.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// This stub always reports Light. Xamarin.Forms on Android reads the device's night mode
        /// and reports Dark or Light.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => ui.Post(action);

        public Ticker CreateTicker() => new AndroidTicker(ui);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    text.Append(b.ToString("x2"));
                }
                return text.ToString();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default:
                    if (typeof(Entry).IsAssignableFrom(targetElementType) || typeof(Editor).IsAssignableFrom(targetElementType) || typeof(SearchBar).IsAssignableFrom(targetElementType))
                    {
                        return 18;
                    }
                    return 14;
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return useOldSizes ? 18 : 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                default:
                    throw new ArgumentOutOfRangeException(nameof(size));
            }
        }

        /// <summary>
        /// In this stub every name gives Color.Default. Xamarin.Forms on Android maps its named
        /// platform colors to the system's color resources.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            WebRequest request = WebRequest.Create(uri);
            using (cancellationToken.Register(request.Abort))
            using (WebResponse response = await request.GetResponseAsync().ConfigureAwait(false))
            using (Stream body = response.GetResponseStream())
            {
                var copy = new MemoryStream();
                await body.CopyToAsync(copy).ConfigureAwait(false);
                copy.Position = 0;
                return copy;
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            new AppStorage(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "isolated_storage"));

        public void OpenUriAction(Uri uri) => Xamarin.Essentials.Launcher.OpenAsync(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Tick()
            {
                if (callback())
                {
                    ui.PostDelayed(Tick, interval);
                }
            }
            ui.PostDelayed(Tick, interval);
        }

        /// <summary>host side: raised when the app asks to close.</summary>
        public static event Action QuitRequested;

        public void QuitApplication() => QuitRequested?.Invoke();

        /// <summary>
        /// A plain measure of the native control: text at about half its font size per character, wrapped to the
        /// width constraint, one line high; controls without text take a touch target's size.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Xamarin.Forms on Android measures the native view through its renderer, but this
            // stub only estimates from text length and font size. For example, a Label of 10
            // characters at font size 14 has charWidth 7, width 70 and lineHeight 16.8, so with no
            // padding it asks for 70 by 16.8.
            string text = null;
            double fontSize = 14;
            double padding = 0;
            double minHeight = 0;
            switch (view)
            {
                case Label label:
                    text = label.FormattedText?.ToString() ?? label.Text;
                    fontSize = label.FontSize;
                    break;
                case Button button:
                    text = button.Text;
                    fontSize = button.FontSize;
                    padding = 16;
                    minHeight = 48;
                    break;
                case Entry entry:
                    text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
                    fontSize = entry.FontSize;
                    padding = 8;
                    minHeight = 48;
                    break;
                case Editor editor:
                    text = editor.Text;
                    fontSize = editor.FontSize;
                    padding = 8;
                    minHeight = 48;
                    break;
                case Picker picker:
                    text = picker.SelectedItem?.ToString() ?? picker.Title;
                    fontSize = picker.FontSize;
                    padding = 8;
                    minHeight = 48;
                    break;
                case DatePicker datePicker:
                    text = datePicker.Date.ToString(datePicker.Format);
                    fontSize = datePicker.FontSize;
                    padding = 8;
                    minHeight = 48;
                    break;
                default:
                    return new SizeRequest(new Size(40, 40));
            }
            text = text ?? string.Empty;
            double charWidth = fontSize * 0.5;
            double lineHeight = fontSize * 1.2;
            double width = text.Length * charWidth + 2 * padding;
            int lines = 1;
            if (!double.IsPositiveInfinity(widthConstraint) && width > widthConstraint && widthConstraint > 2 * padding + charWidth)
            {
                lines = (int)Math.Ceiling(text.Length * charWidth / (widthConstraint - 2 * padding));
                width = widthConstraint;
            }
            double height = Math.Max(minHeight, lines * lineHeight + padding);
            return new SizeRequest(new Size(width, height), new Size(Math.Min(width, charWidth * 2 + 2 * padding), height));
        }
    }

    /// <summary>The Forms ticker on the UI thread. Animations are off on this device (the developer option "animator
    /// duration scale" at 0, which Forms reads as SystemEnabled false), so Forms ends animations at once.</summary>
    public class AndroidTicker : Ticker
    {
        static readonly TimeSpan Frame = TimeSpan.FromMilliseconds(16);
        readonly UiThread ui;
        bool enabled;

        public AndroidTicker(UiThread ui)
        {
            this.ui = ui;
        }

        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
            if (enabled)
            {
                return;
            }
            enabled = true;
            long start = Environment.TickCount;
            void Frame()
            {
                if (enabled)
                {
                    SendSignals(Environment.TickCount - (int)start);
                    ui.PostDelayed(Frame, AndroidTicker.Frame);
                }
            }
            ui.PostDelayed(Frame, AndroidTicker.Frame);
        }

        protected override void DisableTimer()
        {
            enabled = false;
        }
    }

    /// <summary>The Forms device information of the phone: its display metrics.</summary>
    public class AndroidDeviceInfo : DeviceInfo
    {
        readonly global::Android.Util.DisplayMetrics metrics;

        public AndroidDeviceInfo(global::Android.Util.DisplayMetrics metrics)
        {
            this.metrics = metrics;
            // This stub reads the orientation once, at construction. The library's
            // AndroidDeviceInfo updates it when the activity's configuration changes.
            CurrentOrientation = metrics.HeightPixels >= metrics.WidthPixels ? DeviceOrientation.Portrait : DeviceOrientation.Landscape;
        }

        public override Size PixelScreenSize => new Size(metrics.WidthPixels, metrics.HeightPixels);

        public override Size ScaledScreenSize => new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);

        public override double ScalingFactor => metrics.Density;
    }

    /// <summary>The system styles of Device.Styles, as the Android text appearances give them.</summary>
    public class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var dictionary = new ResourceDictionary();
            dictionary[Device.Styles.TitleStyleKey] = TextStyle(24);
            dictionary[Device.Styles.SubtitleStyleKey] = TextStyle(16);
            dictionary[Device.Styles.BodyStyleKey] = TextStyle(14);
            dictionary[Device.Styles.CaptionStyleKey] = TextStyle(12);
            dictionary[Device.Styles.ListItemTextStyleKey] = TextStyle(16);
            dictionary[Device.Styles.ListItemDetailTextStyleKey] = TextStyle(14);
            return dictionary;
        }

        static Style TextStyle(double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }

    /// <summary>The app's isolated storage: a folder of the app's private storage.</summary>
    public class AppStorage : IIsolatedStorageFile
    {
        readonly string root;

        public AppStorage(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }
}
