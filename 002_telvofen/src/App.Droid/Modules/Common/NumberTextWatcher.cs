/*
 * All of the work happens in AfterTextChanged, which runs after each edit. It removes the commas,
 * parses the integer part, rebuilds it with grouping and writes it back only when the text
 * changes, using a flag to ignore the change it causes itself.
 */
using System.Globalization;
using Android.Text;
using Android.Widget;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     Keeps a number field written with thousands separators as it is typed (1500000 shows 1,500,000); the screens
    ///     take the commas out when they read the field.
    /// </summary>
    public class NumberTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private readonly EditText editText;
        private bool isFormatting;

        public NumberTextWatcher(EditText editText)
        {
            this.editText = editText;
        }

        public void AfterTextChanged(IEditable s)
        {
            // Setting editText.Text below fires this watcher again; the flag makes that nested
            // call return at once instead of reformatting in a loop.
            if (isFormatting)
            {
                return;
            }

            var text = s.ToString();
            var parts = text.Replace(",", "").Split('.');
            long number;
            // The text is left as it is when it has more than one dot, an empty integer part (as
            // in "" or ".5"), a sign, or a value beyond a long, because NumberStyles.None accepts
            // digits only.
            if (parts.Length > 2 || !long.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                return;
            }

            // Example: "12345.6" splits into "12345" and "6" and becomes "12,345.6"; "007" parses
            // to 7 and becomes "7".
            var formatted = number.ToString("#,0", CultureInfo.InvariantCulture) + (parts.Length > 1 ? "." + parts[1] : "");
            if (formatted != text)
            {
                isFormatting = true;
                editText.Text = formatted;
                // Puts the cursor after the last character, wherever it was before the rewrite.
                editText.SetSelection(formatted.Length);
                isFormatting = false;
            }
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
        }
    }
}
