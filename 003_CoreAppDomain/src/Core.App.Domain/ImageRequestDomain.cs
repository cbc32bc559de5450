/*
 * Request shapes for fetching listing images by listing id, image id or CEANo. Height and width
 * are nullable, so omitting them leaves null, which is distinct from zero.
 */
using ServiceStack;

namespace Core.App.Domain
{
    [Api("Listing Image Service Description")]
    public class GetImageListingImage
    {
        public int Id { get; set; }

        public int? height { get; set; }

        public int? width { get; set; }
    }
    /// <summary>
    /// Ids here are decimal, while GetImageListingImage uses int, so a value may need converting
    /// between them.
    /// </summary>
    public class GetImageById
    {
        public decimal Id { get; set; }
    }
    public class GetAllImageByListingID
    {
        public decimal listingId { get; set; }
    }

    public class GetAllImageByListingIDForProperty
    {
        public decimal ListingID { get; set; }

        public int? width { get; set; }

        public int? height { get; set; }
    }
    public class GetImageListingImageByCeaNo
    {
        public string CEANo { get; set; }

        public int? height { get; set; }

        public int? width { get; set; }
    }
}
