// Stand-in for the vendor's client API, the property search part (004 PropertySearchService): the categories and
// types of property, the HDB estates, the search of the listings (SearchFor2, filtered and paged), one listing by id,
// a listing's picture ids and pictures, portal pictures, and the coordinates of an address. The listings are one
// list (data.Table<CreateUpdateReponseListing>("listings")), which the posting of a listing adds to.
using System;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiPropertySearch
    {
        /// <summary>A row of propertyCategories: the category and the side of the search it belongs to (prv or hdb).</summary>
        public class PropertyCategory : PropertyCat_ListingSG
        {
            public string CatName { get; set; }
        }

        /// <summary>A row of addresses: the address and where it is.</summary>
        public class Address : PostalSTPrj
        {
            public double Map_lat { get; set; }
            public double Map_long { get; set; }
        }

        /// <summary>A row of portalImages: a picture of a listing on a portal.</summary>
        public class PortalImage
        {
            public decimal Listing_Id { get; set; }
            public string Url { get; set; }
        }

        public static void MapPropertySearch(this RouteGroupBuilder api, WebApplication app)
        {
            api.MapGet("property/cats", (ServerData data, string websiteType) => Json(data.Rows<PropertyCategory>("propertyCategories",
                c => string.IsNullOrEmpty(websiteType) || Same(c.CatName, websiteType))
                .Select(c => new PropertyCat_ListingSG { PropCatID = c.PropCatID, Name = c.Name }).ToList()));
            api.MapGet("property/cats/{propCatID:int}", (ServerData data, int propCatID) => Json(data.Rows<PropertyType_ListingSG>("propertyTypes",
                t => propCatID == 0 || t.PropCatID == propCatID)));
            api.MapGet("project/estate", (ServerData data) => Json(data.Rows<EstateName>("estates")));
            api.MapGet("json/reply/ListingRequest2", (ServerData data, HttpRequest request) => Json(Search(data, FromQuery<ListingRequest2>(request.Query))));
            api.MapGet("Listings/{id:decimal}", (ServerData data, decimal id) => Json(data.Rows<CreateUpdateReponseListing>("listings", l => l.Listing_Id == id).FirstOrDefault()));
            api.MapGet("listings/{id:decimal}/image/ids", (ServerData data, decimal id) => Json(data.Rows<CreateListingImage>("listingImages", i => i.ListingFID == id).Select(i => i.ListingImage_ID).ToList()));
            api.MapGet("listings/image/portals/autoposting/listingid/{id:decimal}", (ServerData data, decimal id) =>
                Json(data.Rows<PortalImage>("portalImages", i => i.Listing_Id == id).Select(i => i.Url).ToList()));
            // An address found in full first (Matches), else one on the street that the text names.
            api.MapGet("address", (ServerData data, string address) => Json(data.Rows<Address>("addresses", a => Matches(address, a))
                .Concat(data.Rows<Address>("addresses", a => Contains(address, a.StreetName)))
                .Select(a => new CoordinateClass { Map_lat = a.Map_lat, Map_long = a.Map_long }).FirstOrDefault()));

            // The pictures of the listings, at the address the app makes of a picture's id (BasePropertySearchDetail.GetURLImage).
            app.MapGet("ListingSGV2/listingimage/{id:decimal}/{**rest}", (ServerData data, decimal id) =>
            {
                var image = data.Rows<CreateListingImage>("listingImages", i => i.ListingImage_ID == id).FirstOrDefault();
                return image == null || image.Image == null ? Results.NotFound() : Results.Bytes(image.Image, "image/jpeg");
            });
        }

        /// <summary>
        /// The listings that meet every criterion the request carries (an empty text, a 0 or "all" carries none; the
        /// internal co-broke search finds the listings posted for internal co-broke, the others the public ones), newest
        /// first, the page Page (from 1) of Size rows, and how many there are in all.
        /// </summary>
        private static ListingsResponse Search(ServerData data, ListingRequest2 r)
        {
            var hdbCategories = data.Rows<PropertyCategory>("propertyCategories", c => Same(c.CatName, "hdb")).Select(c => c.PropCatID).ToList();
            var estate = data.Rows<EstateName>("estates", e => Same(e.Name, r.HDBEState)).FirstOrDefault();
            var found = data.Rows<CreateUpdateReponseListing>("listings", l =>
                l.InternalCobroke == r.InternalCobroke
                && (Empty(r.PropertyFor) || Same(l.Ppty_For, r.PropertyFor))
                && (r.PropCatID > 0 ? l.PropCateID == r.PropCatID
                    : Empty(r.Category) || (Same(r.Category, "HDB") ? hdbCategories.Contains(l.PropCateID ?? 0) : Same(l.PropCate, r.Category)))
                && (r.PropTypeID > 0 ? l.PropTypeID == r.PropTypeID : Empty(r.PropertyType) || Same(r.PropertyType, "HDB") || Same(l.PropType, r.PropertyType))
                && (Empty(r.HDBType) || Same(l.PropType, r.HDBType))
                && (Empty(r.HDBEState) || Same(l.HDB_Estate, r.HDBEState) || (estate != null && Same(l.HDB_Estate, estate.Code)))
                && (Empty(r.DistrictName) || Same(l.District, r.DistrictName))
                && (Empty(r.BlockNumber) || Same(l.BlockNo, r.BlockNumber) || Same(l.Hse_Num, r.BlockNumber))
                && (Empty(r.ProjectName) || Contains(l.Proj_Name, r.ProjectName))
                && (Empty(r.StreetName) || Contains(l.St_Name, r.StreetName))
                && (Empty(r.Tenure) || Same(l.Tenure, r.Tenure))
                && Within(l.Flr_Area ?? l.Land_Area, r.SizeMin, r.SizeMax)
                && Within(l.AskingPrice, r.PriceMin, r.PriceMax)
                && Within(l.AskingPricePSF, r.PriceMinPSF, r.PriceMaxPSF)
                && Within(l.Bedroom, r.BedRoomMin, r.BedRoomMax)
                && Within(l.Bathroom, r.BathRoomMin, r.BathRoomMax))
                .OrderByDescending(l => l.Listing_Date).ThenByDescending(l => l.Listing_Id).ToList();
            return new ListingsResponse { Total = found.Count, Listings = Page(found, r.Page, r.Size) };
        }

        /// <summary>An address found in the text: its postal code, its block and street, or its project.</summary>
        private static bool Matches(string text, Address a)
        {
            return !Empty(text) && (Contains(text, a.Postal) || Contains(text, a.BlockNo + " " + a.StreetName)
                || (!Empty(a.ProjectName) && Contains(text, a.ProjectName)));
        }

        /// <summary>A value within min and max; a bound of 0 (or int.MaxValue, "Max") is none, a missing value meets only none.</summary>
        private static bool Within(double? value, int min, int max)
        {
            var hasMax = max > 0 && max != int.MaxValue;
            return (min <= 0 && !hasMax) || (value != null && value >= min && (!hasMax || value <= max));
        }

        private static bool Empty(string text)
        {
            return string.IsNullOrWhiteSpace(text) || Same(text, "all");
        }

        private static bool Contains(string text, string part)
        {
            return !Empty(part) && (text ?? "").IndexOf(part.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
