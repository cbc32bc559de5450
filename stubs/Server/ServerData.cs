// Stand-in for the vendor's web services: their stored data, read once from data.json and then kept in memory.
// A date in data.json may be written "today", "today+7", "today-3 09:30" (days from the day the server starts),
// so that events, courses and messages stay current.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class ServerData
    {
        private readonly JObject _seed;
        private readonly Dictionary<string, object> _tables = new Dictionary<string, object>();

        public ServerData(JObject seed)
        {
            _seed = seed;
        }

        public static ServerData Load(string path)
        {
            var seed = JObject.Parse(File.ReadAllText(path));
            foreach (var value in seed.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
            {
                var match = Regex.Match((string)value, @"^today([+-]\d+)?(?: (\d\d:\d\d))?$");
                if (match.Success)
                    value.Value = DateTime.Today.AddDays(match.Groups[1].Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0)
                        .Add(match.Groups[2].Success ? TimeSpan.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture) : TimeSpan.Zero)
                        .ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            }
            return new ServerData(seed);
        }

        /// <summary>
        /// The rows of one section of data.json as T, the same list on every call for the same T (lock it to change it;
        /// a section that routes change is best read as one T everywhere).
        /// </summary>
        public List<T> Table<T>(string name)
        {
            lock (_tables)
            {
                object table;
                if (!_tables.TryGetValue(name + "/" + typeof(T).FullName, out table))
                {
                    table = (_seed[name] ?? new JArray()).ToObject<List<T>>();
                    _tables[name + "/" + typeof(T).FullName] = table;
                }
                return (List<T>)table;
            }
        }

        /// <summary>The rows of a section that meet where (all without it), read under the table's lock.</summary>
        public List<T> Rows<T>(string name, Func<T, bool> where = null)
        {
            var table = Table<T>(name);
            lock (table)
            {
                return table.Where(where ?? (row => true)).ToList();
            }
        }
    }
}
