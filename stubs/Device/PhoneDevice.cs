// The phone's part of the stand-in: starts the app's launcher activity ([Activity(MainLauncher = true)]) in the
// Android stand-in and carries out a person's commands on what is shown. Used by Program (standard input):
// Start(), then Send("tap btnLogin"), Send("wait"), Send("screen").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
    public sealed class PhoneDevice
    {
        static readonly TimeSpan WaitLimit = TimeSpan.FromSeconds(60);

        /// <summary>A phone whose app keeps its data (preferences, database) in dataDir (null: a folder in /tmp).</summary>
        public PhoneDevice(string dataDir)
        {
            Phone.DataDir = string.IsNullOrEmpty(dataDir) ? Phone.DataDir : dataDir;
        }

        /// <summary>The activity class marked [Activity(MainLauncher = true)] in the app.</summary>
        public static Type LauncherActivity
        {
            get
            {
                var assembly = typeof(App.Droid.Resource).Assembly;
                var launcher = assembly.GetTypes().FirstOrDefault(t =>
                {
                    var activity = t.GetCustomAttribute<ActivityAttribute>();
                    return activity != null && activity.MainLauncher;
                });
                if (launcher == null)
                {
                    throw new InvalidOperationException("the app has no activity marked [Activity(MainLauncher = true)]");
                }
                return launcher;
            }
        }

        /// <summary>Starts the app (again, if it ran before in this process) and waits until it has settled; answers the screen.</summary>
        public string Start()
        {
            lock (UiLoop.Errors)
            {
                UiLoop.Errors.Clear();
            }
            Phone.Launch(LauncherActivity);
            UiLoop.WaitIdle(WaitLimit);
            return Errors() + Render();
        }

        /// <summary>Carries out one command line; answers what the device prints for it.</summary>
        public string Send(string line)
        {
            var output = new StringBuilder();
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return "";
            }
            var space = line.IndexOf(' ');
            var command = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (command)
                {
                    case "screen":
                        output.Append(Render());
                        break;
                    case "tap":
                        Tap(rest);
                        break;
                    case "type":
                        Type(rest);
                        break;
                    case "pick":
                        Pick(rest);
                        break;
                    case "scroll":
                        OnUi(() =>
                        {
                            var list = Find(rest) as AbsListView;
                            if (list == null)
                            {
                                throw new DeviceException(rest + " is no list");
                            }
                            list.ScrollToEnd();
                        });
                        break;
                    case "press":
                        OnUi(() => Press(rest));
                        break;
                    case "back":
                        Phone.Back();
                        break;
                    case "photo":
                        if (!System.IO.File.Exists(rest))
                        {
                            throw new DeviceException("no picture at " + rest);
                        }
                        Phone.Photo(rest);
                        break;
                    case "push":
                        var bar = rest.IndexOf('|');
                        Phone.Push(bar < 0 ? rest : rest.Substring(0, bar), bar < 0 ? "" : rest.Substring(bar + 1));
                        break;
                    case "token":
                        Phone.RefreshToken(rest);
                        break;
                    case "wait":
                        if (!UiLoop.WaitIdle(WaitLimit))
                        {
                            output.AppendLine("(still busy after " + WaitLimit.TotalSeconds + " s)");
                        }
                        break;
                    case "quit":
                        break;
                    default:
                        throw new DeviceException("unknown command " + command + " (screen, tap, type, pick, scroll, press, back, photo, push, token, wait, quit)");
                }
                if (command != "wait" && command != "screen" && command != "quit")
                {
                    Settle();
                }
            }
            catch (Exception ex)
            {
                output.AppendLine("error: " + ex.Message);
            }
            return Errors() + output;
        }

        /// <summary>What the app's own posts do at once (a transaction, a dialog) before the next command.</summary>
        static void Settle()
        {
            UiLoop.WaitIdle(TimeSpan.FromMilliseconds(300), 30);
            Phone.LayoutNow();
        }

        static string Render()
        {
            Phone.LayoutNow();
            return UiLoop.Run(() => Screen.Render());
        }

        static string Errors()
        {
            List<Exception> errors;
            lock (UiLoop.Errors)
            {
                errors = UiLoop.Errors.ToList();
                UiLoop.Errors.Clear();
            }
            var text = new StringBuilder();
            foreach (var error in errors)
            {
                var inner = error is AggregateException && error.InnerException != null ? error.InnerException : error;
                text.AppendLine("app error: " + inner.GetType().Name + ": " + inner.Message);
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("RENSAVIA_LOG")))
                {
                    text.AppendLine(inner.StackTrace);
                }
            }
            return text.ToString();
        }

        static void OnUi(Action action)
        {
            Phone.LayoutNow();
            try
            {
                UiLoop.Run(action);
            }
            catch (DeviceException)
            {
                throw;
            }
            catch (Exception ex)
            {
                UiLoop.Report(ex);
            }
        }

        static void Tap(string args)
        {
            var parts = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                throw new DeviceException("tap what?");
            }
            int row = -1;
            string id = args;
            if (parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out row))
            {
                id = string.Join(" ", parts.Take(parts.Length - 1));
            }
            else
            {
                row = -1;
            }
            OnUi(() =>
            {
                if (row < 0)
                {
                    var view = Find(id);
                    if (view is AdapterView)
                    {
                        throw new DeviceException(id + " is a list: tap " + id + " ROW");
                    }
                    view.Tap();
                    return;
                }
                var list = FindOrNull(id) as AdapterView;
                if (list != null)
                {
                    var rows = list.AllRows;
                    if (row >= list.Count)
                    {
                        throw new DeviceException(id + " has no row " + row);
                    }
                    list.PerformItemClick(row < rows.Count ? rows[row] : null, row, list.GetItemIdAtPosition(row));
                    return;
                }
                var auto = FindOrNull(id) as AutoCompleteTextView;
                if (auto != null)
                {
                    PickSuggestion(auto, row);
                    return;
                }
                // a view of that id in row ROW of a list
                foreach (var adapterView in Visible().OfType<AdapterView>())
                {
                    var rows = adapterView.AllRows;
                    if (row < rows.Count)
                    {
                        var inRow = Named(rows[row], id).FirstOrDefault(v => v.Visibility == ViewStates.Visible);
                        if (inRow != null)
                        {
                            inRow.Tap();
                            return;
                        }
                    }
                }
                throw new DeviceException("no list " + id + ", nor a view " + id + " in a row " + row);
            });
        }

        static void Type(string args)
        {
            var space = args.IndexOf(' ');
            var id = space < 0 ? args : args.Substring(0, space);
            var text = space < 0 ? "" : args.Substring(space + 1);
            OnUi(() =>
            {
                var view = Find(id) as TextView;
                if (view == null)
                {
                    throw new DeviceException(id + " takes no text");
                }
                view.Text = text;
            });
        }

        static void Pick(string args)
        {
            var parts = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int n;
            if (parts.Length != 2 || !int.TryParse(parts[1], out n))
            {
                throw new DeviceException("pick ID N");
            }
            OnUi(() =>
            {
                var view = Find(parts[0]);
                if (view is Spinner)
                {
                    var spinner = (Spinner)view;
                    if (n < 0 || n >= spinner.Count)
                    {
                        throw new DeviceException(parts[0] + " has no item " + n);
                    }
                    spinner.SetSelection(n);
                }
                else if (view is SeekBar)
                {
                    ((SeekBar)view).Progress = n;
                }
                else if (view is Android.Support.V4.View.ViewPager)
                {
                    ((Android.Support.V4.View.ViewPager)view).SetCurrentItem(n, true);
                }
                else if (view is AdapterView)
                {
                    var list = (AdapterView)view;
                    var rows = list.AllRows;
                    list.PerformItemClick(n < rows.Count ? rows[n] : null, n, list.GetItemIdAtPosition(n));
                }
                else
                {
                    throw new DeviceException(parts[0] + " has nothing to pick");
                }
            });
        }

        static void PickSuggestion(AutoCompleteTextView view, int n)
        {
            if (!view.IsPopupShowing || view.Adapter == null || n < 0 || n >= view.Adapter.Count)
            {
                throw new DeviceException(Screen.IdName(view) + " shows no suggestion " + n);
            }
            view.PickSuggestion(n);
        }

        static void Press(string text)
        {
            foreach (var dialog in Phone.Dialogs.Reverse())
            {
                var pressed = dialog.Buttons().FirstOrDefault(b => string.Equals(b.Key, text, StringComparison.OrdinalIgnoreCase));
                if (pressed.Value != null)
                {
                    pressed.Value();
                    return;
                }
                var button = Views(dialog.Window.DecorView).OfType<TextView>().FirstOrDefault(v => v.IsShown && string.Equals(v.Text, text, StringComparison.OrdinalIgnoreCase));
                if (button != null)
                {
                    button.Tap();
                    return;
                }
            }
            throw new DeviceException("no dialog shows a button " + text);
        }

        /// <summary>The windows a person sees, the top first: the dialogs, then the activity.</summary>
        static IEnumerable<View> Roots()
        {
            foreach (var dialog in Phone.Dialogs.Reverse())
            {
                yield return dialog.Window.DecorView;
            }
            var top = Phone.Top;
            if (top != null)
            {
                yield return top.Window.DecorView;
            }
        }

        static IEnumerable<View> Views(View root)
        {
            yield return root;
            var group = root as ViewGroup;
            if (group != null)
            {
                foreach (var child in group.Children.ToList())
                {
                    foreach (var view in Views(child))
                    {
                        yield return view;
                    }
                }
            }
        }

        static IEnumerable<View> Visible()
        {
            return Roots().SelectMany(Views).Where(v => v.IsShown);
        }

        static IEnumerable<View> Named(View root, string id)
        {
            return Views(root).Where(v => Screen.IdName(v) == id);
        }

        static View FindOrNull(string id)
        {
            var visible = Visible().ToList();
            return visible.FirstOrDefault(v => Screen.IdName(v) == id)
                ?? visible.FirstOrDefault(v => string.Equals(Screen.IdName(v), id, StringComparison.OrdinalIgnoreCase))
                ?? visible.OfType<TextView>().FirstOrDefault(v => !(v is EditText) && string.Equals(v.Text, id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A shown view by its id's name (or, failing that, a button or label by its text).</summary>
        static View Find(string id)
        {
            var view = FindOrNull(id);
            if (view == null)
            {
                throw new DeviceException("no view " + id + " is shown");
            }
            return view;
        }
    }

    sealed class DeviceException : Exception
    {
        public DeviceException(string message) : base(message)
        {
        }
    }
}
