/*
 * Request and response shapes for project floor plans, brochures and image retrieval. Listing
 * requests take optional filters with an optional Page and Size, and answer with a Total plus a
 * list. Brochure requests key on a project id. The image requests pair an id, or raw bytes, with
 * an optional width and height. Portal image types read and save lists of link strings per
 * listing. The classes hold no logic, so paging defaults and resizing belong to the services that
 * handle them.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class TypeFloorPlan
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Extends BaseDTO. projectname and district are optional filters, and type is documented as
    /// required. Page and Size are nullable, so an omitted value arrives as null.
    /// </summary>
    public class FloorPlanRequest : BaseDTO, IReturn<ListResponseFloorPlan>
    {
        [ApiMember(Name = "projectname", Description = "projectname is no required", ParameterType = "string", IsRequired = false, DataType = "string")]
        public string projectname { get; set; }

        [ApiMember(Name = "district", Description = "district is no required", ParameterType = "string", IsRequired = false, DataType = "string")]
        public string district { get; set; }

        [ApiMember(Name = "tyle", Description = "tyle is required", ParameterType = "string", IsRequired = true, DataType = "string")]
        public string type { get; set; }

        [ApiMember(Name="Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }

        [ApiMember(Name="Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
    }

    /// <summary>
    /// Declares the same members and reply type as FloorPlanRequest. ServiceStack dispatches on the
    /// request type, so the two can be bound to different handlers while sharing one shape.
    /// </summary>
    public class FloorPlanRequest2 : BaseDTO, IReturn<ListResponseFloorPlan>
    {
        [ApiMember(Name = "projectname", Description = "projectname is no required", ParameterType = "string", IsRequired = false, DataType = "string")]
        public string projectname { get; set; }

        [ApiMember(Name = "district", Description = "district is no required", ParameterType = "string", IsRequired = false, DataType = "string")]
        public string district { get; set; }

        [ApiMember(Name = "tyle", Description = "tyle is required", ParameterType = "string", IsRequired = true, DataType = "string")]
        public string type { get; set; }

        [ApiMember(Name="Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }

        [ApiMember(Name="Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
    }

    #region FloorPlan V11

    /// <summary>
    /// Brochure lookup for one project. ProjectId is a non-nullable int, so it stays 0 when omitted
    /// rather than null.
    /// </summary>
    [Api("Project Floor Plans Service Description")]
    public class FloorPlanBrochureRequest : IReturn<ListResponseFloorPlanBrochure>
    {
        [ApiMember(Name = "ProjectId", Description = "ProjectId is required", ParameterType = "ProjectId", IsRequired = true, DataType = "int")]
        public int ProjectId { get; set; }


        [ApiMember(Name="Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }

        [ApiMember(Name="Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
    }

    /// <summary>
    /// Coordinates come as two strings, Longtitue and Lattitue, not numbers, so any numeric use
    /// needs parsing; Top is also a string.
    /// </summary>
    public class FloorPlanResponse
    {
        public int Id { get; set; }
        public string Projectname { get; set; }
        public string District { get; set; }
        public string PropertyType { get; set; }
        public string Top { get; set; }
        public int TotalUnits { get; set; }
        public string Tenure { get; set; }
        public string Deveploper { get; set; }
       
        public string Longtitue { get; set; }
        public string Lattitue { get; set; }
    }
    /// <summary>
    /// GetFloorPlanById and GetFloorPlanBrochureById hold only a project id and have no IReturn
    /// marker, so typed clients must name the reply type.
    /// </summary>
    public class GetFloorPlanById
    {
        public int projectId { get; set; }
    }
    /// <summary>
    /// Total is stored apart from FloorPlans and is not computed from the list.
    /// </summary>
    public class ListResponseFloorPlan
    {
        public int Total { get; set; }
        public List<FloorPlanResponse> FloorPlans { get; set; }
    }
    /// <summary>
    /// NumOfRooms is a string, so its values are not limited to numbers.
    /// </summary>
    public class FloorPlanBrochureResponse
    {
        public int Brochure_ID { get; set; }
        public string Type { get; set; }
        public string NumOfRooms { get; set; }
        public string Description { get; set; }
    }
    public class GetFloorPlanBrochureById
    {
        public int projectId { get; set; }
    }
    public class ListResponseFloorPlanBrochure
    {
        public int Total { get; set; }
        public List<FloorPlanBrochureResponse> FloorPlans { get; set; }
    }

    /// <summary>
    /// Returns raw image bytes. Width and height are nullable, so either can be omitted.
    /// </summary>
    public class GetListImage : IReturn<byte[]>
    {
        public int Id { get; set; }
        public int? height { get; set; }
        public int? width { get; set; }
    }

    #endregion

    #region v19 Resize image photo

    /// <summary>
    /// The four ByteArray lookups share one shape, an id plus an optional width and height, and
    /// differ only by type. The type is what selects the handler.
    /// </summary>
    public class GetListingImageByteArray
    {
        public int Id { get; set; }
        public int? width { get; set; }
        public int? height { get; set; }
    }
    public class GetListListingImageByteArray
    {
        public int Id { get; set; }
        public int? width { get; set; }
        public int? height { get; set; }
    }
    public class GetImageBrochureByteArray
    {
        public int Id { get; set; }
        public int? width { get; set; }
        public int? height { get; set; }
    }
    public class GetListImageBrochureByteArray
    {
        public int Id { get; set; }
        public int? width { get; set; }
        public int? height { get; set; }
    }
    
    /// <summary>
    /// Takes image bytes directly instead of an id, with the same optional width and height as the
    /// lookups above.
    /// </summary>
    public class ConvertByteToImage
    {
        public byte[] photo { get; set; }
        public int? width { get; set; }
        public int? height { get; set; } 
    }

     
    /// <summary>
    /// A single URL string; nothing here checks its form.
    /// </summary>
    public class ImageFromUrl
    {
        public string URL { get; set; }
    }

    public class GetListIDByProjectFID
    {
        public int projectFID { get; set; }
    }

    #endregion

    #region Portal image

    /// <summary>
    /// The listing id is a decimal; typed clients receive the portal image links as strings.
    /// </summary>
    public class  PortalImageByListingId : IReturn<List<string>>
    {
        public decimal listingId { get; set; }

    }

    /// <summary>
    /// Sends a list of link strings for one listing and gets success back as a bool; lsLink is null
    /// unless set.
    /// </summary>
    public class SavePortalImage : IReturn<bool>
    {
        public decimal listing_Id { get; set; }
        public List<string> lsLink { get; set; }

    }

    #endregion
}
