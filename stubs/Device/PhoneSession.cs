// Part of the device stand-in (plays the Android phone and the Forms renderer): one app start. It starts the UI
// thread and MainActivity, keeps the pages' Appearing/Disappearing in step with the page on top, shows alerts and
// action sheets, and carries out the user's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.Views;
using FenneMex.Droid;
using Firebase.Database;
using Newtonsoft.Json.Linq;
using Plugin.FirebasePushNotification;
using Plugin.Media;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using ZXing;
using ZXing.Net.Mobile.Forms;
using AndroidPlatform = Xamarin.Forms.Platform.Android.Platform;

namespace DeviceStandIn
{
    public sealed class PhoneSession
    {
        const int StatusBarHeight = 24;
        const int NavigationBarHeight = 56;
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(60);
        static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(1000);
        static readonly TimeSpan Limit = TimeSpan.FromSeconds(30);

        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly StringBuilder notes = new StringBuilder();
        readonly List<string> cloudUrls = new List<string>();
        UiThread ui;
        MainActivity activity;
        List<Page> shown = new List<Page>();
        ScreenReader screen;
        bool syncing;
        bool landscape;
        volatile bool closed;

        sealed class Dialog
        {
            public string Title;
            public string Message;
            public List<(string text, Action answer)> Buttons = new List<(string, Action)>();
            public Action Cancel;
        }

        public bool Closed => closed;

        /// <summary>Starts the app as the launcher does and returns the first screen.</summary>
        public string Start(string[] args)
        {
            bool tablet = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--tablet":
                        tablet = true;
                        break;
                    case "--cloud":
                        string json = File.ReadAllText(args[++i]);
                        cloudUrls.AddRange(JObject.Parse(json).Properties().Select(p => p.Name));
                        FirebaseDatabase.LoadCloud(json);
                        break;
                    case "--data":
                        Xamarin.Essentials.FileSystem.AppDataDirectory = Path.GetFullPath(args[++i]);
                        break;
                    default:
                        throw new ArgumentException("unknown option " + args[i] + " (options: --tablet, --cloud FILE, --data DIR)");
                }
            }

