// Stand-in for the vendor's client API: what its route files (ClientApi*.cs) share, reading a request as ServiceStack
// sends it and answering as ServiceStack writes it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class ClientApi
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { Converters = { new PlainDecimal() } };

        /// <summary>
        /// A GET DTO from its query string (ServiceStack's QueryStringSerializer: one parameter per property, by its name,
        /// values in JSV, a string holding a comma quoted); an empty value is none.
        /// </summary>
        public static T FromQuery<T>(IQueryCollection query)
        {
            var fields = new JObject();
            foreach (var pair in query.Where(q => !string.IsNullOrEmpty(q.Value)))
            {
                var value = pair.Value.ToString();
                if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
                    value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                fields[pair.Key] = value;
            }
            return fields.ToObject<T>();
        }

        /// <summary>The answer as ServiceStack writes it: the DTO's own names, decimals as they are; no content for none.</summary>
        public static IResult Json(object result)
        {
            return result == null ? Results.NoContent() : Results.Content(JsonConvert.SerializeObject(result, Settings), "application/json");
        }

        /// <summary>The page (from 1) of size rows (10 when not given).</summary>
        public static List<T> Page<T>(IEnumerable<T> rows, int? page, int? size)
        {
            var take = size > 0 ? size.Value : 10;
            return rows.Skip(((page > 0 ? page.Value : 1) - 1) * take).Take(take).ToList();
        }

        /// <summary>The same text, case and surrounding spaces aside.</summary>
        public static bool Same(string a, string b)
        {
            return string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A decimal as the vendor's service writes it: 1001 and 12, not Json.NET's 1001.0 (ids and seats are decimals).</summary>
        private class PlainDecimal : JsonConverter
        {
            public override bool CanRead { get { return false; } }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(decimal) || objectType == typeof(decimal?);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteRawValue(((decimal)value).ToString("0.############################", CultureInfo.InvariantCulture));
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
