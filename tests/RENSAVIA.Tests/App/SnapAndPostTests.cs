/*
 * Posts listings through the Snap & Post pages after logging in, then reads the server's listings
 * and listingImages tables to check what was stored. FillInfo holds the shared first-page
 * commands; the property is found by postal code, so the address and map position come from the
 * server. Each test appends its own steps to FillInfo. Picture writes small PNG files to the temp
 * folder, so the photo commands use real files whose bytes can be compared with the stored images.
 * Server tables are read under a lock on the table itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Core.App.Domain;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class SnapAndPostTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public SnapAndPostTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>A private condominium for sale, found by its postal code, filled in on Snap &amp; Post (tile 3).</summary>
        static readonly string[] FillInfo =
        {
            "tap gridView 3", "wait", "type txtPostalPRV 449290", "wait", "pick spPropertyCat 1", "wait", "pick spPropertyType 1", "wait",
            "type txtFloorArea 1200", "type txtAskingPrice 1800000", "pick sbBedRoom 3", "pick sbBathRoom 2", "pick spTenure 4",
        };

        [Fact]
        public void AListingWithTwoPhotosIsPostedAndThenFound()
        {
            // The two photos have different sizes, so the screens show which one is where: the
            // camera photo at index 0 and the gallery photo at index 1.
            var camera = Picture(4, 3);
            var gallery = Picture(2, 2);
            var photos = new[] { File.ReadAllBytes(camera), File.ReadAllBytes(gallery) };
            var phone = app.NewPhone();
            // After the description, the right button moves to the photo page, whose screen shows
            // both photos. The next page shows the map marker at the position found for the postal
            // code. Two more steps reach the page where the listing is posted.
            var screen = app.Run(phone, app.LogIn("agent1", FillInfo.Concat(new[]
            {
                "type txtDescription Corner unit with sea view", "tap btnRight", "wait",
                "tap btnTakePicture", "photo " + camera, "wait", "tap btnOpenFolder", "photo " + gallery, "wait", "screen",
                "tap btnRight", "wait", "screen", "tap btnRight", "wait", "tap btnRight", "wait", "tap chxPublish", "tap textPost", "wait", "screen",
            }).ToArray()));

            Assert.Contains("[1] imagePhoto: [picture 2x2]", screen);
            Assert.Contains("marker \"Lat(1.3021) - Lng(103.907)\"", screen);
            // The new id is read from the success message, so the test does not depend on which
            // ids the table already holds.
            var id = decimal.Parse(Regex.Match(screen, @"Your listing has been posted successfully\.\s+Id: (\d+)").Groups[1].Value);
            var data = app.Server.Services.GetRequiredService<global::Server.ServerData>();
            var listings = data.Table<CreateUpdateReponseListing>("listings");
            lock (listings)
            {
                // Single fails if the id is missing or stored more than once.
                var listing = listings.Single(l => l.Listing_Id == id);
                Assert.Equal("SEASIDE RESIDENCES", listing.Proj_Name);
                Assert.Equal("MARINE PARADE RD", listing.St_Name);
                Assert.Equal(1800000, listing.AskingPrice);
                Assert.Equal("S1234567A", listing.Agent_NRIC);
                Assert.Equal("1.3021", listing.Map_Lat);
                Assert.False(listing.InternalCobroke);
            }
            var images = data.Table<CreateListingImage>("listingImages");
            lock (images)
            {
                // The stored image bytes must equal the two files' bytes, in the order the photos
                // were added.
                Assert.Equal(photos, images.Where(i => i.ListingFID == id).Select(i => i.Image));
            }
            Assert.DoesNotContain("app error", screen);

            // The same phone then searches for the new id and opens the listing and its photo, so
            // the posted data must reach the search and detail views.
            screen = app.Run(phone, "tap gridView 0", "wait", "tap btnListingId", "wait", "type txtId " + id, "tap btnOk", "wait", "screen",
                "tap listview_result 0", "wait", "screen", "tap imgPhoto", "wait", "screen");

            Assert.Contains("\"Listing ID " + id + "\"", screen);
            Assert.Contains("[0] textview_projectname: \"SEASIDE RESIDENCES (D15)\"", screen);
            Assert.Contains("txtListingNo: \"" + id + "\"", screen);
            // Both galleries start on the camera photo, the first of two, with the counter at 1/2.
            Assert.Contains("gallery: page 0 of 2\n    imgPhoto: [picture 4x3]\n  txtCountImage: \"1/2\"", screen);
            Assert.Contains("gallery2: page 0 of 2\n    imgPhoto: [picture 4x3]\n  imgButton1", screen);
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void AMissingDescriptionShowsTheRequiredFieldsAndPostsNothing()
        {
            var listings = app.Server.Services.GetRequiredService<global::Server.ServerData>().Table<CreateUpdateReponseListing>("listings");
            int before;
            lock (listings)
            {
                // The count taken before the run lets the test check that the refused post added
                // no row.
                before = listings.Count;
            }

            var phone = app.NewPhone();
            // FillInfo never types a description, so the first step's validation stops the post
            // here.
            var screen = app.Run(phone, app.LogIn("agent1", FillInfo.Concat(new[] { "tap btnRight", "screen" }).ToArray()));

            Assert.Contains("txtMessage: \"Please fill in all the required fields.\"", screen);
            Assert.Contains("txtDescription_req: \"required\"", screen);
            Assert.Contains("\"Post Property - Step 1\"", screen);
            Assert.DoesNotContain("Step 2", screen);
            lock (listings)
            {
                Assert.Equal(before, listings.Count);
            }
        }

        [Fact]
        public void AProjectOrDistrictWithoutStreetsLeavesTheStreetEmptyAndGoesOn()
        {
            var projects = app.Server.Services.GetRequiredService<global::Server.ServerData>().Table<global::Server.ClientApiSnapAndPost.ProjectRow>("projects");
            lock (projects)
            {
                // The added project has only a name, district and type. Picking it must leave the
                // street spinner empty. After switching to category 2 with district 1, the form
                // must still reach step 2.
                projects.Add(new global::Server.ClientApiSnapAndPost.ProjectRow { Projectname = "PASIR PANJANG LOFT", District = "05", Property_type = "Condominium" });
            }

            var screen = app.Run(app.NewPhone(), app.LogIn("agent1", "tap gridView 3", "wait", "pick spPropertyCat 1", "wait", "pick spPropertyType 1", "wait",
                "pick spDistrictZonePrivate 5", "wait", "pick spProjectName 1", "wait", "screen",
                "pick spPropertyCat 2", "wait", "pick spPropertyType 1", "wait", "pick spDistrictZonePrivate 1", "wait",
                "type txtFloorArea 1200", "type txtLandArea 1500", "type txtAskingPrice 2500000", "pick spTenure 4", "type txtDescription Corner terrace",
                "tap btnRight", "wait", "screen"));

            Assert.Contains("spProjectName: PASIR PANJANG LOFT", screen);
            Assert.Contains("spStreetName1: (nothing)", screen);
            Assert.Contains("\"Post Property - Step 2\"", screen);
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void TheSummaryShowsTheLandAreaOnceTheListingHasOne()
        {
            // The summary is printed once without a land area. Going back to the info tab and
            // switching to type 1 of category 2 with a land area must make the summary show it,
            // with a thousands separator.
            var screen = app.Run(app.NewPhone(), app.LogIn("agent1", FillInfo.Concat(new[]
            {
                "type txtDescription Corner unit", "tap btnRight", "wait", "tap btnRight", "wait", "tap btnRight", "wait", "screen",
                "tap snapAndPost_footer_tabpropertyinfo_img", "wait", "pick spPropertyCat 2", "wait", "pick spPropertyType 1", "wait",
                "type txtLandArea 2000", "tap snapAndPost_footer_tabsummary_img", "wait", "screen",
            }).ToArray()));

            Assert.Contains("txtType: \"Terrace House\"", screen);
            Assert.Contains("txtLandArea: \"2,000 SQFT\"", screen);
        }

        /// <summary>A photo of the device: a PNG file's header, which tells its size.</summary>
        static string Picture(int width, int height)
        {
            // A new GUID in each file name keeps the files of different calls apart.
            var path = Path.Combine(Path.GetTempPath(), "rensavia-photo-" + Guid.NewGuid().ToString("N") + ".png");
            // Only the PNG signature and the start of the IHDR chunk are written. Width and height
            // go into the lowest byte of their four-byte big-endian fields, so the byte casts
            // would cut values above 255.
            var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R',
                0, 0, 0, (byte)width, 0, 0, 0, (byte)height, 8, 2, 0, 0, 0, 0, 0, 0, 0 };
            File.WriteAllBytes(path, png);
            return path;
        }
    }
}