            Xamarin.Essentials.Launcher.Opened += uri => Note("opened " + uri);
            AndroidPlatformServices.QuitRequested += () => closed = true;
            ui = UiThread.Start();
            ui.UnhandledException += Crash;
            ui.Invoke(() =>
            {
                // The phone's language is Italian, as the app's users have it.
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("it-IT");
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture;
                activity = new MainActivity();
                foreach (var metrics in new[] { activity.Resources.DisplayMetrics, Android.App.Application.Context.Resources.DisplayMetrics })
                {
                    // A 5" phone (1080x1920 at 420 dpi) or a 10" tablet (1600x2560 at 320 dpi).
                    metrics.WidthPixels = tablet ? 1600 : 1080;
                    metrics.HeightPixels = tablet ? 2560 : 1920;
                    metrics.Density = tablet ? 2f : 2.625f;
                    metrics.ScaledDensity = metrics.Density;
                }
                SKCanvasView.Density = activity.Resources.DisplayMetrics.Density;
                // Alerts and action sheets are not drawn here as they are by the Android platform,
                // which shows them as native dialogs. Each one is queued in dialogs and stays open
                // until an alert, tap or back command answers it. The screen shows only the newest
                // one.
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => ShowAlert(alert));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => ShowActionSheet(sheet));
                activity.PerformCreate(null);
                activity.PerformStart();
                ui.AfterEach = SyncPages;
                SyncPages();
            });
            WaitForIdle();
            return Screen();
        }

        void Note(string line)
        {
            lock (notes)
            {
                notes.Append("* ").Append(line).Append('\n');
            }
        }

        void Crash(Exception e)
        {
            Console.Error.WriteLine("The app crashed: " + e);
            Note("the app crashed: " + e.GetType().Name + ": " + e.Message);
            closed = true;
        }

        bool WaitingForUser()
        {
            lock (dialogs)
            {
                if (dialogs.Count > 0)
                {
                    return true;
                }
            }
            return ((MediaImplementation)CrossMedia.Current).IsTakingPhoto;
        }

        void WaitForIdle()
        {
            ui.WaitForIdle(Quiet, Settle, Limit, WaitingForUser);
        }

        #region dialogs
        void ShowAlert(AlertArguments alert)
        {
            var dialog = new Dialog { Title = alert.Title, Message = alert.Message, Cancel = () => alert.SetResult(false) };
            if (alert.Accept != null)
            {
                dialog.Buttons.Add((alert.Accept, () => alert.SetResult(true)));
            }
            if (alert.Cancel != null)
            {
                dialog.Buttons.Add((alert.Cancel, () => alert.SetResult(false)));
            }
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
        }

        void ShowActionSheet(ActionSheetArguments sheet)
        {
            var dialog = new Dialog { Title = sheet.Title, Cancel = () => sheet.SetResult(null) };
            if (sheet.Destruction != null)
            {
                dialog.Buttons.Add((sheet.Destruction, () => sheet.SetResult(sheet.Destruction)));
            }
            foreach (string button in sheet.Buttons ?? Enumerable.Empty<string>())
            {
                dialog.Buttons.Add((button, () => sheet.SetResult(button)));
            }
            if (sheet.Cancel != null)
            {
                dialog.Buttons.Add((sheet.Cancel, () => sheet.SetResult(sheet.Cancel)));
            }
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
        }

        Dialog TopDialog()
        {
            lock (dialogs)
            {
                return dialogs.LastOrDefault();
            }
        }

        void CloseDialog(Dialog dialog, Action answer)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
            }
            answer();
        }
        #endregion

        #region pages
        Application App => Application.Current;

        /// <summary>The pages shown, outermost first: the top modal (or the main page) and the current page of each
        /// container in it.</summary>
        List<Page> VisibleChain()
        {
            var chain = new List<Page>();
            if (App?.MainPage == null)
            {
                return chain;
            }
            IReadOnlyList<Page> modals = App.MainPage.Navigation.ModalStack;
            Page page = modals.Count > 0 ? modals[modals.Count - 1] : App.MainPage;
            while (page != null)
            {
                chain.Add(page);
                page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return chain;
        }

        /// <summary>As the Android renderers do: the pages leaving the screen disappear, the pages coming on it appear.</summary>
        void SyncPages()
        {
            if (syncing || closed)
            {
                return;
            }
            syncing = true;
            try
            {
                // The chain is compared again after each round because Appearing and Disappearing
                // handlers may push or pop pages. It stops once the chain is stable, or after 20
                // rounds even if it is still changing. The Android renderers have no such cap and
                // fire once per navigation.
                for (int round = 0; round < 20; round++)
                {
                    List<Page> chain = VisibleChain();
                    if (chain.SequenceEqual(shown))
                    {
                        break;
                    }
                    List<Page> old = shown;
                    shown = chain;
                    // Pages that leave get Disappearing innermost first, and pages that arrive get
                    // Appearing outermost first. Going from [Nav, A] to [Nav, B] sends
                    // A.Disappearing before B.Appearing.
                    foreach (Page page in Enumerable.Reverse(old).Where(p => !chain.Contains(p)))
                    {
                        page.SendDisappearing();
                    }
                    foreach (Page page in chain.Where(p => !old.Contains(p)))
                    {
                        page.SendAppearing();
                    }
                }
                foreach (Page page in shown)
                {
                    AndroidPlatform.Render(page, activity);
                }
                FollowOrientation();
                Render();
            }
            finally
            {
                syncing = false;
            }
        }

        /// <summary>The screen turns when the app asks for another orientation (MainActivity.RequestedOrientation).</summary>
        void FollowOrientation()
        {
            bool wanted;
            switch (activity.RequestedOrientation)
            {
                case ScreenOrientation.Landscape:
                case ScreenOrientation.SensorLandscape:
                case ScreenOrientation.ReverseLandscape:
                case ScreenOrientation.UserLandscape:
                    wanted = true;
                    break;
                default:
                    // Portrait, or free again: the phone is held upright, as at the start.
                    wanted = false;
                    break;
            }
            if (wanted == landscape)
            {
                return;
            }
            landscape = wanted;
            foreach (var metrics in new[] { activity.Resources.DisplayMetrics, Android.App.Application.Context.Resources.DisplayMetrics })
            {
                int width = metrics.WidthPixels;
                metrics.WidthPixels = metrics.HeightPixels;
                metrics.HeightPixels = width;
            }
            Device.Info.CurrentOrientation = landscape ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
        }

        /// <summary>What is on top: a popup, else the innermost page shown.</summary>
        Page TopPage()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                return popups[popups.Count - 1];
            }
            return shown.LastOrDefault();
        }

        /// <summary>Lays out the page on top on the screen and gives its elements renderers, as the platform does.</summary>
        void Render()
        {
            Page page = TopPage();
            if (page == null)
            {
                return;
            }
            var metrics = activity.Resources.DisplayMetrics;
            double width = metrics.WidthPixels / metrics.Density;
            // The bar heights are fixed here rather than taken from the device's theme. On the 5"
            // phone, 1080x1920 at density 2.625 gives about 411 wide and 731 − 24 = 707 high.
            // Under a navigation bar that drops to 651.
            double height = metrics.HeightPixels / metrics.Density - StatusBarHeight;
            if (!(page is Rg.Plugins.Popup.Pages.PopupPage) && page.Parent is NavigationPage && NavigationPage.GetHasNavigationBar(page))
            {
                height -= NavigationBarHeight;
            }
            page.Layout(new Rectangle(0, 0, width, height));
            page.ForceLayout();
            IVisualElementRenderer renderer = AndroidPlatform.Render(page, activity);
            renderer.View.Layout(0, 0, (int)(width * metrics.Density), (int)(height * metrics.Density));
        }
        #endregion

        #region screen
        /// <summary>The screen now: what happened since the last command, then the page on top and its elements.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            lock (notes)
            {
                text.Append(notes);
                notes.Clear();
            }
            if (closed)
            {
                screen = new ScreenReader();
                text.Append("--- the app is closed ---\n");
                return text.ToString();
            }
            text.Append(ui.Invoke(ReadScreen));
            return text.ToString();
        }

        string ReadScreen()
        {
            SyncPages();
            screen = new ScreenReader();
            var metrics = activity.Resources.DisplayMetrics;
            string device = (Device.Idiom == TargetIdiom.Tablet ? "tablet" : "phone") + " " + (landscape ? "landscape" : "portrait") + " "
                + (int)(metrics.WidthPixels / metrics.Density) + "x" + (int)(metrics.HeightPixels / metrics.Density)
                + (Xamarin.Essentials.DeviceDisplay.KeepScreenOn ? ", screen kept on" : string.Empty)
                + (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet ? string.Empty : ", off line");
            Dialog dialog = TopDialog();
            if (dialog != null)
            {
                screen.Line("[" + device + "]");
                screen.Line("--- dialog " + Quoted(dialog.Title) + " ---");
                if (!string.IsNullOrEmpty(dialog.Message))
                {
                    screen.Line("     " + dialog.Message.Replace("\r", string.Empty).Replace("\n", "\n     "));
                }
                for (int i = 0; i < dialog.Buttons.Count; i++)
                {
                    screen.Line(string.Format("{0,3}. button {1}", i + 1, Quoted(dialog.Buttons[i].text)));
                }
                return screen.Text;
            }
            if (((MediaImplementation)CrossMedia.Current).IsTakingPhoto)
            {
                screen.Line("[" + device + "]");
                screen.Line("--- camera: `photo FILE` takes the picture, `back` leaves ---");
                return screen.Text;
            }
            Page page = TopPage();
            if (page == null)
            {
                return "--- no page ---\n";
            }
            string where = page is Rg.Plugins.Popup.Pages.PopupPage ? "popup"
                : App.MainPage.Navigation.ModalStack.Count > 0 ? "modal"
                : "page";
            screen.Line("[" + device + "]");
            string header = "--- " + where + " " + page.GetType().Name.Split('`')[0] + (string.IsNullOrEmpty(page.Title) ? string.Empty : " " + Quoted(page.Title));
            if (page.Parent is NavigationPage navigation && NavigationPage.GetHasNavigationBar(page))
            {
                header += navigation.Navigation.NavigationStack.Count > 1 ? " (navigation bar, <- back)" : " (navigation bar)";
            }
            screen.Line(header + " ---");
            screen.Read(page, new ScreenReader.Context { Enabled = true, Indent = string.Empty });
            if (page is Rg.Plugins.Popup.Pages.PopupPage popup)
            {
                screen.AddBackground(popup);
            }
            return screen.Text;
        }

        static string Quoted(string s) => "\"" + s + "\"";

        #endregion

        #region commands
        /// <summary>Carries out one command line, waits until the app is idle and returns the new screen.</summary>
        public string Send(string command)
        {
            if (closed)
            {
                return Screen();
            }
            string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return Screen();
            }
            if (screen == null)
            {
                Screen();
            }
            try
            {
                Run(words, command.Trim());
            }
            catch (UsageException e)
            {
                Note(e.Message);
            }
            catch (AggregateException e)
            {
                // The app threw on the UI thread while handling the user's action.
                Crash(e.InnerException);
            }
            if (!closed)
            {
                WaitForIdle();
            }
            return Screen();
        }

        sealed class UsageException : Exception
        {
            public UsageException(string message) : base(message)
            {
            }
        }

        ScreenItem Item(string[] words)
        {
            if (words.Length < 2 || !int.TryParse(words[1], out int number) || number < 1 || number > screen.Items.Count)
            {
                throw new UsageException("no element with that number on screen");
            }
            return screen.Items[number - 1];
        }

        string Rest(string[] words, string what)
        {
            if (words.Length < 3)
            {
                throw new UsageException("missing " + what);
            }
            return words[2];
        }

        void Run(string[] words, string line)
        {
            Dialog dialog = TopDialog();
            switch (words[0])
            {
                case "screen":
                    return;
                case "quit":
                    ui.Invoke(() => closed = true);
                    return;
                case "alert":
                case "tap" when dialog != null:
                    Answer(dialog, words);
                    return;
                case "back":
                    ui.Invoke(Back);
                    return;
                case "network":
                    Xamarin.Essentials.Connectivity.SetNetworkAccess(words.Length > 1 && words[1] == "off"
                        ? Xamarin.Essentials.NetworkAccess.None : Xamarin.Essentials.NetworkAccess.Internet);
                    return;
                case "notify":
                    var data = new Dictionary<string, object>();
                    if (words.Length > 1)
                    {
                        data["body"] = line.Substring("notify".Length).Trim();
                    }
                    ui.Invoke(() => ((FirebasePushNotificationManager)CrossFirebasePushNotification.Current).RaiseNotificationOpened(data));
                    return;
                case "photo":
                    string photo = Path.GetFullPath(line.Substring("photo".Length).Trim());
                    if (!File.Exists(photo))
                    {
                        throw new UsageException("no such file " + photo);
                    }
                    var media = (MediaImplementation)CrossMedia.Current;
                    if (!media.IsTakingPhoto)
                    {
                        throw new UsageException("the camera is not open");
                    }
                    ui.Invoke(() => media.DeliverPhoto(photo));
                    return;
                case "cloud":
                    Cloud(line);
                    return;
            }
            if (dialog != null || ((MediaImplementation)CrossMedia.Current).IsTakingPhoto)
            {
                throw new UsageException("answer the dialog (alert N) or go back first");
            }
            switch (words[0])
            {
                case "tap":
                    ScreenItem tapped = Item(words);
                    ui.Invoke(() => Tap(tapped));
                    return;
                case "type":
                    ScreenItem typed = Item(words);
                    string text = words.Length > 2 ? words[2] : string.Empty;
                    ui.Invoke(() => Type(typed, text));
                    return;
                case "done":
                    ScreenItem done = Item(words);
                    ui.Invoke(() => Done(done));
                    return;
                case "pick":
                    ScreenItem picked = Item(words);
                    if (!(picked.Target is Picker picker) || !int.TryParse(Rest(words, "INDEX"), out int index) || index < 0 || index >= picker.Items.Count)
                    {
                        throw new UsageException("pick N INDEX needs a picker and one of its item numbers");
                    }
                    ui.Invoke(() => picker.SetValueFromRenderer(Picker.SelectedIndexProperty, index));
                    return;
                case "slide":
                    ScreenItem slid = Item(words);
                    if (!(slid.Target is Slider) && slid.CellContext?.owner is ListView pulled)
                    {
                        // A finger pulling the list down from an item: the list's pull to refresh.
                        ui.Invoke(() => PullToRefresh(pulled));
                        return;
                    }
                    if (!(slid.Target is Slider slider) || !double.TryParse(Rest(words, "VALUE"), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        throw new UsageException("slide N VALUE needs a slider and a number (or an item of a list: pulls it to refresh)");
                    }
                    ui.Invoke(() => slider.SetValueFromRenderer(Slider.ValueProperty, Math.Max(slider.Minimum, Math.Min(slider.Maximum, value))));
                    return;
                case "date":
                    ScreenItem dated = Item(words);
                    if (!DateTime.TryParseExact(Rest(words, "yyyy-MM-dd"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                    {
                        throw new UsageException("date N yyyy-MM-dd");
                    }
                    ui.Invoke(() => SetDate(dated, date));
                    return;
                case "draw":
                    Draw(line.Substring("draw".Length));
                    return;
                case "scan":
                    Scan(line.Substring("scan".Length).Trim());
                    return;
                default:
                    throw new UsageException("commands: tap N, type N TEXT, done N, pick N INDEX, slide N VALUE, back, alert N, date N yyyy-MM-dd, draw x,y x,y ..., scan FILE, photo FILE, notify, network on|off, cloud DB get|set|del PATH [JSON], screen, quit");
            }
        }

        void Answer(Dialog dialog, string[] words)
        {
            if (dialog == null)
            {
                throw new UsageException("no dialog is open");
            }
            if (words.Length < 2 || !int.TryParse(words[1], out int number) || number < 1 || number > dialog.Buttons.Count)
            {
                throw new UsageException("alert N: N is one of the dialog's buttons");
            }
            ui.Invoke(() => CloseDialog(dialog, dialog.Buttons[number - 1].answer));
        }

        /// <summary>The hardware back button: the dialog, the camera, the top popup, the top modal, the page; on the
        /// first page it closes the app.</summary>
        void Back()
        {
            Dialog dialog = TopDialog();
            if (dialog != null)
            {
                CloseDialog(dialog, dialog.Cancel);
                return;
            }
            var media = (MediaImplementation)CrossMedia.Current;
            if (media.IsTakingPhoto)
            {
                media.CancelPhoto();
                return;
            }
            // Popups get the back press before the modal and navigation stacks, as on Android. An
            // open dialog or camera takes it first.
            if (Rg.Plugins.Popup.Popup.SendBackPressed())
            {
                return;
            }
            IReadOnlyList<Page> modals = App.MainPage.Navigation.ModalStack;
            Page root = modals.Count > 0 ? modals[modals.Count - 1] : App.MainPage;
            if (root.SendBackButtonPressed())
            {
                return;
            }
            if (modals.Count > 0)
            {
                App.MainPage.Navigation.PopModalAsync();
                return;
            }
            // With no page left to pop, back marks the app closed at once. Nothing else ends the
            // session on its own, and the next screen reports the app as closed.
            closed = true;
        }

        void Tap(ScreenItem item)
        {
            if (!item.Enabled)
            {
                Note("nothing happens: it is disabled");
                return;
            }
            switch (item.Target)
            {
                case Button button:
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendReleased();
                    ((IButtonController)button).SendClicked();
                    return;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendPressed();
                    ((IButtonController)imageButton).SendReleased();
                    ((IButtonController)imageButton).SendClicked();
                    return;
                case ScheduleAppointment appointment:
                    ((SfSchedule)item.Owner).RaiseCellDoubleTapped(appointment);
                    return;
                case ScheduleResource resource:
                    ((SfSchedule)item.Owner).ToggleResource(resource);
                    return;
                case SfSchedule schedule when item.HeaderDate.HasValue:
                    schedule.RaiseViewHeaderTapped(item.HeaderDate.Value);
                    return;
                case PopupBackground background:
                    background.Popup.SendBackgroundClick();
                    return;
                case SfNavigationDrawer drawer:
                    drawer.IsOpen = false;
                    return;
            }
            if (item.GestureOwner != null)
            {
                // Every TapGestureRecognizer on the element fires on one tap, whatever its
                // NumberOfTapsRequired. On Android a single tap fires only those that need one
                // tap.
                foreach (TapGestureRecognizer gesture in item.GestureOwner.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                {
                    gesture.SendTapped(item.GestureOwner);
                }
                return;
            }
            if (item.CellContext.HasValue)
            {
                var (owner, group, index, cell) = item.CellContext.Value;
                if (owner is ListView list)
                {
                    ((IListViewController)list).NotifyRowTapped(index, cell);
                }
                else if (owner is TableView table)
                {
                    ((ITableViewController)table).Model.RowSelected(group, index);
                }
                return;
            }
            Note("nothing happens on that tap");
        }

        /// <summary>As the Android list renderer's swipe-to-refresh layout: enabled only while the list allows it.</summary>
        void PullToRefresh(ListView list)
        {
            if (!list.IsPullToRefreshEnabled || !((IListViewController)list).RefreshAllowed || list.IsRefreshing)
            {
                Note("the list does not refresh");
                return;
            }
            ((IListViewController)list).SendRefreshing();
        }

        void Type(ScreenItem item, string text)
        {
            switch (item.Target)
            {
                case Entry entry:
                    // The whole text is set in one change, so TextChanged fires once per command.
                    // A real keyboard changes the Entry key by key, firing it once per key.
                    entry.SetValueFromRenderer(Entry.TextProperty, text);
                    return;
                default:
                    Note("that element takes no text");
                    return;
            }
        }

        void Done(ScreenItem item)
        {
            switch (item.Target)
            {
                case Entry entry:
                    ((IEntryController)entry).SendCompleted();
                    return;
                default:
                    Note("that element takes no text");
                    return;
            }
        }

        void SetDate(ScreenItem item, DateTime date)
        {
            switch (item.Target)
            {
                case DatePicker picker:
                    picker.SetValueFromRenderer(DatePicker.DateProperty, date);
                    return;
                case SfSchedule schedule:
                    schedule.MoveTo(date);
                    return;
                case ScheduleAppointment _:
                case ScheduleResource _:
                    ((SfSchedule)item.Owner).MoveTo(date);
                    return;
                default:
                    Note("that element takes no date");
                    return;
            }
        }

        /// <summary>One finger stroke on the view with a touch effect: down at the first point, moves, up at the last
        /// (points in device-independent units from the view's top left corner).</summary>
        void Draw(string points)
        {
            var stroke = new List<Point>();
            foreach (string pair in points.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = pair.Split(',');
                if (xy.Length != 2 || !double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                    || !double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                {
                    throw new UsageException("draw x,y x,y ...");
                }
                stroke.Add(new Point(x, y));
            }
            if (stroke.Count == 0)
            {
                throw new UsageException("draw x,y x,y ...");
            }
            VisualElement target = screen.Items.Select(i => i.Target).OfType<VisualElement>().FirstOrDefault(e => e.Effects.Count > 0);
            if (target == null)
            {
                throw new UsageException("nothing to draw on here");
            }
            ui.Invoke(() =>
            {
                Render();
                Android.Views.View view = AndroidPlatform.GetRenderer(target).View;
                float density = activity.Resources.DisplayMetrics.Density;
                long start = Environment.TickCount;
                for (int i = 0; i < stroke.Count; i++)
                {
                    MotionEventActions action = i == 0 ? MotionEventActions.Down : MotionEventActions.Move;
                    // The event times step 10 ms apart, but the events are dispatched back to back
                    // with no real delay. Timing-based gestures therefore see only the stamped
                    // times.
                    view.DispatchTouchEvent(MotionEvent.Obtain(start, start + i * 10, action, (float)(stroke[i].X * density), (float)(stroke[i].Y * density), MetaKeyStates.None));
                }
                Point last = stroke[stroke.Count - 1];
                view.DispatchTouchEvent(MotionEvent.Obtain(start, start + stroke.Count * 10, MotionEventActions.Up, (float)(last.X * density), (float)(last.Y * density), MetaKeyStates.None));
            });
        }

        /// <summary>The camera sees the QR code in an image file: ZXing.Net decodes it and the scanner on screen gets
        /// the result, from the camera's thread as the real scanner reports it.</summary>
        void Scan(string file)
        {
            ZXingScannerView scanner = screen.Items.Select(i => i.Target).OfType<ZXingScannerView>().FirstOrDefault();
            if (scanner == null)
            {
                throw new UsageException("no camera preview on screen");
            }
            if (!File.Exists(file))
            {
                throw new UsageException("no such file " + file);
            }
            Result result;
            using (SKBitmap decoded = SKBitmap.Decode(file))
            using (SKBitmap bitmap = decoded.Copy(SKColorType.Rgba8888))
            {
                var source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
                var reader = new BarcodeReaderGeneric();
                reader.Options.TryHarder = true;
                result = reader.Decode(source);
            }
            if (result == null)
            {
                Note("the camera sees no code in " + file);
                return;
            }
            // The result is raised from a pool thread, not the UI thread, and the command waits
            // for the handler before the screen is read.
            Task.Run(() => scanner.RaiseScanResult(result)).Wait();
        }

        /// <summary>What the school office and other clients do in the cloud: cloud DB get|set|del PATH [JSON]; DB is
        /// a database URL of the cloud file or a part of one.</summary>
        void Cloud(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 4)
            {
                throw new UsageException("cloud DB get|set|del PATH [JSON]");
            }
            string url = words[1];
            if (!url.Contains("://"))
            {
                List<string> matching = cloudUrls.Where(u => u.IndexOf(words[1], StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                if (matching.Count != 1)
                {
                    throw new UsageException("DB must name one database of the cloud file: " + string.Join(", ", cloudUrls));
                }
                url = matching[0];
            }
            string path = words[3];
            switch (words[2])
            {
                case "get":
                    Note(path + " = " + FirebaseDatabase.CloudGet(url, path));
                    return;
                case "set":
                    if (words.Length < 5)
                    {
                        throw new UsageException("cloud DB set PATH JSON");
                    }
                    ui.Invoke(() => FirebaseDatabase.CloudSet(url, path, words[4]));
                    return;
                case "del":
                    ui.Invoke(() => FirebaseDatabase.CloudDelete(url, path));
                    return;
                default:
                    throw new UsageException("cloud DB get|set|del PATH [JSON]");
            }
        }
        #endregion

        /// <summary>Ends the app: the UI thread stops.</summary>
        public void Stop()
        {
            closed = true;
            ui?.Stop();
        }
    }
}
