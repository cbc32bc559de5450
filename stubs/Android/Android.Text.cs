// Stand-in for Mono.Android's Android.Text namespace: text watchers and their event arguments, Html.FromHtml as
// the plain text the markup shows.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public interface ITextWatcher : Java.Lang.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public interface IEditable : ISpanned
    {
        void Clear();
    }

    /// <summary>The text of a TextView, as a text watcher sees it.</summary>
    sealed class Editable : Java.Lang.Object, IEditable
    {
        readonly Android.Widget.TextView owner;

        public Editable(Android.Widget.TextView owner) { this.owner = owner; }

        public int Length() { return owner.Text.Length; }

        public void Clear() { owner.Text = ""; }

        public override string ToString() { return owner.Text; }
    }

    sealed class Spanned : Java.Lang.Object, ISpanned
    {
        readonly string text;

        public Spanned(string text) { this.text = text; }

        public int Length() { return text.Length; }

        public override string ToString() { return text; }
    }

    public static class Html
    {
        /// <summary>The text a person reads: line breaks for br and p, tags dropped, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<\s*br\s*/?\s*>|<\s*/\s*p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = Regex.Replace(text, @"[ \t\r]*\n[ \t\r]*", "\n");
            return new Spanned(WebUtility.HtmlDecode(text).Trim());
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        internal TextChangedEventArgs()
        {
        }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        internal AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; private set; }
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        /// <summary>Java's date pattern letters (MMMM yyyy, dd, EEE) written as .NET's.</summary>
        public static string Format(string inFormat, Java.Util.Calendar inDate)
        {
            return inDate.Time.Value.ToString(inFormat.Replace("EEEE", "dddd").Replace("EEE", "ddd"), System.Globalization.CultureInfo.GetCultureInfo("en-US"));
        }
    }
}

namespace Android.Text.Style
{
    /// <summary>The app's files import this namespace and use nothing of it; this keeps the namespace there.</summary>
    static class Namespace
    {
    }
}
