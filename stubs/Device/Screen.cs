// The phone's screen as text: what a person would see of the app in the Android stand-in. Each visible view with
// an id or a text is a line (its id's name from App.Droid.Resource.Id, its text and the picture it is drawn on), lists show their rows,
// spinners their choice and options, and the open dialogs, toasts, notifications and other apps' screens follow.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
    static class Screen
    {
        /// <summary>Renders the screen; runs on the UI loop.</summary>
        public static string Render()
        {
            var text = new StringBuilder();
            var top = Phone.Top;
            if (top == null)
            {
                text.AppendLine("(the app is closed)");
            }
            else
            {
                text.AppendLine("== " + top.GetType().Name + " ==");
                var drawers = new List<KeyValuePair<View, bool>>();
                Walk(top.Window.DecorView, 1, text, drawers);
                foreach (var drawer in drawers)
                {
                    text.AppendLine("-- drawer (" + (drawer.Value ? "open" : "closed") + ") --");
                    Walk(drawer.Key, 1, text, null);
                }
            }
            foreach (var dialog in Phone.Dialogs)
            {
                text.AppendLine("== dialog ==");
                foreach (var line in dialog.Describe())
                {
                    text.AppendLine("  " + line);
                }
                var buttons = dialog.Buttons().Select(b => "[" + b.Key + "]").ToList();
                if (buttons.Count > 0)
                {
                    text.AppendLine("  " + string.Join(" ", buttons));
                }
                Walk(dialog.Window.DecorView, 1, text, null);
            }
            foreach (var toast in Phone.TakeToasts())
            {
                text.AppendLine("toast: " + toast);
            }
            foreach (var notification in Phone.Notifications)
            {
                text.AppendLine("notification: " + notification.Title + ": " + notification.Text);
            }
            foreach (var intent in Phone.TakeOutsideIntents())
            {
                text.AppendLine("opened: " + intent);
            }
            return text.ToString();
        }

        public static string IdName(View view)
        {
            return view.Id == 0 ? null : AppResources.Name("Id", view.Id);
        }

        static void Walk(View view, int depth, StringBuilder text, List<KeyValuePair<View, bool>> drawers)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var line = Describe(view);
            var indent = new string(' ', 2 * depth);
            if (line != null)
            {
                text.AppendLine(indent + line);
            }
            var childDepth = line != null ? depth + 1 : depth;

            var adapterView = view as AdapterView;
            if (view is Spinner)
            {
                return;
            }
            if (adapterView != null)
            {
                var rows = adapterView.AllRows;
                for (int i = 0; i < rows.Count; i++)
                {
                    var row = Row(rows[i]);
                    if (row != null)
                    {
                        text.AppendLine(new string(' ', 2 * childDepth) + "[" + i + "] " + row);
                    }
                }
                return;
            }
            var auto = view as AutoCompleteTextView;
            if (auto != null && auto.IsPopupShowing && auto.Popup != null)
            {
                var rows = auto.Popup.AllRows;
                for (int i = 0; i < rows.Count; i++)
                {
                    text.AppendLine(new string(' ', 2 * childDepth) + "[" + i + "] " + Row(rows[i]));
                }
            }
            var drawerLayout = view as Android.Support.V4.Widget.DrawerLayout;
            var group = view as ViewGroup;
            if (group == null)
            {
                return;
            }
            foreach (var child in group.Children.ToList())
            {
                if (drawerLayout != null && drawers != null)
                {
                    var open = drawerLayout.IsOpenDrawer(child);
                    if (open.HasValue)
                    {
                        drawers.Add(new KeyValuePair<View, bool>(child, open.Value));
                        continue;
                    }
                }
                Walk(child, childDepth, text, drawers);
            }
        }

        /// <summary>A row of a list in one line: its views' texts.</summary>
        static string Row(View row)
        {
            if (row.Visibility != ViewStates.Visible)
            {
                return null;
            }
            var parts = new List<string>();
            Collect(row, parts, true);
            return parts.Count == 0 ? "(empty)" : string.Join(" | ", parts);
        }

        /// <summary>The texts a spinner's item shows.</summary>
        static string Texts(View item)
        {
            var texts = new List<string>();
            Collect(item, texts, false);
            return string.Join(" ", texts.Select(t => t.Trim('"')));
        }

        static void Collect(View view, List<string> parts, bool described)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var line = described ? Describe(view) : (view is TextView ? ((TextView)view).Text : null);
            if (!string.IsNullOrEmpty(line))
            {
                parts.Add(line);
            }
            var group = view as ViewGroup;
            if (group != null && !(view is AdapterView))
            {
                foreach (var child in group.Children.ToList())
                {
                    Collect(child, parts, described);
                }
            }
        }

        /// <summary>One view's line, or null for a view a person would not tell apart (a plain layout).</summary>
        static string Describe(View view)
        {
            var name = IdName(view);
            var state = new List<string>();
            if (!view.Enabled)
            {
                state.Add("disabled");
            }
            string value = null;

            var compound = view as CompoundButton;
            var text = view as TextView;
            if (compound != null)
            {
                value = (compound.Checked ? "[x] " : "[ ] ") + Quote(compound.Text);
            }
            else if (view is Spinner)
            {
                var spinner = (Spinner)view;
                var options = spinner.Options().Select(Texts).ToList();
                var chosen = spinner.SelectedView != null ? Texts(spinner.SelectedView) : "(nothing)";
                value = chosen + "  {" + string.Join(" / ", options.Select((o, i) => i + ": " + o)) + "}";
            }
            else if (text != null)
            {
                value = Quote(text.Text);
                if (IsGrey(text.TextColor))
                {
                    state.Add("grey");
                }
                if (string.IsNullOrEmpty(text.Text) && !string.IsNullOrEmpty(text.Hint))
                {
                    value += " (hint: " + text.Hint + ")";
                }
            }
            else if (view is SeekBar)
            {
                var seekBar = (SeekBar)view;
                value = seekBar.Progress + "/" + seekBar.Max;
            }
            else if (view is ProgressBar)
            {
                value = "(loading)";
            }
            else if (view is ImageView)
            {
                value = Image((ImageView)view);
            }
            else if (view is Android.Webkit.WebView)
            {
                value = "web page " + (((Android.Webkit.WebView)view).Url ?? "(none)");
            }
            else if (view is Android.Gms.Maps.MapView)
            {
                value = Map(((Android.Gms.Maps.MapView)view).Map);
            }
            else if (view is Android.Support.V4.View.ViewPager)
            {
                var pager = (Android.Support.V4.View.ViewPager)view;
                value = "page " + (pager.Adapter == null || pager.Adapter.Count == 0 ? "(none)" : pager.CurrentItem + " of " + pager.Adapter.Count);
            }
            else if (view is AdapterView)
            {
                value = ((AdapterView)view).Count == 0 ? "(no rows)" : "";
            }
            else if ((name == null || !Clickable(view)) && Background(view) == null)
            {
                return null;
            }
            var background = Background(view);
            if (background != null)
            {
                value = string.IsNullOrEmpty(value) ? background : value + " " + background;
            }
            if (name == null && string.IsNullOrEmpty(value))
            {
                return null;
            }
            var line = name ?? "";
            if (!string.IsNullOrEmpty(value))
            {
                line = name == null ? value : name + ": " + value;
            }
            if (state.Count > 0)
            {
                line += " (" + string.Join(", ", state) + ")";
            }
            return line;
        }

        static bool Clickable(View view)
        {
            return view.Clickable || view.HasClickHandler;
        }

        /// <summary>A grey the app gave a text (as a read row's): neither black nor white.</summary>
        static bool IsGrey(Android.Graphics.Color? color)
        {
            if (color == null)
            {
                return false;
            }
            var argb = color.Value.ToArgb();
            int r = (argb >> 16) & 0xFF, g = (argb >> 8) & 0xFF, b = argb & 0xFF;
            return r == g && g == b && r > 0 && r < 0xFF;
        }

        static string Quote(string value)
        {
            return "\"" + (value ?? "").Replace("\n", "\\n") + "\"";
        }

        /// <summary>The picture a view is drawn on (a drawable set as its background), e.g. a marked calendar day.</summary>
        static string Background(View view)
        {
            var drawable = view.Background;
            if (drawable == null || drawable.ResourceId == 0)
            {
                return null;
            }
            return "[" + (AppResources.Name("Drawable", drawable.ResourceId) ?? "image") + "]";
        }

        static string Image(ImageView view)
        {
            if (view.ImageBitmap != null)
            {
                var bitmap = view.ImageBitmap;
                var qr = Qr(bitmap);
                return "[picture " + bitmap.Width + "x" + bitmap.Height + (qr != null ? ", QR code " + Quote(qr) : "") + "]";
            }
            if (view.ImageResource != 0)
            {
                return "[" + (AppResources.Name("Drawable", view.ImageResource) ?? "image") + "]";
            }
            return "";
        }

        /// <summary>The text of a QR code drawn in the bitmap (the stand-in keeps the pixels of one it made).</summary>
        static string Qr(Android.Graphics.Bitmap bitmap)
        {
            if (bitmap.Pixels == null)
            {
                return null;
            }
            var gray = new byte[bitmap.Pixels.Length];
            for (int i = 0; i < gray.Length; i++)
            {
                var p = bitmap.Pixels[i];
                gray[i] = (byte)((((p >> 16) & 0xFF) + ((p >> 8) & 0xFF) + (p & 0xFF)) / 3);
            }
            var reader = new ZXing.BarcodeReaderGeneric();
            reader.Options.PureBarcode = true;
            reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.QR_CODE };
            var result = reader.Decode(new ZXing.RGBLuminanceSource(gray, bitmap.Width, bitmap.Height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8));
            return result == null ? null : result.Text;
        }

        static string Map(Android.Gms.Maps.GoogleMap map)
        {
            var text = new StringBuilder("map");
            if (map.CameraTarget != null)
            {
                text.Append(" at " + LatLng(map.CameraTarget) + " zoom " + map.CameraZoom.ToString(CultureInfo.InvariantCulture));
            }
            foreach (var marker in map.Markers)
            {
                text.Append("; marker " + Quote(marker.Title) + " " + LatLng(marker.Position));
            }
            return text.ToString();
        }

        static string LatLng(Android.Gms.Maps.Model.LatLng point)
        {
            return point.Latitude.ToString("0.######", CultureInfo.InvariantCulture) + "," + point.Longitude.ToString("0.######", CultureInfo.InvariantCulture);
        }
    }
}
