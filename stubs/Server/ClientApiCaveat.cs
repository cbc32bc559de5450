// Stand-in for the vendor's caveat search (client API): CaveatSearch2 filters data.json's caveats by each criterion
// the request carries and answers one page of them, sorted as asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiCaveat
    {
        private static readonly CultureInfo DateCulture = CultureInfo.GetCultureInfo("en-US");

        public static void MapCaveat(this RouteGroupBuilder clientApi)
        {
            clientApi.MapGet("json/reply/CaveatRequest2", (HttpRequest request, ServerData data) =>
            {
                var criteria = FromQuery<CaveatRequest2>(request.Query);
                var found = Sort(data.Rows<CaveatResponse>("caveats", c => Meets(c, criteria)), criteria.SortType).ToList();
                var answer = new CaveatsResponse
                {
                    total = found.Count,
                    Caveats = Page(found, criteria.Page, criteria.Size)
                };
                return Json(answer);
            });
        }

        private static bool Meets(CaveatResponse c, CaveatRequest2 r)
        {
            var sqm = string.Equals(r.SizeUnit, "SQM", StringComparison.OrdinalIgnoreCase);
            return OneOf(c.District, r.Location)
                && OneOf(c.Postal, r.Postal)
                && OfType(c.PropertyType, r.PropertyType)
                && Holds(c.ProjectName, r.ProjectName)
                && Holds(c.StreetName, r.StreetName)
                && Is(c.HseNo, r.HouseNo)
                && Is((c.UnitNo ?? "").TrimStart('#'), (r.UnitNo ?? "").TrimStart('#'))
                && Within(c.TransactedPrice, r.PriceMin, r.PriceMax)
                && Within(sqm ? c.FloorAreaSM : c.FloorArea, r.FloorArea, r.FloorAreaMax)
                && Within(sqm ? c.FloorRatePSM : c.FloorRate, r.FloorRate, r.FloorRateMax)
                && Within(sqm ? c.LandAreaSM : c.LandArea, r.LandArea, r.LandAreaMax)
                && Within(sqm ? c.LandRatePSM : c.LandRate, r.LandRate, r.LandRateMax)
                && InDays(c.ContractDate, r.ContractDateFrom, false)
                && InDays(c.ContractDate, r.ContractDateTo, true)
                && OfTenure(c, r.Tenure);
        }

        /// <summary>Empty asks for all; else one of the comma-separated values.</summary>
        private static bool OneOf(string value, string wanted)
        {
            return string.IsNullOrEmpty(wanted)
                || wanted.Split(',').Any(w => string.Equals(w.Trim(), value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The request names types by their codes (LandedCaveatUpdate: CDO, APT, TER, ...), the caveats by name.</summary>
        private static bool OfType(string type, string codes)
        {
            if (string.IsNullOrEmpty(codes))
                return true;
            var names = codes.Split(',').Select(code => LandedCaveatUpdate.InitialObject
                .Where(t => t.Code == code.Trim()).Select(t => t.Name).FirstOrDefault() ?? code.Trim());
            return names.Any(name => string.Equals(name, type, StringComparison.OrdinalIgnoreCase));
        }

        private static bool Holds(string value, string wanted)
        {
            return string.IsNullOrEmpty(wanted) || (value ?? "").IndexOf(wanted.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool Is(string value, string wanted)
        {
            return string.IsNullOrEmpty(wanted) || Same(value, wanted);
        }

        /// <summary>No bound asks for nothing; a bound leaves out a caveat without the value.</summary>
        private static bool Within(double? value, double? min, double? max)
        {
            if (min.HasValue && (!value.HasValue || value < min))
                return false;
            return !max.HasValue || (value.HasValue && value <= max);
        }

        /// <summary>The contract date against a day written dd-MMM-yyyy (the app's DATE_FORMAT_STRING); the day counts in.</summary>
        private static bool InDays(DateTime? date, string day, bool isUpperBound)
        {
            DateTime bound;
            if (string.IsNullOrEmpty(day) || !DateTime.TryParseExact(day, "dd-MMM-yyyy", DateCulture, DateTimeStyles.None, out bound))
                return true;
            if (!date.HasValue)
                return false;
            return isUpperBound ? date.Value.Date <= bound : date.Value.Date >= bound;
        }

        /// <summary>Tenure: "Freehold" or "N Years" (PropertyConstant.Tenure); the caveats hold FH, or the years in TenureSearch.</summary>
        private static bool OfTenure(CaveatResponse c, string tenure)
        {
            if (string.IsNullOrEmpty(tenure))
                return true;
            if (string.Equals(tenure, "Freehold", StringComparison.OrdinalIgnoreCase))
                return c.Tenure == "FH";
            int years;
            return c.Tenure != "FH" && int.TryParse(tenure.Split(' ')[0], out years) && c.TenureSearch == years;
        }

        /// <summary>SortType: a SortingType code, a field (Date, Price, UnitNo, FloorArea, ...) with DESC for high to low.</summary>
        private static IEnumerable<CaveatResponse> Sort(IEnumerable<CaveatResponse> caveats, string sortType)
        {
            if (string.IsNullOrEmpty(sortType))
                return caveats;
            var descending = sortType.EndsWith("DESC", StringComparison.OrdinalIgnoreCase);
            var field = descending ? sortType.Substring(0, sortType.Length - 4) : sortType;
            Func<CaveatResponse, object> key;
            switch (field)
            {
                case "Date": key = c => c.ContractDate; break;
                case "Price": key = c => c.TransactedPrice; break;
                case "UnitNo": key = c => c.UnitNo; break;
                case "FloorArea": key = c => c.FloorArea; break;
                case "FloorRate": key = c => c.FloorRate; break;
                case "LandArea": key = c => c.LandArea; break;
                case "LandRate": key = c => c.LandRate; break;
                default: return caveats;
            }
            return descending ? caveats.OrderByDescending(key) : caveats.OrderBy(key);
        }
    }
}
