/*
 * Listing data shapes: one flat record used both as the create-or-update request and as its own
 * response, a delete request keyed by listing id, and a search response that wraps a total with a
 * list of those records. In the record, every field except Listing_Id, InternalCobroke and
 * totalRow is nullable or a reference type, so a partial record leaves the rest null.
 */
using System;
using System.Collections.Generic;
using ServiceStack;
namespace Core.App.Domain
{
    /// <summary>
    /// IReturn names this type itself as its response, so a typed client that sends one gets the
    /// same shape back.
    /// </summary>
    [Api("CRUD Listing Service Description")]
    public class CreateUpdateReponseListing : IReturn<CreateUpdateReponseListing>
    {
        public decimal Listing_Id { get; set; }

        public Decimal? Ref_Id { get; set; }

        public string Source { get; set; }

        public int? Satus { get; set; }

        public int? AgencyFID { get; set; }

        public bool InternalCobroke { get; set; }

        public string Agent_NRIC { get; set; }

        public DateTime? Listing_Date { get; set; }

        public DateTime? Modified_Date { get; set; }

        public string Ppty_For { get; set; }

        public string Hse_Num { get; set; }

        public string St_Name { get; set; }

        public string Proj_Name { get; set; }

        public string District { get; set; }

        public int? MRTFID { get; set; }

        public double? Flr_Area { get; set; }

        public double? Land_Area { get; set; }

        public string Size_Unit { get; set; }

        public string FloorLevel { get; set; }

        public string Tenure { get; set; }

        public string RoomType { get; set; }

        public int? Bedroom { get; set; }
                
        public int? Bathroom { get; set; }

        public string PropertyType { get; set; }

        public string HDB_Estate { get; set; }

        public string HDB_Model { get; set; }

        public string BlockNo { get; set; }

        public DateTime? BuiltIn { get; set; }

        public double? AskingPrice { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// Coordinates are strings here, while ListingRequest2 sends them as nullable doubles, so
        /// comparing a record with a search point needs parsing.
        /// </summary>
        public string Map_Lat { get; set; }

        public string Map_Long { get; set; }

        public double? Distance { get; set; }

        public string Furnished { get; set; }

        public string AgentName { get; set; }

        public string AgentMobile1 { get; set; }

        public string AgentMobile2 { get; set; }

        public string AgentTile { get; set; }

        public string Company { get; set; }

        public string CEALicense { get; set; }

        public string CEAReg { get; set; }

        public string LinkPage { get; set; }

        public double? AskingPricePSF { get; set; }

        public int? PropCateID { get; set; }

        public int? PropTypeID { get; set; }

        public string PropCate { get; set; }

        public string PropType { get; set; }

        public double? Flr_psf { get; set; }

        public double? Land_psf { get; set; }

        public string PortalLinkImage { get; set; }

        /// <summary>
        /// A non-nullable int on each record, separate from ListingsResponse.Total; when absent
        /// from input it is 0.
        /// </summary>
        public int totalRow { get; set; }

        /// <summary>
        /// This may be null when no photos are set, so a caller iterating over it should check for
        /// null first.
        /// </summary>
        public List<CreateListingImage> Photos { get; set; }

        public string AgentEmail { get; set; }
    }

    [Api]
    public class DeleteListing
    {
        
        [ApiMember(Name = "Id", Description = "Listing_Id parameter (dataType: decimal)", ParameterType = "decimal", DataType = "decimal", IsRequired = true)]
        public decimal Id { get; set; }
    }
    public class ListingsResponse
    {
        /// <summary>
        /// Total and Listings are set independently, so Total is not derived from Listings.Count.
        /// </summary>
        [ApiMember(Description = "Total records found")]
        public int Total { get; set; }

        [ApiMember(Description = "List object CreateUpdateReponseListing")]
        public List<CreateUpdateReponseListing> Listings { get; set; }
    }


}
