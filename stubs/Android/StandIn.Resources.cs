// Stand-in for Android's resource table (what aapt builds from Resources/): the app's constants are found in its
// App.Droid.Resource class by reflection, each constant's name leads to its file or value:
// layouts at <AppContext.BaseDirectory>/Resources/layout/<name>.xml, values in Resources/values/*.xml.
// Not part of Android's API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.StandIn
{
    static class AppResources
    {
        static readonly object gate = new object();
        static Type resourceClass;
        static Dictionary<string, Dictionary<int, string>> names;
        static Dictionary<string, Dictionary<string, int>> ids;
        static Dictionary<string, XElement> values;

        /// <summary>The folder holding layout/ and values/; the app's build copies them beside the program.</summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The app's assembly (the device sets it; else App.Droid.Resource is looked for in what is loaded).</summary>
        public static Assembly AppAssembly { get; set; }

        public static Type ResourceClass
        {
            get
            {
                if (resourceClass == null)
                {
                    resourceClass = AppAssembly != null ? AppAssembly.GetType("App.Droid.Resource") : null;
                    if (resourceClass == null)
                    {
                        resourceClass = AppDomain.CurrentDomain.GetAssemblies()
                            .Select(a => a.GetType("App.Droid.Resource", false))
                            .FirstOrDefault(t => t != null);
                    }
                    if (resourceClass == null)
                    {
                        try { resourceClass = Assembly.Load("App.Droid").GetType("App.Droid.Resource"); }
                        catch { }
                    }
                    if (resourceClass == null)
                    {
                        throw new InvalidOperationException("App.Droid.Resource is not loaded");
                    }
                }
                return resourceClass;
            }
        }

        static void LoadNames()
        {
            lock (gate)
            {
                if (names != null)
                {
                    return;
                }
                var byId = new Dictionary<string, Dictionary<int, string>>();
                var byName = new Dictionary<string, Dictionary<string, int>>();
                foreach (var kind in ResourceClass.GetNestedTypes())
                {
                    var forward = new Dictionary<string, int>();
                    var reverse = new Dictionary<int, string>();
                    foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (field.FieldType != typeof(int))
                        {
                            continue;
                        }
                        var value = (int)field.GetValue(null);
                        forward[field.Name] = value;
                        if (!reverse.ContainsKey(value))
                        {
                            reverse[value] = field.Name;
                        }
                    }
                    byId[kind.Name] = reverse;
                    byName[kind.Name] = forward;
                }
                ids = byName;
                names = byId;
            }
        }

        /// <summary>The constant's name of an id of one kind (Id, Layout, String, Color, Drawable, ...), or null.</summary>
        public static string Name(string kind, int id)
        {
            LoadNames();
            Dictionary<int, string> map;
            string name;
            return names.TryGetValue(kind, out map) && map.TryGetValue(id, out name) ? name : null;
        }

        /// <summary>The value of App.Droid.Resource.&lt;kind&gt;.&lt;name&gt;, or 0.</summary>
        public static int Id(string kind, string name)
        {
            LoadNames();
            Dictionary<string, int> map;
            int id;
            return ids.TryGetValue(kind, out map) && map.TryGetValue(name, out id) ? id : 0;
        }

        public static XElement Layout(int id)
        {
            var name = Name("Layout", id);
            if (name == null)
            {
                throw new InvalidOperationException("no layout has the id " + id);
            }
            return LayoutByName(name);
        }

        public static XElement LayoutByName(string name)
        {
            var file = Path.Combine(Folder, "layout", name + ".xml");
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("layout " + name + " is not in " + Path.Combine(Folder, "layout"), file);
            }
            return XDocument.Load(file).Root;
        }

        static void LoadValues()
        {
            lock (gate)
            {
                if (values != null)
                {
                    return;
                }
                var all = new Dictionary<string, XElement>();
                var folder = Path.Combine(Folder, "values");
                if (Directory.Exists(folder))
                {
                    foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        foreach (var element in XDocument.Load(file).Root.Elements())
                        {
                            var name = (string)element.Attribute("name");
                            if (name == null)
                            {
                                continue;
                            }
                            var tag = element.Name.LocalName;
                            if (tag == "item" && element.Attribute("type") != null)
                            {
                                tag = (string)element.Attribute("type");
                            }
                            all[tag + "/" + name] = element;
                        }
                    }
                }
                values = all;
            }
        }

        static XElement Value(string tag, string name)
        {
            LoadValues();
            XElement element;
            return values.TryGetValue(tag + "/" + name, out element) ? element : null;
        }

        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            { "string", "String" }, { "color", "Color" },
        };

        public static string GetValue(string tag, int id)
        {
            var name = Name(kinds[tag], id);
            if (name == null)
            {
                // Android throws Resources.NotFoundException for a missing resource. This stub
                // throws InvalidOperationException here and in Layout and Resolve.
                throw new InvalidOperationException("no " + tag + " resource has the id " + id);
            }
            var element = Value(tag, name);
            if (element == null)
            {
                throw new InvalidOperationException(tag + " " + name + " is not in " + Path.Combine(Folder, "values"));
            }
            return Resolve(element.Value);
        }

        /// <summary>Follows @string/x and @color/x references; takes Android's escapes out of a literal.</summary>
        public static string Resolve(string text)
        {
            if (text == null)
            {
                return null;
            }
            var reference = Regex.Match(text.Trim(), @"^@(string|color)/(\w+)$");
            if (reference.Success)
            {
                var element = Value(reference.Groups[1].Value, reference.Groups[2].Value);
                if (element == null)
                {
                    throw new InvalidOperationException(text + " is not in " + Path.Combine(Folder, "values"));
                }
                return Resolve(element.Value);
            }
            return Unescape(text);
        }

        static string Unescape(string text)
        {
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    switch (text[i])
                    {
                        case 'n': result.Append('\n'); break;
                        case 't': result.Append('\t'); break;
                        default: result.Append(text[i]); break;
                    }
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }

        public static string GetString(int id)
        {
            return GetValue("string", id);
        }

        public static int GetColor(int id)
        {
            return ParseColor(GetValue("color", id));
        }

        public static int ParseColor(string text)
        {
            text = Resolve(text).Trim().TrimStart('#');
            if (text.Length == 3 || text.Length == 4)
            {
                text = string.Concat(text.Select(c => new string(c, 2)));
            }
            var argb = uint.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (text.Length == 6)
            {
                argb |= 0xFF000000;
            }
            return unchecked((int)argb);
        }
    }
}
