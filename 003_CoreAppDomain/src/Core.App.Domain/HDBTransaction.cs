/*
 * ServiceStack request and response types for resale transaction queries. HDBTransactionRequest
 * declares through IReturn that it yields HDBTransactionsResponse (plural), which wraps a Total
 * and a list of per-record HDBTransactionResponse rows (singular). The update variants extend both
 * the request and the row with storey, stack and other fields, and HDBResultUpdate wraps those
 * richer rows with a status code and message. StoreyRangeDropdownlist supplies fixed three-floor
 * bands as code/text pairs.
 */
using System.Collections.Generic;
using ServiceStack;
namespace Core.App.Domain
{
    /// <summary>
    /// The Api and ApiMember attributes only feed ServiceStack's generated service metadata;
    /// nothing in these classes checks IsRequired or any other attribute value.
    /// </summary>
    [Api("HDB Transaction Service Description")]
    public class HDBTransactionRequest : BaseDTO, IReturn<HDBTransactionsResponse> {
        [ApiMember(Name="HDBEstate", Description = "Please select value HDBEstate is required", ParameterType="string", DataType="string", IsRequired=true)]
        public string HDBEstate { get; set; }
        [ApiMember(Name = "FlatType", Description = "FlatType parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string FlatType { get; set; }
        [ApiMember(Name = "StreetName", Description = "StreetName parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string StreetName { get; set; }
        [ApiMember(Name = "BlockNumber", Description = "BlockNumber parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string BlockNumber { get; set; }
        [ApiMember(Name = "UnitNo", Description = "UnitNo parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string UnitNo { get; set; }
        /// <summary>
        /// The price bounds are nullable doubles, so a request can leave a bound unset (null),
        /// which is distinct from sending 0.
        /// </summary>
        [ApiMember(Name = "PriceMin", Description = "PriceMin parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? PriceMin { get; set; }
        [ApiMember(Name = "PriceMax", Description = "PriceMax parameter", ParameterType = "double", DataType = "double", IsRequired = false)]
        public double? PriceMax { get; set; }
        /// <summary>
        /// Resale dates travel as plain strings, so this type applies no date format or ordering
        /// check between From and To.
        /// </summary>
        [ApiMember(Name = "ResaleDateFrom", Description = "ResaleDateFrom parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ResaleDateFrom { get; set; }
        [ApiMember(Name = "ResaleDateTo", Description = "ResaleDateTo parameter", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string ResaleDateTo { get; set; }
        /// <summary>
        /// Page and Size are nullable, so an omitted value arrives as null rather than 0.
        /// </summary>
        [ApiMember(Name = "Page", Description = "Page Description", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Page { get; set; }
        [ApiMember(Name = "Size", Description = "Amount Items of Page", ParameterType = "int", DataType = "int", IsRequired = false)]
        public int? Size { get; set; }
        [ApiMember(Name = "SortingType", Description = "Sorting By Price, Date, Size", ParameterType = "string", DataType = "string", IsRequired = false)]
        public string SortingType { get; set; }
    }

    /// <summary>
    /// One transaction record; the property names are upper-case with underscores and are kept
    /// exactly as written, since serializers match on them.
    /// </summary>
    public class HDBTransactionResponse {
        public decimal REC_NUM { get; set; }
        public string FLAT_TYPE { get; set; }
        public string BLK { get; set; }
        public string ST { get; set; }
        public string UNIT_NO { get; set; }
        public double? FLR_AREA { get; set; }
        public System.DateTime? LCD_DATE { get; set; }
        public double? TRANSPRICE { get; set; }
        public System.DateTime? REG_DATE { get; set; }
        public string MODEL_TYPE { get; set; }
        /// <summary>
        /// A per-row integer, separate from HDBTransactionsResponse.Total; each row carries its own
        /// copy.
        /// </summary>
        public int totalRow { get; set; }
    }

    /// <summary>
    /// Total is set independently of Transactions, and nothing here keeps it equal to the list's
    /// count.
    /// </summary>
    public class HDBTransactionsResponse {
        [ApiMember(Description = "Total records found")]
        public int Total { get; set; }
        [ApiMember(Description = "List object HDBTransactionResponse")]
        public List<HDBTransactionResponse> Transactions { get; set; }
    }

    /// <summary>
    /// Carries only an NRICNo string.
    /// </summary>
    public class GetCaptchaDTO {
        public string NRICNo { get; set; }
    }

    /// <summary>
    /// Inherits every query field, its ApiMember attributes, BaseDTO and
    /// IReturn&lt;HDBTransactionsResponse&gt; from HDBTransactionRequest; the declared return type
    /// therefore stays HDBTransactionsResponse, not HDBResultUpdate.
    /// </summary>
    public class HDBRequestUpdate : HDBTransactionRequest {
        
        public string NRICNo { get; set; }
        public string Storey { get; set; }
        public string StoreyRange { get; set; }
        public string StackNo { get; set; }
        /// <summary>
        /// Initialised to false, so a request built or deserialized without this field reads as
        /// false.
        /// </summary>
        public bool CheckCaptcha { get; set; } = false;
    }

    /// <summary>
    /// Extends a transaction row with BO, storey, stack and postal strings while keeping every base
    /// column.
    /// </summary>
    public class HDBResponseUpdate : HDBTransactionResponse
    {
        public string BO { get; set; }
        public string Storey { get; set; }
        public string StoreyRange { get; set; }
        public string StackNo { get; set; }
        public string Postal { get; set; }
    }

    /// <summary>
    /// Wraps update rows with an integer istatus and a MessageInfo text; the lowercase transactions
    /// name differs from HDBTransactionsResponse.Transactions.
    /// </summary>
    public class HDBResultUpdate
    {
        public int Total { get; set; }
        public List<HDBResponseUpdate> transactions { get; set; }
        public int istatus { get; set; }
        public string MessageInfo { get; set; }
    }

    /// <summary>
    /// The only constructor takes both values, so every instance starts with a Code and Text
    /// supplied by its caller.
    /// </summary>
    public class StoreyRangeDropdownlist {
        public string Code { get; set; }
        public string Text { get; set; }

        public StoreyRangeDropdownlist(string code, string text)
        {
            this.Code = code;
            this.Text = text;
        }

        /// <summary>
        /// Returns a new list on each read: 16 bands from "01 to 03" up to "46 to 48". Each band
        /// covers three floors, and each Code equals its Text.
        /// </summary>
        public static List<StoreyRangeDropdownlist> InitialObject
        {
            get {
                List<StoreyRangeDropdownlist> result = new List<StoreyRangeDropdownlist>();
                // AddRange keeps the array order, so the bands come out in ascending floor order.
                result.AddRange(new StoreyRangeDropdownlist[] {
                    new StoreyRangeDropdownlist("01 to 03", "01 to 03"),
                    new StoreyRangeDropdownlist("04 to 06", "04 to 06"),
                    new StoreyRangeDropdownlist("07 to 09", "07 to 09"),
                    new StoreyRangeDropdownlist("10 to 12", "10 to 12"),
                    new StoreyRangeDropdownlist("13 to 15", "13 to 15"),
                    new StoreyRangeDropdownlist("16 to 18", "16 to 18"),
                    new StoreyRangeDropdownlist("19 to 21", "19 to 21"),
                    new StoreyRangeDropdownlist("22 to 24", "22 to 24"),
                    new StoreyRangeDropdownlist("25 to 27", "25 to 27"),
                    new StoreyRangeDropdownlist("28 to 30", "28 to 30"),
                    new StoreyRangeDropdownlist("31 to 33", "31 to 33"),
                    new StoreyRangeDropdownlist("34 to 36", "34 to 36"),
                    new StoreyRangeDropdownlist("37 to 39", "37 to 39"),
                    new StoreyRangeDropdownlist("40 to 42", "40 to 42"),
                    new StoreyRangeDropdownlist("43 to 45", "43 to 45"),
                    new StoreyRangeDropdownlist("46 to 48", "46 to 48")
                });

                return result;
            }
        }
    }
}
