// Stand-in for the vendor's client API, HDB resale transactions (job 5): GetEstateName and GetStreetName (GETs of
// ShoppingHouse/EstateName and ShoppingHouse/StreetName/{estate code}) and HDBTransactionSearchUpdate (a GET of the DTO to
// json/reply/HDBRequestUpdate, answered as HDBResultUpdate). The data.json sections are "estates", "streets" and
// "hdbTransactions".
//
// The captcha rule: a new search (CheckCaptcha set, as the app sends its first page) whose criteria are the same as the
// last search of the same user (NRICNo; all guests are one user) is held: no transactions, istatus 2 (RequireCaptcha) and
// the message to show. The app then asks the user for its captcha and, once typed right, sends the search again without
// CheckCaptcha, which is answered (istatus 1, Success).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiHDB
    {
        /// <summary>A row of data.json "hdbTransactions": the transaction as the service answers it, and its estate's code.</summary>
        public class HDBTransactionRow : HDBResponseUpdate
        {
            public string HDBEstate { get; set; }
        }

        /// <summary>A row of data.json "streets".</summary>
        public class StreetRow
        {
            public string Streetname { get; set; }
            public string Estatename { get; set; }
            public string District { get; set; }
        }

        /// <summary>The criteria of a user's last search (kept in memory only, as the table "hdbLastSearches").</summary>
        public class LastSearch
        {
            public string NRICNo { get; set; }
            public string Criteria { get; set; }
        }

        private const int StatusSuccess = 1;
        private const int StatusRequireCaptcha = 2;
        private const string SameCriteriaMessage = "The same searching criteria, please confirm by give captcha";

        public static void MapHDB(this RouteGroupBuilder api)
        {
            api.MapGet("ShoppingHouse/EstateName", (ServerData data) => Json(data.Rows<EstateName>("estates").OrderBy(e => e.Name).ToList()));

            // the streets of one estate; the app reads each street's name from Estatename
            api.MapGet("ShoppingHouse/StreetName/{name}", (string name, ServerData data) =>
                Json(data.Rows<StreetRow>("streets", s => !string.IsNullOrEmpty(s.Estatename) && Same(s.Estatename, name))
                    .OrderBy(s => s.Streetname).Select(s => new StreetName { Estatename = s.Streetname }).ToList()));

            api.MapGet("json/reply/HDBRequestUpdate", (HttpRequest http, ServerData data) =>
            {
                var request = FromQuery<HDBRequestUpdate>(http.Query);
                if (string.IsNullOrEmpty(request.HDBEstate) || string.IsNullOrEmpty(request.FlatType) || string.IsNullOrEmpty(request.StreetName))
                {
                    return Results.BadRequest();
                }

                var criteria = string.Join("|", request.HDBEstate, request.FlatType, request.StreetName, request.BlockNumber, request.UnitNo,
                    request.PriceMin, request.PriceMax, request.ResaleDateFrom, request.ResaleDateTo, request.Storey, request.StoreyRange, request.StackNo);
                var searches = data.Table<LastSearch>("hdbLastSearches");
                lock (searches)
                {
                    var last = searches.FirstOrDefault(s => s.NRICNo == (request.NRICNo ?? ""));
                    if (last == null)
                    {
                        last = new LastSearch { NRICNo = request.NRICNo ?? "" };
                        searches.Add(last);
                    }
                    else if (request.CheckCaptcha && last.Criteria == criteria)
                    {
                        var held = new HDBResultUpdate { Total = 0, transactions = new List<HDBResponseUpdate>(), istatus = StatusRequireCaptcha, MessageInfo = SameCriteriaMessage };
                        return Json(held);
                    }
                    last.Criteria = criteria;
                }

                var found = data.Rows<HDBTransactionRow>("hdbTransactions", t => Meets(t, request)).OrderByDescending(t => t.REG_DATE).ToList();
                var answer = new HDBResultUpdate
                {
                    Total = found.Count,
                    transactions = Page(found, request.Page, request.Size)
                        .Select(t => JsonConvert.DeserializeObject<HDBResponseUpdate>(JsonConvert.SerializeObject(t))).ToList(),
                    istatus = StatusSuccess,
                    MessageInfo = "",
                };
                return Json(answer);
            });
        }

        // a criterion left empty does not narrow the search; no ResaleDateFrom ("More than 3 years") asks for the
        // transactions registered more than three years ago
        private static bool Meets(HDBTransactionRow t, HDBRequestUpdate r)
        {
            return Same(t.HDBEstate, r.HDBEstate) && Same(t.FLAT_TYPE, r.FlatType) && Same(t.ST, r.StreetName)
                && (string.IsNullOrEmpty(r.BlockNumber) || Same(t.BLK, r.BlockNumber))
                && (string.IsNullOrEmpty(r.UnitNo) || Same((t.UNIT_NO ?? "").TrimStart('#'), r.UnitNo.TrimStart('#')))
                && (string.IsNullOrEmpty(r.Storey) || Same(t.Storey, r.Storey))
                && (string.IsNullOrEmpty(r.StoreyRange) || Same(t.StoreyRange, r.StoreyRange))
                && (string.IsNullOrEmpty(r.StackNo) || Same(t.StackNo, r.StackNo))
                && (r.PriceMin == null || t.TRANSPRICE >= r.PriceMin)
                && (r.PriceMax == null || t.TRANSPRICE <= r.PriceMax)
                && (string.IsNullOrEmpty(r.ResaleDateFrom) ? t.REG_DATE < DateTime.Today.AddYears(-3) : t.REG_DATE >= Date(r.ResaleDateFrom))
                && (string.IsNullOrEmpty(r.ResaleDateTo) || t.REG_DATE <= Date(r.ResaleDateTo));
        }

        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text, new[] { "dd-MMM-yyyy", "d-MMM-yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
