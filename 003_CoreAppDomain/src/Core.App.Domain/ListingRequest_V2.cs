/*
 * Search request for listings, answered with a ListingsResponse as declared by IReturn, which lets
 * a ServiceStack typed client infer the response type. It carries filters for purpose, category
 * and type, location names, and ranges for size, price, price per square foot, bedrooms and
 * bathrooms. It also carries tenure, paging, a sort key and an optional point with a radius. The
 * ApiMember attributes describe each field in ServiceStack's generated API metadata but do no
 * validation themselves. The class has no logic, so any rule about these values lives in whatever
 * handles the request.
 */
using System;
using ServiceStack;

namespace Core.App.Domain
{
    public class ListingRequest2 : BaseDTO,IReturn<ListingsResponse>
    {
       
        /// <summary>
        /// A bool that is absent from the request is false, so a caller cannot tell an omitted flag
        /// from an explicit false.
        /// </summary>
        [ApiMember(Name = "InternalCobroke", Description = "Description InternalCobroke", ParameterType = "bool", DataType = "bool", IsRequired = true)]
        public bool InternalCobroke { get; set; }
        /// <summary>
        /// The description names sale or rent, but the property itself accepts any string.
        /// </summary>
        [ApiMember(Name = "PropertyFor", Description = "Select Value for Property : sale or rent, (is required)", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string PropertyFor { get; set; }
        [ApiMember(Name = "Category", Description = "Category", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Category { get; set; }
        [ApiMember(Name = "PropertyType", Description = "Select Value for PropertyType", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string PropertyType { get; set; }
        [ApiMember(Name = "DistrictName", Description = "DistrictName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string DistrictName { get; set; }
        [ApiMember(Name = "ProjectName", Description = "ProjectName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ProjectName { get; set; }
        [ApiMember(Name = "StreetName", Description = "StreetName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string StreetName { get; set; }
        [ApiMember(Name = "HDBEState", Description = "HDBEState parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string HDBEState { get; set; }
        [ApiMember(Name = "HDBType", Description = "HDBType parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string HDBType { get; set; }
        [ApiMember(Name = "BlockNumber", Description = "BlockNumber parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string BlockNumber { get; set; }
        /// <summary>
        /// Each range is a Min and Max pair of non-nullable ints, so an omitted bound arrives as 0
        /// and cannot be told apart from an explicit 0. For example, a request that gives only
        /// PriceMax=500000 still has PriceMin=0.
        /// </summary>
        [ApiMember(Name = "SizeMin", Description = "SizeMin parameter", ParameterType = "int", DataType = "int", IsRequired = true)]
        public int SizeMin { get; set; }
        [ApiMember(Name = "SizeMax", Description = "SizeMax parameter", ParameterType = "int", DataType = "int", IsRequired = true)]        
        public int SizeMax { get; set; }
        [ApiMember(Name = "PriceMin", Description = "PriceMin parameter", ParameterType = "int", DataType = "int", IsRequired = true)]
        public int PriceMin { get; set; }
        [ApiMember(Name = "PriceMax", Description = "PriceMax parameter", ParameterType = "int", DataType = "int", IsRequired = true)]        
        public int PriceMax { get; set; }
        /// <summary>
        /// The PSF bounds are separate from PriceMin and PriceMax and are also ints, so fractional
        /// per-square-foot limits cannot be expressed.
        /// </summary>
        [ApiMember(Name = "PriceMinPSF", Description = "PriceMinPSF parameter", ParameterType = "int", DataType = "int", IsRequired = true)]
        public int PriceMinPSF { get; set; }
        [ApiMember(Name = "PriceMaxPSF", Description = "PriceMaxPSF parameter", ParameterType = "int", DataType = "int", IsRequired = true)]        
        public int PriceMaxPSF { get; set; }
        [ApiMember(Name = "BedRoomMin", Description = "BedRoomMin parameter", ParameterType = "int", DataType = "int", IsRequired = true)]
        public int BedRoomMin { get; set; }
        [ApiMember(Name = "BedRoomMax", Description = "BedRoomMax parameter", ParameterType = "int", DataType = "int", IsRequired = true)]        
        public int BedRoomMax { get; set; }
        [ApiMember(Name = "BathRoomMin", Description = "BathRoomMin parameter", ParameterType = "int", DataType = "int", IsRequired = true)]
        public int BathRoomMin { get; set; }
        [ApiMember(Name = "BathRoomMax", Description = "BathRoomMax parameter", ParameterType = "int", DataType = "int", IsRequired = true)]        
        public int BathRoomMax { get; set; }

        /// <summary>
        /// The description names Freehold or Leasehold, but the property accepts any string.
        /// </summary>
        [ApiMember(Name = "Tenure", Description = "Select Value for Tenure : Freehold or Leasehold , (is required)", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Tenure { get; set; }

        
        /// <summary>
        /// Unlike the range fields, the IDs are nullable and marked not required, so an omitted ID
        /// stays null and can be told apart from any real ID.
        /// </summary>
        [ApiMember(Name = "PropCatID", Description = "Property Cat ID", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? PropCatID { get; set; }

        
        [ApiMember(Name = "PropTypeID", Description = "Proper Type ID", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? PropTypeID { get; set; }

        
        /// <summary>
        /// Page and Size are nullable, so with neither set both are null and any paging default is
        /// left to the handler.
        /// </summary>
        [ApiMember(Name = "Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]        
        public int? Page { get; set; }
        [ApiMember(Name = "Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]        
        public int? Size { get; set; }
        /// <summary>
        /// A free-form string; the class does not restrict it to a fixed set of keys.
        /// </summary>
        [ApiMember(Name = "SortType", Description = "Sorting By Price, Date, Size, Bathroom, Bedroom", ParameterType = "string", DataType = "string", IsRequired = false)]        
        public string SortType { get; set; }

        
        /// <summary>
        /// The point and radius fields have no ApiMember attribute, so they get no description or
        /// required flag in the generated metadata. They are nullable doubles, so a search can
        /// leave all three null. The class does not tie them together, so one can be set without
        /// the others.
        /// </summary>
        public double? mapLat { get; set; }

        
        public double? mapLng { get; set; }

        
        public double? radius { get; set; }

    }
}
