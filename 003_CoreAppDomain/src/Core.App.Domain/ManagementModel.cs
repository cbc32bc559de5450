/*
 * Defines plain request and result shapes for street, project, estate, property-type and
 * listing-image operations, with no logic of their own. The ServiceStack Api and ApiMember
 * attributes attach descriptions for the service's generated metadata. None of these classes
 * implements IReturn, so the reply type is not declared on the request.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace Core.App.Domain
{
    [Api("ProjectName Service Description")]
    public class ProjectName
    {
        [ApiMember(Name = "DistrictCode", Description = "Search Projectname via DistrictCode", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string DistrictCode { get; set; }
    }

    [Api("StreetName Service Description")]
    public class StreetName
    {
        [ApiMember(Name = "Estatename", Description = "Search Streetname via Estatename", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Estatename { get; set; }
    }

    [Api("EstateName Service Description")]
    public class EstateName
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }

    [Api("EstateName For Property Search Service Description")]
    public class EstateNameForPS
    {
        public string Estatename { get; set; }
    }

    [Api("Property Service Description")]
    public class GetPropertyType
    {
        [ApiMember(Name = "Id", Description = "Get List Property Type via Id", ParameterType = "int", DataType = "int", IsRequired = true)]
        public int Id { get; set; }
    }

    

    /// <summary>
    /// Identifiers are decimal and the picture travels as raw bytes in Image. Image_type is
    /// nullable, so an absent type reads as null rather than 0.
    /// </summary>
    public class CreateListingImage
    {
        public decimal ListingImage_ID { get; set; }
        public decimal ListingFID { get; set; }
        public string ImageText { get; set; }
        public byte[] Image { get; set; }
        public int? Image_type { get; set; }
    }

    /// <summary>
    /// Pairs one target listing id with exactly one CreateListingImage, so a single instance
    /// carries at most one photo, and that photo may be null.
    /// </summary>
    public class AddListingImage
    {
        public decimal Listing_Id { get; set; }
        public CreateListingImage photo { get; set; }
    }

    [Api("Street Name Service Description")]
    public class ListStreetName
    {
        public string Streetname { get; set; }
    }

    [Api("Project Name Service Description")]
    public class ListProjectName
    {
        /// <summary>
        /// All three fields are strings, including District, unlike the integer Code used in
        /// DistrictsSnapOfPost.
        /// </summary>
        public string Projectname { get; set; }
        public string District { get; set; }
        public string Property_type { get; set; }
    }

    public class StreetNameByProjectName
    {
        public string projectname { get; set; }
    }

    public class StreetNameByDistrict
    {
        public string district { get; set; }
    }

    public class GetStreetName {
        public string streetname { get; set; }
    }
}
