// Stand-in for Mono.Android's Android.Util namespace: Log (to standard error when RENSAVIA_LOG is set) and the
// attribute set that custom views get from the layout XML.
using System;
using System.Xml.Linq;

namespace Android.Util
{
    public static class Log
    {
        static readonly bool enabled = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("RENSAVIA_LOG"));

        static int Write(string level, string tag, string msg)
        {
            if (enabled)
            {
                Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            }
            return 0;
        }

        public static int Debug(string tag, string msg) { return Write("D", tag, msg); }

        public static int Info(string tag, string msg) { return Write("I", tag, msg); }
    }

    public interface IAttributeSet : Java.Lang.IJavaObject
    {
    }

    /// <summary>The attributes of one element of a layout file.</summary>
    sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";

        readonly XElement element;

        public XmlAttributeSet(XElement element)
        {
            this.element = element;
        }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            return (string)element.Attribute(XName.Get(name, namespaceUri ?? ""));
        }

        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue)
        {
            int value;
            var text = GetAttributeValue(namespaceUri, attribute);
            return text != null && int.TryParse(Android.StandIn.AppResources.Resolve(text), out value) ? value : defaultValue;
        }
    }
}
