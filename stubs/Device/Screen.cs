// Part of the device stand-in (plays the Android phone and the Forms renderer): reads what the page on top shows
// as numbered text lines, and remembers for each number the element the user can act on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp.Views.Forms;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace DeviceStandIn
{
    /// <summary>One numbered thing on screen.</summary>
    public sealed class ScreenItem
    {
        public int Number;
        public string Text;
        public object Target;
        /// <summary>The nearest view (itself or an ancestor) with tap gesture recognizers.</summary>
        public View GestureOwner;
        /// <summary>The list or table cell the item is in: (owner, group/section, index/row, cell).</summary>
        public (Element owner, int group, int index, Cell cell)? CellContext;
        public DateTime? HeaderDate;
        /// <summary>The control the item belongs to (the schedule of a day, appointment or resource).</summary>
        public Element Owner;
        public bool Enabled = true;
    }

    /// <summary>The screen around a popup: tapping it is a tap outside the popup.</summary>
    sealed class PopupBackground
    {
        public Rg.Plugins.Popup.Pages.PopupPage Popup;
    }

    sealed class ScreenReader
    {
        readonly List<ScreenItem> items = new List<ScreenItem>();
        readonly StringBuilder text = new StringBuilder();

        public IReadOnlyList<ScreenItem> Items => items;

        public string Text => text.ToString();

        public void Line(string line)
        {
            text.Append(line).Append('\n');
        }

        ScreenItem Add(string line, object target, Context context)
        {
            var item = new ScreenItem
            {
                Number = items.Count + 1,
                Text = line,
                Target = target,
                GestureOwner = context.GestureOwner,
                CellContext = context.Cell,
                Enabled = context.Enabled && (!(target is VisualElement v) || v.IsEnabled)
            };
            items.Add(item);
            text.Append(string.Format("{0,3}. ", item.Number)).Append(context.Indent).Append(line);
            if (!item.Enabled)
            {
                text.Append(" (disabled)");
            }
            text.Append('\n');
            return item;
        }

        /// <summary>Lists the screen around the popup on top.</summary>
        public void AddBackground(Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            Add("outside the popup", new PopupBackground { Popup = popup }, new Context { Enabled = true, Indent = string.Empty });
        }

        public struct Context
        {
            public View GestureOwner;
            public (Element owner, int group, int index, Cell cell)? Cell;
            public bool Enabled;
            public string Indent;
        }

        static bool HasTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        // A carriage return breaks no line on Android (and would garble the text screen): it is left out.
        static string Quote(string s) => "\"" + (s ?? string.Empty).Replace("\r", string.Empty).Replace("\n", "\\n") + "\"";

        public void Read(Element element, Context context)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            if (element is View view && HasTap(view))
            {
                context.GestureOwner = view;
            }
            if (element is VisualElement ve && !ve.IsEnabled)
            {
                context.Enabled = false;
            }
            int before = items.Count;
            switch (element)
            {
                case SfRadioButton radio:
                    Add((radio.IsChecked == true ? "(o) " : "( ) ") + "radio " + Quote(radio.Text), radio, context);
                    return;
                case Button button:
                    Add("button " + Quote(button.Text) + Id(button), button, context);
                    return;
                case ImageButton imageButton:
                    Add("image button " + Source(imageButton.Source) + Id(imageButton), imageButton, context);
                    return;
                case Label label:
                    string labelText = LabelText(label);
                    if (!string.IsNullOrEmpty(labelText))
                    {
                        Add("label " + Quote(labelText) + Tappable(context), label, context);
                    }
                    return;
                case Entry entry:
                    // Android masks a password field with dots. This stub prints one asterisk per
                    // character instead, so the screen shows the length of the password but not
                    // its text.
                    string shown = entry.IsPassword ? new string('*', (entry.Text ?? string.Empty).Length) : entry.Text;
                    Add("entry" + Id(entry) + " " + Quote(shown) + (string.IsNullOrEmpty(entry.Text) && !string.IsNullOrEmpty(entry.Placeholder) ? " (" + entry.Placeholder + ")" : string.Empty), entry, context);
                    return;
                case Picker picker:
                    var choices = new List<string>();
                    for (int i = 0; i < picker.Items.Count; i++)
                    {
                        choices.Add(i + "=" + picker.Items[i]);
                    }
                    Add("picker " + Quote(picker.Title) + " selected " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? Quote(picker.Items[picker.SelectedIndex]) : "none") + " [" + string.Join(", ", choices) + "]", picker, context);
                    return;
                case DatePicker datePicker:
                    Add("date " + datePicker.Date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), datePicker, context);
                    return;
                case Slider slider:
                    Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "slider {0} ({1}..{2})", slider.Value, slider.Minimum, slider.Maximum), slider, context);
                    return;
                case WebView web:
                    // A WebView in Xamarin.Forms renders its HTML, but this stub prints the raw
                    // markup on the lines after "web view". For a URL source it prints only the
                    // address, and for any other source it prints nothing after the words.
                    string source = web.Source is HtmlWebViewSource html ? "\n" + html.Html : web.Source is UrlWebViewSource url ? url.Url : string.Empty;
                    Add("web view " + source, web, context);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        Line("     " + context.Indent + "(busy)");
                    }
                    return;
                // An Image that no tap reaches and whose source is a plain FileImageSource is left
                // off this text screen, although Xamarin.Forms still draws such an image. Only
                // tappable images, cached images and pictures from a stream or a URI are listed.
                case Image image:
                    if (context.GestureOwner != null)
                    {
                        Add("image " + Source(image.Source) + " (tappable)", image, context);
                    }
                    else if (image is FFImageLoading.Forms.CachedImage || (image.Source != null && !(image.Source is FileImageSource)))
                    {
                        // A cached image or a picture from a stream or the net is content (a news picture, the
                        // photo taken), not an icon.
                        Add("image " + Source(image.Source), image, context);
                    }
                    return;
                case ZXingScannerView scanner:
                    Add("camera preview" + (scanner.IsScanning ? " (scanning)" : string.Empty), scanner, context);
                    return;
                case SKCanvasView canvas:
                    Add("canvas " + (int)canvas.Width + "x" + (int)canvas.Height + Ink(canvas) + (canvas.Effects.Count > 0 ? " (draw here)" : string.Empty), canvas, context);
                    return;
                case SfSchedule schedule:
                    ReadSchedule(schedule, context);
                    return;
                case SfNavigationDrawer drawer:
                    if (drawer.IsOpen && drawer.DefaultDrawerSettings != null)
                    {
                        Line("     " + context.Indent + "[drawer open]");
                        context.Indent += "  ";
                        if (drawer.DefaultDrawerSettings.DrawerHeaderView != null)
                        {
                            Read(drawer.DefaultDrawerSettings.DrawerHeaderView, context);
                        }
                        if (drawer.DefaultDrawerSettings.DrawerContentView != null)
                        {
                            Read(drawer.DefaultDrawerSettings.DrawerContentView, context);
                        }
                        // Tapping the content beside the open drawer closes it.
                        Add("outside the drawer", drawer, context);
                    }
                    else if (drawer.ContentView != null)
                    {
                        Read(drawer.ContentView, context);
                    }
                    return;
                case ListView list:
                    ReadList(list, context);
                    return;
                case TableView table:
                    ReadTable(table, context);
                    return;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                if (!(child is Page))
                {
                    Read(child, context);
                }
            }
            if (items.Count == before && element is View owner && HasTap(owner))
            {
                Add("tappable area" + Id(owner), owner, context);
            }
        }

        /// <summary>Where the last paint put ink: the box of the pixels differing from the top left one, then the boxes
        /// of its main colours (a band, the strokes drawn on it), in view units as the canvas size and `draw`.</summary>
        static string Ink(SKCanvasView canvas)
        {
            SkiaSharp.SKImage picture = canvas.LastSnapshot;
            if (picture == null)
            {
                return string.Empty;
            }
            using (SkiaSharp.SKBitmap bitmap = SkiaSharp.SKBitmap.FromImage(picture))
            {
                int width = bitmap.Width, height = bitmap.Height, stride = bitmap.RowBytes / 4;
                var pixels = new int[stride * height];
                System.Runtime.InteropServices.Marshal.Copy(bitmap.GetPixels(), pixels, 0, pixels.Length);
                // Per colour: count, left, top, right, bottom.
                var boxes = new Dictionary<int, int[]>();
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int pixel = pixels[y * stride + x];
                        if (pixel == pixels[0])
                        {
                            continue;
                        }
                        if (!boxes.TryGetValue(pixel, out int[] box))
                        {
                            boxes[pixel] = box = new[] { 0, x, y, x, y };
                        }
                        box[0]++;
                        box[1] = Math.Min(box[1], x);
                        box[2] = Math.Min(box[2], y);
                        box[3] = Math.Max(box[3], x);
                        box[4] = Math.Max(box[4], y);
                    }
                }
                if (boxes.Count == 0)
                {
                    return ", no ink";
                }
                double scale = canvas.Width > 0 ? width / canvas.Width : 1;
                string Box(int left, int top, int right, int bottom) => string.Format("x {0}..{1} y {2}..{3}",
                    (int)(left / scale), (int)(right / scale), (int)(top / scale), (int)(bottom / scale));
                var all = boxes.Values;
                // The commonest colours; those that print the same (premultiplied shades of one colour) are one.
                var named = boxes.OrderByDescending(b => b.Value[0]).Take(50).GroupBy(b =>
                {
                    // The colour's top row holds one of its pixels between its left and right ends.
                    int first = Enumerable.Range(b.Value[1], b.Value[3] - b.Value[1] + 1).First(x => pixels[b.Value[2] * stride + x] == b.Key);
                    SkiaSharp.SKColor colour = bitmap.GetPixel(first, b.Value[2]);
                    return string.Format("#{0:X2}{1:X2}{2:X2}", colour.Red, colour.Green, colour.Blue) + (colour.Alpha < 255 ? " translucent" : string.Empty);
                }, b => b.Value);
                string colours = string.Join(", ", named.Select(g => (name: g.Key, count: g.Sum(b => b[0]),
                        box: Box(g.Min(b => b[1]), g.Min(b => b[2]), g.Max(b => b[3]), g.Max(b => b[4]))))
                    .Where(c => c.count >= 10).OrderByDescending(c => c.count).Take(3).Select(c => c.name + " " + c.box));
                return ", ink " + Box(all.Min(b => b[1]), all.Min(b => b[2]), all.Max(b => b[3]), all.Max(b => b[4]))
                    + (colours.Length > 0 ? " (" + colours + ")" : string.Empty);
            }
        }

        static string LabelText(Label label) =>
            (label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text) ?? string.Empty;

        static string Tappable(Context context) => context.GestureOwner != null ? " (tappable)" : string.Empty;

        static string Id(Element element) => string.IsNullOrEmpty(element.AutomationId) ? string.Empty : " [" + element.AutomationId + "]";

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file when !string.IsNullOrEmpty(file.File):
                    return file.File;
                case UriImageSource uri when uri.Uri != null:
                    return uri.Uri.ToString();
                case StreamImageSource _:
                    return "(picture)";
                default:
                    return "(none)";
            }
        }

        void ReadCell(Cell cell, Context context)
        {
            bool unevenRows = (context.Cell?.owner as TableView)?.HasUnevenRows ?? (context.Cell?.owner as ListView)?.HasUnevenRows ?? false;
            if (cell.Height == 0 && unevenRows)
            {
                // A row of height 0 takes no space: nothing of it is seen. A cell's own height
                // counts only where the rows may be uneven.
                return;
            }
            int before = items.Count;
            switch (cell)
            {
                case TextCell textCell:
                    Add("cell " + Quote(textCell.Text) + (string.IsNullOrEmpty(textCell.Detail) ? string.Empty : " " + Quote(textCell.Detail)), textCell, context);
                    return;
                case ViewCell viewCell:
                    if (viewCell.View != null)
                    {
                        Read(viewCell.View, context);
                    }
                    if (items.Count == before)
                    {
                        Add("cell", viewCell, context);
                    }
                    return;
            }
        }

        void ReadTable(TableView table, Context context)
        {
            int section = 0;
            foreach (TableSection tableSection in table.Root)
            {
                if (!string.IsNullOrEmpty(tableSection.Title))
                {
                    Line("     " + context.Indent + "-- " + tableSection.Title + " --");
                }
                int row = 0;
                foreach (Cell cell in tableSection)
                {
                    Context cellContext = context;
                    cellContext.Cell = (table, section, row, cell);
                    cellContext.Enabled = context.Enabled && cell.IsEnabled;
                    ReadCell(cell, cellContext);
                    row++;
                }
                section++;
            }
        }

        void ReadList(ListView list, Context context)
        {
            if (list.IsRefreshing)
            {
                Line("     " + context.Indent + "(refreshing)");
            }
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int index = 0; index < templated.Count; index++)
            {
                Context cellContext = context;
                cellContext.Cell = (list, 0, index, templated[index]);
                ReadCell(templated[index], cellContext);
            }
        }

        void ReadSchedule(SfSchedule schedule, Context context)
        {
            Line("     " + context.Indent + "schedule " + schedule.ScheduleView);
            // A resource view of height 0 is hidden (the header's instructors button folds it away).
            if (schedule.ShowResourceView && schedule.ResourceViewHeight > 0 && schedule.ScheduleResources != null)
            {
                foreach (ScheduleResource resource in schedule.ScheduleResources.OfType<ScheduleResource>())
                {
                    bool selected = schedule.SelectedResources != null && schedule.SelectedResources.Contains(resource);
                    Add((selected ? "[x] " : "[ ] ") + "resource " + Quote(resource.Name) + Colour(resource.Color), resource, context).Owner = schedule;
                }
            }
            var appointments = schedule.VisibleAppointments;
            foreach (DateTime date in schedule.VisibleDates)
            {
                ScreenItem header = Add("day " + date.ToString("ddd yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), schedule, context);
                header.HeaderDate = date;
                header.Owner = schedule;
                foreach (ScheduleAppointment appointment in appointments.Where(a => a.StartTime.Date == date.Date))
                {
                    string shownText = appointment.Subject;
                    View custom = schedule.AppointmentView(appointment);
                    Color colour = appointment.Color;
                    if (custom != null)
                    {
                        colour = custom.BackgroundColor.IsDefault ? colour : custom.BackgroundColor;
                        var inner = new ScreenReader();
                        inner.Read(custom, new Context { Enabled = true, Indent = string.Empty });
                        shownText = string.Join(" | ", inner.Items.Select(i => i.Target).OfType<Label>().Select(l => LabelText(l).Trim()).Where(t => !string.IsNullOrEmpty(t)));
                    }
                    Add("  appointment " + appointment.StartTime.ToString("HH:mm") + "-" + appointment.EndTime.ToString("HH:mm") + " " + Quote(shownText) + Colour(colour), appointment, context).Owner = schedule;
                }
            }
        }

        static string Colour(Color colour) => colour.IsDefault ? string.Empty
            : string.Format(" #{0:X2}{1:X2}{2:X2}", (int)(colour.R * 255), (int)(colour.G * 255), (int)(colour.B * 255));
    }
}
