// Stand-in for the Java binding part of Mono.Android (Java.Lang, Java.IO, Java.Util, Java.Text, Java.Interop):
// the few Java classes the app's code uses, done with plain .NET.
using System;
using System.Globalization;

namespace Java.Lang
{
    public interface IJavaObject : IDisposable
    {
    }

    public class Object : IJavaObject
    {
        public virtual void Dispose()
        {
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(int value)
        {
            return new Integer(value);
        }

        public static explicit operator int(Object value)
        {
            return ((Integer)value).Value;
        }

        /// <summary>A Java array of the objects.</summary>
        public static implicit operator Object(Object[] value)
        {
            return value == null ? null : new JavaObjectWrapper(value);
        }
    }

    public sealed class Void : Object
    {
    }

    public interface ICharSequence : IJavaObject
    {
        int Length();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public override string ToString()
        {
            return value;
        }

        int ICharSequence.Length()
        {
            return value.Length;
        }

        public override bool Equals(object obj)
        {
            return obj is String && ((String)obj).value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public static implicit operator String(string value)
        {
            return value == null ? null : new String(value);
        }
    }

    public sealed class Integer : Object
    {
        internal Integer(int value) { Value = value; }
        internal int Value { get; private set; }
        public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture); }
        public override bool Equals(object obj) { return obj is Integer && ((Integer)obj).Value == Value; }
        public override int GetHashCode() { return Value; }
    }

    /// <summary>Wraps a .NET object where Java wants a Java object (Tag, adapter items).</summary>
    sealed class JavaObjectWrapper : Object
    {
        public JavaObjectWrapper(object value) { Value = value; }
        public object Value { get; private set; }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }
    }

    public class Throwable : System.Exception
    {
        public void PrintStackTrace(Java.IO.PrintWriter writer)
        {
            writer.Print(ToString());
        }
    }

    public class Exception : Throwable
    {
    }

    public sealed class StringBuilder : Object
    {
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        public StringBuilder Append(string value)
        {
            text.Append(value);
            return this;
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }

    public static class Character
    {
        public static bool IsUpperCase(char ch)
        {
            return char.IsUpper(ch);
        }

        public static char ToUpperCase(char ch)
        {
            return char.ToUpperInvariant(ch);
        }
    }

    public class Thread : Object
    {
        public interface IUncaughtExceptionHandler : IJavaObject
        {
            void UncaughtException(Thread thread, Throwable ex);
        }
    }

    public sealed class Class : Object
    {
        Class() { }
        /// <summary>
        /// Returns a blank Class that keeps nothing of the type, where Mono.Android gives the Java
        /// class bound to that type.
        /// </summary>
        public static Class FromType(Type type) { return new Class(); }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
    }

    public class File : Java.Lang.Object
    {
        public static readonly string Separator = "/";

        public File(string path)
        {
            Path = path;
        }

        public File(File dir, string name) : this(System.IO.Path.Combine(dir.Path, name))
        {
        }

        public string Path { get; private set; }
        public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }
        public string Name { get { return System.IO.Path.GetFileName(Path); } }

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        }

        /// <summary>
        /// Java's mkdirs returns false when the directory cannot be made; here CreateDirectory
        /// throws instead.
        /// </summary>
        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }

        public void DeleteOnExit()
        {
            var path = Path;
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { System.IO.File.Delete(path); } catch (System.IO.IOException) { } };
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public class FileInputStream : Java.Lang.Object
    {
        readonly System.IO.Stream stream;

        public FileInputStream(File file)
        {
            stream = System.IO.File.OpenRead(file.Path);
        }

        /// <summary>The number of bytes read, or -1 at the end.</summary>
        public int Read(byte[] buffer)
        {
            var read = stream.Read(buffer, 0, buffer.Length);
            // An empty buffer also gives -1 here, since Stream.Read returns 0 for it; Java's read
            // returns 0 for a zero-length buffer and -1 only at the end of the stream.
            return read == 0 ? -1 : read;
        }

        public async System.Threading.Tasks.Task<int> ReadAsync(byte[] buffer)
        {
            var read = await stream.ReadAsync(buffer, 0, buffer.Length);
            return read == 0 ? -1 : read;
        }

        public void Close()
        {
            stream.Dispose();
        }

        public override void Dispose()
        {
            stream.Dispose();
        }
    }

    public class ByteArrayOutputStream : Java.Lang.Object
    {
        readonly System.IO.MemoryStream stream = new System.IO.MemoryStream();

        public void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        public System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count)
        {
            return stream.WriteAsync(buffer, offset, count);
        }

        public byte[] ToByteArray()
        {
            return stream.ToArray();
        }
    }

    public class StringWriter : Java.Lang.Object
    {
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        internal void Write(string value) { text.Append(value); }

        public override string ToString() { return text.ToString(); }
    }

    public class PrintWriter : Java.Lang.Object
    {
        readonly StringWriter writer;

        public PrintWriter(StringWriter writer) { this.writer = writer; }

        public void Print(string value) { writer.Write(value); }
    }
}

namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        WeekOfMonth = 4,
        DayOfMonth = 5,
        DayOfWeek = 7,
    }

    public sealed class Locale : Java.Lang.Object
    {
        Locale(CultureInfo culture) { Culture = culture; }

        internal CultureInfo Culture { get; private set; }

        public static readonly Locale Us = new Locale(CultureInfo.GetCultureInfo("en-US"));
        public static Locale Default { get; set; } = Us;
    }

    public class Date : Java.Lang.Object
    {
        internal Date(DateTime value) { Value = value; }
        internal DateTime Value { get; private set; }
    }

    /// <summary>A Java calendar over a DateTime: months 0-11, days of week 1 (Sunday) to 7, fields roll over as Java's do.</summary>
    public abstract class Calendar : Java.Lang.Object
    {
        protected DateTime value;

        public static Calendar GetInstance(Locale locale)
        {
            // The locale is ignored, so weeks always start on Sunday, with the days before the
            // first Sunday counted as week 1; Java takes the first day of the week and the minimum
            // days of the first week from the locale.
            return new GregorianCalendar();
        }

        public Date Time
        {
            get { return new Date(value); }
        }

        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return value.Year;
                case CalendarField.Month: return value.Month - 1;
                case CalendarField.DayOfMonth: return value.Day;
                case CalendarField.DayOfWeek: return (int)value.DayOfWeek + 1;
                case CalendarField.WeekOfMonth: return WeekOfMonth(value);
                default: return 0;
            }
        }

        static int WeekOfMonth(DateTime day)
        {
            var first = new DateTime(day.Year, day.Month, 1);
            return (day.Day + (int)first.DayOfWeek - 1) / 7 + 1;
        }

        public void Set(CalendarField field, int amount)
        {
            // WeekOfMonth has no case here, so setting it leaves the date as it is, where Java
            // moves the date into that week.
            switch (field)
            {
                case CalendarField.Year: value = value.AddYears(amount - value.Year); break;
                // AddMonths pins the day to the month's end, so setting month 1 (February) on
                // January 31 gives the last day of February, while Java's lenient calendar rolls
                // the overflow on into March.
                case CalendarField.Month: value = value.AddMonths(amount - (value.Month - 1)); break;
                case CalendarField.DayOfMonth: value = value.AddDays(amount - value.Day); break;
                case CalendarField.DayOfWeek: value = value.AddDays(amount - ((int)value.DayOfWeek + 1)); break;
            }
        }

        public void Set(int year, int month, int day)
        {
            // Milliseconds drop to zero here, while Java's set(year, month, day) keeps every
            // time-of-day field.
            value = new DateTime(year, 1, 1, value.Hour, value.Minute, value.Second).AddMonths(month).AddDays(day - 1);
        }

        public void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.Year: value = value.AddYears(amount); break;
                case CalendarField.Month: value = value.AddMonths(amount); break;
                case CalendarField.DayOfMonth:
                case CalendarField.DayOfWeek: value = value.AddDays(amount); break;
                case CalendarField.WeekOfMonth: value = value.AddDays(7 * amount); break;
            }
        }

        public int GetActualMaximum(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Month: return 11;
                case CalendarField.DayOfMonth: return DateTime.DaysInMonth(value.Year, value.Month);
                case CalendarField.DayOfWeek: return 7;
                case CalendarField.WeekOfMonth: return WeekOfMonth(new DateTime(value.Year, value.Month, DateTime.DaysInMonth(value.Year, value.Month)));
                // Fields without a case, such as Year, give int.MaxValue, where Java gives the
                // field's real bound.
                default: return int.MaxValue;
            }
        }

        public int GetActualMinimum(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.DayOfMonth:
                case CalendarField.DayOfWeek:
                case CalendarField.WeekOfMonth: return 1;
                // Year gives 0 here, while Java's smallest year is 1.
                default: return 0;
            }
        }

        public virtual Java.Lang.Object Clone()
        {
            var copy = (Calendar)MemberwiseClone();
            return copy;
        }
    }

    public class GregorianCalendar : Calendar
    {
        internal GregorianCalendar()
        {
            value = DateTime.Now;
        }
    }
}

namespace Java.Text
{
    public abstract class DateFormat : Java.Lang.Object
    {
        public abstract string Format(Java.Util.Date date);
    }

    /// <summary>Java date patterns (yyyy, MM, dd, HH, mm, ss, EEE, MMM) are the same letters as .NET's for these uses.</summary>
    public class SimpleDateFormat : DateFormat
    {
        readonly string pattern;
        readonly CultureInfo culture;

        public SimpleDateFormat(string pattern, Java.Util.Locale locale)
        {
            // Every a becomes tt, also inside quoted text, so a quoted 'at' prints as tt, where
            // Java prints at.
            this.pattern = pattern.Replace("EEEE", "dddd").Replace("EEE", "ddd").Replace("a", "tt");
            culture = locale.Culture;
        }

        public override string Format(Java.Util.Date date)
        {
            return date.Value.ToString(pattern, culture);
        }

    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
