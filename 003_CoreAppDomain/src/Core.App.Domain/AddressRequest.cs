/*
 * Plain request and response shapes for address lookups, postal lookups and coordinates. None of
 * them holds logic, so every property is just a settable value that defaults to null or 0.
 */
using ServiceStack;

namespace Core.App.Domain
{
    public class AddressRequest
    {
        public string Address { get; set; }
        
    }

    public class AddressGogoleMapRequest
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// Coordinates here are doubles, while Map_Lat and Map_Long in the other types of this file are
    /// strings, so moving a value between them needs parsing or formatting.
    /// </summary>
    public class CoordinateClass
    {
        public double Map_long { get; set; }

        public double Map_lat { get; set; }
        
    }

    public class PostalCode
    {
        public string postal { get; set; }
    }

    public class ResponseAddressGoolge
    {
        public string Address { get; set; }
        public string Map_Lat { get; set; }
        public string Map_Long { get; set; }
    }
    [Api("Get Position Current Service")]
    public class GetPostalFromPosition
    {
        public string Map_Lat { get; set; }

        public string Map_Long { get; set; }
    }
    public class PostalSTPrj
    {
        public string StreetName { get; set; }

        public string Postal { get; set; }

        public string ProjectName { get; set; }

        public string District { get; set; }

        public string BlockNo { get; set; }
    }
    
}
