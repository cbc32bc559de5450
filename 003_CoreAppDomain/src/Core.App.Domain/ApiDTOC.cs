/*
 * Declares the ServiceStack request and response DTOs for agent lookup, agent photo retrieval, SMS
 * messages, FPN submission and caveat search, along with several static lookup lists. Request
 * types that implement IReturn<T> tell typed ServiceStack clients which response to deserialize:
 * AgentRequest returns AgentsResponse, and both caveat requests return CaveatsResponse. Each of
 * these wraps a list of row objects plus a total. The lookup classes expose a static InitialObject
 * property that builds a new list on every read. LandedCaveatUpdate groups its rows by an Id that
 * matches PropertyTypeCaveat.Code, and its getPropertyTypeCaveat method filters by that Id. The
 * Api and ApiMember attributes only describe types and parameters for ServiceStack's metadata
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack;

namespace Core.App.Domain
{
    #region Agent

    /// <summary>
    /// Agent search filters. Every string filter is optional, and Page and Size are nullable, so a
    /// filter the client leaves out arrives as null rather than as an empty value or 0.
    /// Implementing IReturn&lt;AgentsResponse&gt; lets a typed client call Get or Send without
    /// naming the response type.
    /// </summary>
    [Api("Agent Service Description")]
    public class AgentRequest : IReturn<AgentsResponse>
    {
        /// <summary>
        /// The ApiMember Name equals the property name, so the documented key and the serialized
        /// key are the same, underscore included.
        /// </summary>
        [ApiMember(Name = "Cea_Lic_No", Description = "Cea_Lic_No parameter", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string Cea_Lic_No { get; set; }

        [ApiMember(Name = "Division_Name", Description = "Division_Name parameter", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string Division_Name { get; set; }

        [ApiMember(Name = "BusName", Description = "BusName parameter", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string BusName { get; set; }

        /// <summary>
        /// Filters by mobile number. Note that the matching field on AgentResponse is named
        /// Mobile1, not Mobile.
        /// </summary>
        [ApiMember(Name = "Mobile", Description = "Mobile1 parameter", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string Mobile { get; set; }

        /// <summary>
        /// Page and Size are int? so that "not sent" stays distinguishable from an explicit 0. Any
        /// defaulting must happen wherever the request is handled.
        /// </summary>
        [ApiMember(Name = "Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }

        [ApiMember(Name = "Size", Description = "Amount Items on Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
    }

    /// <summary>
    /// Pairs an NRIC_No value with an NRIC_Name value. It has no behaviour of its own.
    /// </summary>
    public class AgentDivision
    {
        public string NRIC_No { get; set; }

        public string NRIC_Name { get; set; }
    }

    /// <summary>
    /// A single agent row inside AgentsResponse.Agents. All members are plain settable properties,
    /// so a serializer can fill it from any subset of the fields.
    /// </summary>
    public class AgentResponse
    {
        /// <summary>
        /// Assoc_ID is an int property. The text in its ApiMember description is for documentation
        /// only and does not change how the value is serialized.
        /// </summary>
        [ApiMember(Description = "ID of Agent (dataType: decimal)")]
        public int Assoc_ID { get; set; }

        public string CEA_Lic_no { get; set; }

        public string Bus_Name { get; set; }

        public string Mobile1 { get; set; }

        public string P_email { get; set; }

        public string Multi_tier_name { get; set; }

        public string Div_Tier_IC { get; set; }

        public string Multi_Tier_IC { get; set; }

        public string First_Tier_IC { get; set; }

        public string Second_Tier_IC { get; set; }

        /// <summary>
        /// totalRow is a per-row integer, separate from AgentsResponse.Total. Each row can carry a
        /// count of its own alongside the wrapper's total.
        /// </summary>
        public int totalRow { get; set; }
    }

    /// <summary>
    /// Response wrapper for AgentRequest. Total is an int, so it is 0 when not set, and Agents
    /// stays null unless it is assigned.
    /// </summary>
    public class AgentsResponse
    {
        [ApiMember(Description = "Total records found")]
        public int Total { get; set; }

        [ApiMember(Description = "List object AgentResponse")]
        public List<AgentResponse> Agents { get; set; }
    }

    /// <summary>
    /// Holds an agent photo as raw bytes, keyed by NRIC_No. Photo may be null or empty when no
    /// image is set.
    /// </summary>
    public class ImageFindAgent
    {
        public byte[] Photo { get; set; }

        public string NRIC_No { get; set; }
    }

    /// <summary>
    /// Image request keyed by NRIC, with optional height and width. It does not implement
    /// IReturn&lt;T&gt;, so a typed ServiceStack client must name the response type explicitly when
    /// sending it.
    /// </summary>
    [Api("All Image Service Description")]
    public class GetListImageFindAgent
    {
        public string NRIC { get; set; }

        /// <summary>
        /// height and width are int?, so leaving one out yields null rather than 0. This allows one
        /// dimension to be given without the other.
        /// </summary>
        public int? height { get; set; }

        public int? width { get; set; }
    }

    /// <summary>
    /// Has the same three fields as GetListImageFindAgent. It is a separate type so that it can be
    /// routed and handled on its own.
    /// </summary>
    public class GetImageFindAgentByteArray
    {
        public string NRIC { get; set; }

        public int? height { get; set; }

        public int? width { get; set; }
    }

    /// <summary>
    /// Carries a client's osType and version as free strings. Neither value is parsed or validated
    /// here.
    /// </summary>
    public class AppProperty
    {
        public string osType { get; set; }

        public string version { get; set; }
    }

    #endregion Agent

    #region "Caveat"

    /// <summary>
    /// Request whose IReturn&lt;String&gt; declares a plain string response. NameTab is its only
    /// input.
    /// </summary>
    public class FinancialCalculator : IReturn<String>
    {
        public string NameTab { set; get; }
    }

    /// <summary>
    /// Two feature flags. Both bools default to false when absent from the payload.
    /// </summary>
    public class MIHModuleDisableDTO
    {
        public bool EBooking { set; get; }

        public bool EDocUpload { set; get; }
    }

    #region "OCB_FPN_Request"

    /// <summary>
    /// One type is used both to send and to receive postal lookup data. PostalRender sits alongside
    /// the address parts HouseBLK, StName, ProjectName and District.
    /// </summary>
    public class PostalRenderRequestAndResponse
    {
        public String PostalRender { set; get; }

        public String HouseBLK { set; get; }

        public String StName { set; get; }

        public String ProjectName { set; get; }

        public String District { set; get; }
    }

    /// <summary>
    /// Submission payload combining client identity, property address and price details.
    /// </summary>
    public class OCBOKFPNRequest
    {
        public string NRICNo { set; get; }

        public string ClientName { set; get; }

        public string MobileNo { set; get; }
        public string PostalCode { set; get; }
        public string HouseBLK { set; get; }
        public string STName { set; get; }
        public string UnitNo { set; get; }
        public string ProjectName { set; get; }
        public string PropertyType { set; get; }
        /// <summary>
        /// TransactedPrice is double?, so an omitted price stays null instead of becoming 0.
        /// </summary>
        public double? TransactedPrice { set; get; }
        public string IPAdressAgent { set; get; }
        /// <summary>
        /// BankerFID is a non-nullable int, so it becomes 0 if the client leaves it out.
        /// </summary>
        public int BankerFID { set; get; }
    }

    /// <summary>
    /// SMS request. CreatedDate is a non-nullable DateTime, so an omitted value deserializes to
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class SMSEncriptDTORequest
    {
        public int AppId { set; get; }
        public string Apps { set; get; }
        public string SenderName { set; get; }
        public string MobileNo { set; get; }
        public DateTime CreatedDate { set; get; }
        public string Message { set; get; }
        public bool Status { set; get; }
        public bool PushNotification { set; get; }
    }

    /// <summary>
    /// SMS record as returned. It keeps the request's content fields and adds Id, SentDate, SentBy,
    /// ServiceId and DeliveryCode, which carry the delivery outcome.
    /// </summary>
    public class SMSEncriptDTOResponse
    {
        public int Id { set; get; }
        public string Apps { set; get; }
        public string SenderName { set; get; }
        public string MobileNo { set; get; }
        public DateTime CreatedDate { set; get; }
        public DateTime SentDate { set; get; }
        public string Message { set; get; }
        public string SentBy { set; get; }
        public bool Status { set; get; }
        public string ServiceId { set; get; }
        public string DeliveryCode { set; get; }
        public bool PushNotification { set; get; }
    }

    /// <summary>
    /// Result of an FPN submission. It returns an integer id, a message link, and the app, sender
    /// and mobile values.
    /// </summary>
    public class OCBOKFPNResponse
    {
        public int IdValueReturn { set; get; }
        public String LinkMessage { set; get; }
        public String NameApp { set; get; }
        public String SenderName { set; get; }
        public String MobileNumber { set; get; }
    }

    /// <summary>
    /// Bank property-type option. In InitialObject the first constructor argument goes to Code, so
    /// Code holds the longer label and Name the shorter one. For example, Code is "Apartment/Condo"
    /// and Name is "APT/CDO".
    /// </summary>
    public class BankPropertyType
    {
        public string Code { set; get; }
        public string Name { set; get; }

        /// <summary>
        /// Declaring the two-argument constructor removes C#'s implicit parameterless one. This
        /// empty constructor restores it so serializers can create the object and then set its
        /// properties.
        /// </summary>
        public BankPropertyType()
        {
        }

        public BankPropertyType(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Builds a new three-entry list on every read. A caller that adds or removes entries
        /// changes only its own copy.
        /// </summary>
        public static List<BankPropertyType> InitialObject
        {
            get
            {
                var lstProperty = new List<BankPropertyType>();
                lstProperty.Add(new BankPropertyType("Apartment/Condo", "APT/CDO"));
                lstProperty.Add(new BankPropertyType("Landed", "Landed"));
                lstProperty.Add(new BankPropertyType("Project U/C", "Project U/C"));

                return lstProperty;
            }
        }
    }

    /// <summary>
    /// Same content fields as SMSEncriptDTORequest, but without AppId and with CreatedDate as a
    /// string. The date therefore passes through in whatever text format the sender uses.
    /// </summary>
    public class SendSMSCode
    {
        public string Apps { set; get; }
        public string SenderName { set; get; }
        public string MobileNo { set; get; }
        public string CreatedDate { set; get; }
        public string Message { set; get; }
        public bool Status { set; get; }
        public bool PushNotification { set; get; }
    }

    #endregion "OCB_FPN_Request"

    /// <summary>
    /// Serves as both the request type and the element type of its List&lt;BankerDTO&gt; response.
    /// Id is 0 and the strings are null when not supplied.
    /// </summary>
    public class BankerDTO : IReturn<List<BankerDTO>>
    {
        public int Id { get; set; }
        public string BankerName { get; set; }
        public string Mobile { get; set; }
    }

    /// <summary>
    /// Common caller-identity fields: device id, NRICNo and CeaRegNo. CaveatRequest2 inherits them,
    /// so they become part of that request's payload.
    /// </summary>
    public class BaseDTO
    {
        public string UserDeviceID { set; get; }
        public string NRICNo { set; get; }
        public string CeaRegNo { set; get; }
    }

    /// <summary>
    /// Strata property-type codes with display text. The same five codes reappear in
    /// LandedCaveatUpdate group 1, which also adds CL-TER.
    /// </summary>
    public class StrataCaveat
    {
        public string Code { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Restores the parameterless constructor that the two-argument constructor would otherwise
        /// suppress, for serializers that set properties after construction.
        /// </summary>
        public StrataCaveat()
        {
        }

        public StrataCaveat(string code, string text)
        {
            Code = code;
            Text = text;
        }

        /// <summary>
        /// Builds a new five-entry list per read, in the order APT, CDO, ECO, CL-DET, CL-SD.
        /// </summary>
        public static List<StrataCaveat> InitialObject
        {
            get
            {
                var lstStrata = new List<StrataCaveat>();
                lstStrata.Add(new StrataCaveat("APT", "Apartment"));
                lstStrata.Add(new StrataCaveat("CDO", "Condominium"));
                lstStrata.Add(new StrataCaveat("ECO", "Executive Condo"));
                lstStrata.Add(new StrataCaveat("CL-DET", "Cluster Detached"));
                lstStrata.Add(new StrataCaveat("CL-SD", "Cluster Semi-Detached"));

                return lstStrata;
            }
        }
    }

    /// <summary>
    /// Eight codes that mix residential and commercial types. In LandedCaveatUpdate, DET, TER and
    /// SD fall in group 2, while SHOP, SHSE, WHSE, OFF and FTY fall in group 3.
    /// </summary>
    public class LandedCaveat
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Parameterless constructor kept for serializers. The two-argument constructor would
        /// otherwise remove the implicit one.
        /// </summary>
        public LandedCaveat()
        {
        }

        public LandedCaveat(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Builds a new eight-entry list per read.
        /// </summary>
        public static List<LandedCaveat> InitialObject
        {
            get
            {
                var lstLanded = new List<LandedCaveat>();

                lstLanded.Add(new LandedCaveat("SHOP", "Shop"));
                lstLanded.Add(new LandedCaveat("SHSE", "Shophouse"));
                lstLanded.Add(new LandedCaveat("WHSE", "Warehouse"));
                lstLanded.Add(new LandedCaveat("OFF", "Office"));
                lstLanded.Add(new LandedCaveat("FTY", "Factory"));
                lstLanded.Add(new LandedCaveat("TER", "Terrace"));
                lstLanded.Add(new LandedCaveat("DET", "Detached"));
                lstLanded.Add(new LandedCaveat("SD", "Semi-Detached"));

                return lstLanded;
            }
        }
    }

    /// <summary>
    /// Property-type options grouped by Id. Each Id equals a PropertyTypeCaveat.Code, and each
    /// group opens with an "All" row whose Code is the comma-joined list of that group's codes.
    /// </summary>
    public class LandedCaveatUpdate
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. It is needed because the three-argument
        /// constructor suppresses the implicit one.
        /// </summary>
        public LandedCaveatUpdate()
        {
        }

        public LandedCaveatUpdate(string code, string name, int id)
        {
            Code = code;
            Name = name;
            Id = id;
        }

        /// <summary>
        /// Builds a new 22-row list on every read, so getPropertyTypeCaveat always filters from a
        /// fresh copy.
        /// </summary>
        public static List<LandedCaveatUpdate> InitialObject
        {
            get
            {
                var lstLanded = new List<LandedCaveatUpdate>();
                // Group 1 lines up with PropertyTypeCaveat 1, "Strata Residential". Its "All" Code
                // lists six codes, matching the six rows that follow it.
                lstLanded.Add(new LandedCaveatUpdate("APT,CDO,ECO,CL-DET,CL-SD,CL-TER", "All", 1));
                lstLanded.Add(new LandedCaveatUpdate("APT", "Apartment", 1));
                lstLanded.Add(new LandedCaveatUpdate("CDO", "Condominium", 1));
                lstLanded.Add(new LandedCaveatUpdate("ECO", "Executive Condo", 1));
                lstLanded.Add(new LandedCaveatUpdate("CL-DET", "Cluster Detached", 1));
                lstLanded.Add(new LandedCaveatUpdate("CL-SD", "Cluster Semi-Detached", 1));
                lstLanded.Add(new LandedCaveatUpdate("CL-TER", "Cluster Terrace", 1));

                // Group 2 lines up with PropertyTypeCaveat 2. "All" expands to "DET,TER,SD", so a
                // caller splitting on commas gets three codes.
                lstLanded.Add(new LandedCaveatUpdate("DET,TER,SD", "All", 2));
                lstLanded.Add(new LandedCaveatUpdate("DET", "Detached", 2));
                lstLanded.Add(new LandedCaveatUpdate("TER", "Terrace", 2));
                lstLanded.Add(new LandedCaveatUpdate("SD", "Semi-Detached", 2));

                // Group 3 "All" includes Retail, which has no counterpart in LandedCaveat.
                lstLanded.Add(new LandedCaveatUpdate("WHSE,SHOP,SHSE,OFF,FTY,Retail", "All", 3));
                lstLanded.Add(new LandedCaveatUpdate("WHSE", "Warehouse", 3));
                lstLanded.Add(new LandedCaveatUpdate("SHOP", "Shop", 3));
                lstLanded.Add(new LandedCaveatUpdate("SHSE", "Shophouse", 3));
                lstLanded.Add(new LandedCaveatUpdate("OFF", "Office", 3));
                lstLanded.Add(new LandedCaveatUpdate("FTY", "Factory", 3));
                lstLanded.Add(new LandedCaveatUpdate("Retail", "Retail", 3));

                // In group 4, "All" expands to "CHUR,TEMP" only. The "Others" row is a separate
                // choice that is not part of that expansion.
                lstLanded.Add(new LandedCaveatUpdate("CHUR,TEMP", "All", 4));
                lstLanded.Add(new LandedCaveatUpdate("CHUR", "Church", 4));
                lstLanded.Add(new LandedCaveatUpdate("TEMP", "Temple", 4));
                lstLanded.Add(new LandedCaveatUpdate("Others", "Others", 4));


                return lstLanded;
            }
        }

        /// <summary>
        /// Returns, in declaration order, the rows whose Id equals CodeId. For example, CodeId 2
        /// yields four rows: All (DET,TER,SD), DET, TER and SD. Any CodeId outside 1–4 yields an
        /// empty list, never null.
        /// </summary>
        public static List<LandedCaveatUpdate> getPropertyTypeCaveat(int CodeId)
        {
            return InitialObject.Where(x => x.Id == CodeId).ToList();
        }
    }

    /// <summary>
    /// District option. Its only constructor takes all three values, so there is no parameterless
    /// constructor. IsChecked is a settable flag that starts false for every InitialObject entry.
    /// </summary>
    public class District
    {
        public string Code { get; set; }

        public string Text { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// ischecked sets the initial value of IsChecked. Every InitialObject entry passes false.
        /// </summary>
        public District(string code, string text, bool ischecked)
        {
            Code = code;
            Text = text;
            IsChecked = ischecked;
        }

        /// <summary>
        /// Builds a new list of 28 districts per read. Codes are zero-padded two-character strings
        /// from "01" to "28", so a string comparison against "1" will not match "01".
        /// </summary>
        public static List<District> InitialObject
        {
            get
            {
                var lstDistrict = new List<District>();
                lstDistrict.Add(new District("01", "01 Raffles Place, Marina, Cecil", false));
                lstDistrict.Add(new District("02", "02 Tangjong Pagar, Chinatown", false));
                lstDistrict.Add(new District("03", "03 Tiong Bahru, Alexandra, Queenstown", false));
                lstDistrict.Add(new District("04", "04 Mount Faber, Telok Blangah, Harbourfront", false));
                lstDistrict.Add(new District("05", "05 Buona Vista, Pasir Panjang, Clementi", false));
                lstDistrict.Add(new District("06", "06 Clarke, Quay, City Hall", false));
                lstDistrict.Add(new District("07", "07 Bugis, Beach Road, Golden Mile", false));
                lstDistrict.Add(new District("08", "08 Little India, Farrer Park", false));
                lstDistrict.Add(new District("09", "09 Orchard Road, River Valley", false));
                lstDistrict.Add(new District("10", "10 Bukit Timah, Holland, Balmoral", false));
                lstDistrict.Add(new District("11", "11 Novena, Newton", false));
                lstDistrict.Add(new District("12", "12 Toa Payoh, Serangoon, Balestier", false));
                lstDistrict.Add(new District("13", "13 Macpherson, Braddell", false));
                lstDistrict.Add(new District("14", "14 Geylang, Paya Lebar, Sims Ave", false));
                lstDistrict.Add(new District("15", "15 Joo Chiat, Katong, Marine Parade", false));
                lstDistrict.Add(new District("16", "16 Siglap, East Coast, Bedok", false));
                lstDistrict.Add(new District("17", "17 Changi, Loyang, Simei", false));
                lstDistrict.Add(new District("18", "18 Tampinese, Pasir Ris", false));
                lstDistrict.Add(new District("19", "19 Serangoon, Hougang, Sengkang, Punggol", false));
                lstDistrict.Add(new District("20", "20 Ang Mo Kio, Bishan, Thomson", false));
                lstDistrict.Add(new District("21", "21 Bukit Timah, Ulu Pandan, Clementi", false));
                lstDistrict.Add(new District("22", "22 Jurong, Boon Lay, Tuas", false));
                lstDistrict.Add(new District("23", "23 Choa Chu Kang, BT Panjang, BT Batok", false));
                lstDistrict.Add(new District("24", "24 Lim Chu Kang, Kranji, Tengah", false));
                lstDistrict.Add(new District("25", "25 Admiralty, Woodlands", false));
                lstDistrict.Add(new District("26", "26 Upper Thomson, Mandai", false));
                lstDistrict.Add(new District("27", "27 Yishun, Sembawang", false));
                lstDistrict.Add(new District("28", "28 Yio Chu Kang, Seletar", false));

                return lstDistrict;
            }
        }
    }

    /// <summary>
    /// The four top-level property categories. Code is an int from 1 to 4 and matches
    /// LandedCaveatUpdate.Id, the value passed to getPropertyTypeCaveat.
    /// </summary>
    public class PropertyTypeCaveat
    {
        public int Code { get; set; }

        public string Name { get; set; }

        public PropertyTypeCaveat(int code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Builds a new four-entry list per read, ordered by Code.
        /// </summary>
        public static List<PropertyTypeCaveat> InitialObject
        {
            get
            {
                var lstProperty = new List<PropertyTypeCaveat>();
                lstProperty.Add(new PropertyTypeCaveat(1, "Strata Residential"));
                lstProperty.Add(new PropertyTypeCaveat(2, "Landed Residential"));
                lstProperty.Add(new PropertyTypeCaveat(3, "Commercial/Industrial"));
                lstProperty.Add(new PropertyTypeCaveat(4, "Others"));
                return lstProperty;
            }
        }
    }

    /// <summary>
    /// Caveat search criteria, answered by CaveatsResponse. Range filters come in nullable min/max
    /// pairs, so either end can be left open by sending null.
    /// </summary>
    [Api("Caveat Service Description")]
    public class CaveatRequest : IReturn<CaveatsResponse>
    {
        [ApiMember(Name = "Location", Description = "Can select many value district", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Location { get; set; }

        [ApiMember(Name = "Postal", Description = "Enter a Postal Code to implement Caveat Search, Postal: 079120, 079911,.....", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Postal { get; set; }

        /// <summary>
        /// Strata and Landed are separate string filters here. CaveatRequest2 replaces the pair
        /// with a single PropertyType.
        /// </summary>
        [ApiMember(Name = "Strata", Description = "Strata parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Strata { get; set; }

        [ApiMember(Name = "Landed", Description = "Landed parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Landed { get; set; }

        [ApiMember(Name = "ProjectName", Description = "ProjectName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ProjectName { get; set; }

        [ApiMember(Name = "StreetName", Description = "StreetName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string StreetName { get; set; }

        /// <summary>
        /// PriceMin and PriceMax bound the price range. A null on either side leaves that side
        /// unbounded.
        /// </summary>
        [ApiMember(Name = "PriceMin", Description = "PriceMin parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? PriceMin { get; set; }

        [ApiMember(Name = "PriceMax", Description = "PriceMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? PriceMax { get; set; }

        /// <summary>
        /// FloorArea acts as the lower bound paired with FloorAreaMax, even though its name has no
        /// Min suffix. LandArea, FloorRate and LandRate follow the same pattern.
        /// </summary>
        [ApiMember(Name = "FloorArea", Description = "FloorArea parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorArea { get; set; }

        [ApiMember(Name = "FloorAreaMax", Description = "FloorAreaMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorAreaMax { get; set; }

        [ApiMember(Name = "FloorRate", Description = "FloorRate parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorRate { get; set; }

        [ApiMember(Name = "FloorRateMax", Description = "FloorRateMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorRateMax { get; set; }

        [ApiMember(Name = "LandArea", Description = "LandArea parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandArea { get; set; }

        [ApiMember(Name = "LandAreaMax", Description = "LandAreaMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandAreaMax { get; set; }

        [ApiMember(Name = "LandRate", Description = "LandRate parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandRate { get; set; }

        [ApiMember(Name = "LandRateMax", Description = "LandRateMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandRateMax { get; set; }

        /// <summary>
        /// Contract dates travel as strings. The type neither parses nor checks their format or
        /// order.
        /// </summary>
        [ApiMember(Name = "ContractDateFrom", Description = "ContractDateFrom parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ContractDateFrom { get; set; }

        [ApiMember(Name = "ContractDateTo", Description = "ContractDateTo parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ContractDateTo { get; set; }

        [ApiMember(Name = "Tenure", Description = "Select Value for Tenure : Freehold or Leasehold ", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Tenure { get; set; }

        [ApiMember(Name = "SizeUnit", Description = "Must have specific Size Unit for Caveat Search : SQRT or SQM (default : SQRT)", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string SizeUnit { get; set; }

        [ApiMember(Name = "SortType", Description = "Sorting By Price, Date, ..., Size", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string SortType { get; set; }

        /// <summary>
        /// Page and Size are nullable, so paging is optional for the caller.
        /// </summary>
        [ApiMember(Name = "Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }

        [ApiMember(Name = "Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
    }

    /// <summary>
    /// Caveat search variant that also inherits BaseDTO's identity fields. Compared with
    /// CaveatRequest, it adds HouseNo, UnitNo and TypeUnit and uses one PropertyType instead of
    /// Strata and Landed. It returns the same CaveatsResponse.
    /// </summary>
    public class CaveatRequest2 : BaseDTO, IReturn<CaveatsResponse>
    {
        [ApiMember(Name = "HouseNo", Description = "House Number Parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string HouseNo { get; set; }

        [ApiMember(Name = "UnitNo", Description = "Unit Number Parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string UnitNo { get; set; }

        [ApiMember(Name = "Location", Description = "Can select many value district", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Location { get; set; }

        [ApiMember(Name = "Postal", Description = "Enter a Postal Code to implement Caveat Search, Postal: 079120, 079911,.....", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Postal { get; set; }

        /// <summary>
        /// A single property-type string that takes the place of CaveatRequest's separate Strata
        /// and Landed filters.
        /// </summary>
        [ApiMember(Name = "PropertyType", Description = "PropertyType parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string PropertyType { get; set; }

        [ApiMember(Name = "ProjectName", Description = "ProjectName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ProjectName { get; set; }

        [ApiMember(Name = "StreetName", Description = "StreetName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string StreetName { get; set; }

        /// <summary>
        /// Nullable min/max pairs as in CaveatRequest. A null bound is simply not sent as a value.
        /// </summary>
        [ApiMember(Name = "PriceMin", Description = "PriceMin parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? PriceMin { get; set; }

        [ApiMember(Name = "PriceMax", Description = "PriceMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? PriceMax { get; set; }

        [ApiMember(Name = "FloorArea", Description = "FloorArea parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorArea { get; set; }

        [ApiMember(Name = "FloorAreaMax", Description = "FloorAreaMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorAreaMax { get; set; }

        [ApiMember(Name = "FloorRate", Description = "FloorRate parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorRate { get; set; }

        [ApiMember(Name = "FloorRateMax", Description = "FloorRateMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? FloorRateMax { get; set; }

        [ApiMember(Name = "LandArea", Description = "LandArea parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandArea { get; set; }

        [ApiMember(Name = "LandAreaMax", Description = "LandAreaMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandAreaMax { get; set; }

        [ApiMember(Name = "LandRate", Description = "LandRate parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandRate { get; set; }

        [ApiMember(Name = "LandRateMax", Description = "LandRateMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? LandRateMax { get; set; }

        /// <summary>
        /// Kept as strings, so any date parsing happens wherever the request is handled.
        /// </summary>
        [ApiMember(Name = "ContractDateFrom", Description = "ContractDateFrom parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ContractDateFrom { get; set; }

        [ApiMember(Name = "ContractDateTo", Description = "ContractDateTo parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ContractDateTo { get; set; }

        [ApiMember(Name = "Tenure", Description = "Select Value for Tenure : Freehold or Leasehold ", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string Tenure { get; set; }

        [ApiMember(Name = "SizeUnit", Description = "Must have specific Size Unit for Caveat Search : SQRT or SQM (default : SQRT)", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string SizeUnit { get; set; }

        [ApiMember(Name = "TypeUnit", Description = "Type Unit", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string TypeUnit { get; set; }

        [ApiMember(Name = "SortType", Description = "Sorting By Price, Date, ..., Size", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string SortType { get; set; }

        [ApiMember(Name = "Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }

        [ApiMember(Name = "Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
    }

    /// <summary>
    /// One caveat row. Area and rate appear twice, under plain names and under SM/PSM-suffixed
    /// names, and all are double? so a missing measure stays null.
    /// </summary>
    public class CaveatResponse
    {
        /// <summary>
        /// ID is decimal, unlike the int ids elsewhere in this namespace.
        /// </summary>
        public decimal ID { get; set; }

        /// <summary>
        /// ContractDate is nullable, so a row without a date serializes as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? ContractDate { get; set; }

        public string ProjectName { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// totalRow is carried on every row, separately from CaveatsResponse.total.
        /// </summary>
        public int totalRow { get; set; }

        public string HseNo { get; set; }

        public string UnitNo { get; set; }

        public string StreetName { get; set; }

        public double? FloorArea { get; set; }

        public double? FloorRate { get; set; }

        public double? LandArea { get; set; }

        public double? LandRate { get; set; }

        public double? FloorAreaSM { get; set; }

        public double? FloorRatePSM { get; set; }

        public double? LandAreaSM { get; set; }

        public double? LandRatePSM { get; set; }

        public double? TransactedPrice { get; set; }

        public string PropertyType { get; set; }

        public string PropertyCat { get; set; }

        /// <summary>
        /// Tenure is carried in two forms: TenureSearch as an int and Tenure as a string.
        /// </summary>
        public int TenureSearch { get; set; }

        public string Tenure { get; set; }

        public string District { get; set; }

        public string Postal { get; set; }

        public string SaleType { get; set; }

        public string PlanningZone { get; set; }
    }

    /// <summary>
    /// Wrapper for caveat results. Its count property is lowercase total, while AgentsResponse uses
    /// Total, so the two serialize under different key names.
    /// </summary>
    public class CaveatsResponse
    {
        [ApiMember(Description = "Total records found")]
        public int total { get; set; }

        [ApiMember(Description = "List object CaveatResponse")]
        public List<CaveatResponse> Caveats { get; set; }
    }

    /// <summary>
    /// Sort option. Code is the value a client would send and Name is the label. A DESC suffix
    /// marks descending order, and the bare name marks ascending.
    /// </summary>
    public class SortingType
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The only constructor requires both values, so this type has no parameterless
        /// constructor.
        /// </summary>
        public SortingType(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Builds a new list of 15 options per read. The first entry has an empty Code labeled
        /// "All", followed by descending/ascending pairs for Date, Price, UnitNo, FloorArea,
        /// FloorRate, LandArea and LandRate.
        /// </summary>
        public static List<SortingType> InitialObject
        {
            get
            {
                var lstSortingType = new List<SortingType>();
                lstSortingType.Add(new SortingType("", "All"));
                lstSortingType.Add(new SortingType("DateDESC", "Date(new to old)"));
                lstSortingType.Add(new SortingType("Date", "Date(old to new)"));
                lstSortingType.Add(new SortingType("PriceDESC", "Price(high to low)"));
                lstSortingType.Add(new SortingType("Price", "Price(low to high)"));
                lstSortingType.Add(new SortingType("UnitNoDESC", "UnitNo(high to low)"));
                lstSortingType.Add(new SortingType("UnitNo", "UnitNo(low to high)"));
                lstSortingType.Add(new SortingType("FloorAreaDESC", "Floor Area(high to low)"));
                lstSortingType.Add(new SortingType("FloorArea", "Floor Area(low to high)"));
                lstSortingType.Add(new SortingType("FloorRateDESC", "Floor Rate(high to low)"));
                lstSortingType.Add(new SortingType("FloorRate", "Floor Rate(low to high)"));
                lstSortingType.Add(new SortingType("LandAreaDESC", "Land Area(high to low)"));
                lstSortingType.Add(new SortingType("LandArea", "Land Area(low to high)"));
                lstSortingType.Add(new SortingType("LandRateDESC", "Land Rate(high to low)"));
                lstSortingType.Add(new SortingType("LandRate", "Land Rate(low to high)"));

                return lstSortingType;
            }
        }
    }

    #endregion "Caveat"
}
