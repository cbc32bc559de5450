/*
 * Autocomplete request shapes that each declare a list of strings as their response through
 * IReturn. Page and Size are nullable, so an omitted value stays null rather than becoming 0.
 */
using System.Collections.Generic;
using ServiceStack;

namespace Core.App.Domain
{
    public class AutoProjectName : IReturn<List<string>>
    {
        public string keyname { get; set; }

        public int? Page { get; set; }

        public int? Size { get; set; }
    }
    public class AutoStreetName : IReturn<List<string>>
    {
        public string keyname { get; set; }

        public int? Page { get; set; }

        public int? Size { get; set; }
    }
}
