/*
 * Request for listings near a map point: latitude and longitude as strings, an integer Distance,
 * and optional nullable Page and Size.
 */
using ServiceStack;

namespace Core.App.Domain
{
    [Api("Listing Service Description")]
    public class ListingGPSRequest : IReturn<ListingsResponse>
    {
        public string Map_Lat { get; set; }

        public string Map_Long { get; set; }

        public int Distance { get; set; }

        public int? Page { get; set; }
        public int? Size { get; set; }
    }
}
