// Stand-in for the vendor's client API, the posting of a listing (job 6, Snap & Post), as 004's PropertySearchService
// sends it (the categories, types, HDB estates and the coordinates of an address are the property search's routes, the
// streets of an estate the HDB transactions'): the projects of a district and the streets of a project or a district
// (ShoppingHouse/ProjectName, ShoppingHouse/StreetNameByProjectName, streetbydistrict), the address of a postal code
// (project/postal), the addresses found for a text (geocode/googleMap), AddListing (a POST of the listing to
// json/reply/CreateUpdateReponseListing, stored with a new id into the listings the property search reads) and
// ListingImageAdd (a POST of a photo to listings/{id}/image/, stored against the listing in "listingImages", whose
// pictures the property search shows). The data.json sections are "projects", "streets", "addresses" and "listings".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiSnapAndPost
    {
        /// <summary>A row of data.json "projects".</summary>
        public class ProjectRow : ListProjectName
        {
            public string Streetname { get; set; }
        }

        /// <summary>A row of data.json "addresses": the address of a postal code and where it is.</summary>
        public class AddressRow : PostalSTPrj
        {
            public double Map_lat { get; set; }
            public double Map_long { get; set; }

            public string Text()
            {
                return string.Join(" ", new[] { BlockNo, StreetName, ProjectName, "Singapore", Postal }.Where(x => !string.IsNullOrWhiteSpace(x)));
            }
        }

        public static void MapSnapAndPost(this RouteGroupBuilder api)
        {
            // the projects of a district; the app reads each project's name from DistrictCode
            api.MapGet("ShoppingHouse/ProjectName/{district}", (string district, ServerData data) =>
                Json(data.Rows<ProjectRow>("projects", p => Same(p.District, district))
                    .OrderBy(p => p.Projectname).Select(p => new ProjectName { DistrictCode = p.Projectname }).ToList()));

            api.MapGet("ShoppingHouse/StreetNameByProjectName/{projectname}", (string projectname, ServerData data) =>
                Json(data.Rows<ProjectRow>("projects", p => Same(p.Projectname, projectname)).Select(p => p.Streetname)
                    .Concat(data.Rows<AddressRow>("addresses", a => Same(a.ProjectName, projectname)).Select(a => a.StreetName))
                    .Where(s => !string.IsNullOrEmpty(s)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(s => s)
                    .Select(s => new GetStreetName { streetname = s }).ToList()));

            // the body is the list of districts
            api.MapPost("streetbydistrict", async (HttpRequest request, ServerData data) =>
            {
                var districts = JsonConvert.DeserializeObject<List<string>>(await new StreamReader(request.Body).ReadToEndAsync()) ?? new List<string>();
                return Json(data.Rows<ClientApiHDB.StreetRow>("streets", s => districts.Any(d => Same(d, s.District)))
                    .OrderBy(s => s.Streetname).Select(s => new GetStreetName { streetname = s.Streetname }).ToList());
            });

            api.MapGet("project/postal", (string postal, ServerData data) =>
                Json(data.Rows<AddressRow>("addresses", a => Same(a.Postal, postal))
                    .Select(a => new PostalSTPrj { Postal = a.Postal, BlockNo = a.BlockNo, StreetName = a.StreetName, ProjectName = a.ProjectName, District = a.District }).ToList()));

            // the addresses whose text holds every word asked for
            api.MapGet("geocode/googleMap", (string q, ServerData data) =>
            {
                var words = (q ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                return Json(data.Rows<AddressRow>("addresses", a => words.Length > 0 && words.All(w => a.Text().IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                    .Select(a => new ResponseAddressGoolge { Address = a.Text(), Map_Lat = a.Map_lat.ToString("R", System.Globalization.CultureInfo.InvariantCulture), Map_Long = a.Map_long.ToString("R", System.Globalization.CultureInfo.InvariantCulture) }).ToList());
            });

            api.MapPost("json/reply/CreateUpdateReponseListing", async (HttpRequest request, ServerData data) =>
            {
                var listing = JsonConvert.DeserializeObject<CreateUpdateReponseListing>(await new StreamReader(request.Body).ReadToEndAsync());
                if (listing == null)
                {
                    return Results.BadRequest();
                }
                var listings = data.Table<CreateUpdateReponseListing>("listings");
                lock (listings)
                {
                    listing.Listing_Id = listings.Count == 0 ? 1 : listings.Max(l => l.Listing_Id) + 1;
                    listing.Listing_Date = listing.Modified_Date = DateTime.Now;
                    listing.Satus = listing.Satus ?? 1;
                    // per square foot: an area in SQM counts 10.7639 sq ft to the sqm
                    var squareFeet = Same(listing.Size_Unit, "SQM") ? 10.7639 : 1;
                    if (listing.AskingPrice > 0 && listing.Flr_Area > 0)
                    {
                        listing.AskingPricePSF = listing.Flr_psf = Math.Round(listing.AskingPrice.Value / (listing.Flr_Area.Value * squareFeet));
                    }
                    else if (listing.AskingPrice > 0 && listing.Land_Area > 0)
                    {
                        listing.AskingPricePSF = listing.Land_psf = Math.Round(listing.AskingPrice.Value / (listing.Land_Area.Value * squareFeet));
                    }
                    listing.Photos = null;
                    listings.Add(listing);
                }
                return Json(listing);
            });

            // the body is the photo; the listing must be there
            api.MapPost("listings/{id:decimal}/image", async (decimal id, HttpRequest request, ServerData data) =>
            {
                var photo = JsonConvert.DeserializeObject<CreateListingImage>(await new StreamReader(request.Body).ReadToEndAsync());
                if (photo == null || photo.Image == null || !data.Rows<CreateUpdateReponseListing>("listings", l => l.Listing_Id == id).Any())
                {
                    return Json(false);
                }
                var images = data.Table<CreateListingImage>("listingImages");
                lock (images)
                {
                    photo.ListingImage_ID = images.Count == 0 ? 1 : images.Max(i => i.ListingImage_ID) + 1;
                    photo.ListingFID = id;
                    images.Add(photo);
                }
                return Json(true);
            });
        }
    }
}
