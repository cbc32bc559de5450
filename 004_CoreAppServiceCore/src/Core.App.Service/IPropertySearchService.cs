/*
 * Declares the asynchronous contract for property search and related features. It covers listings
 * and their images, caveat and HDB transaction lookups, and agent, event and training searches. It
 * also covers floor plans and brochures, address and name lookups, login and registration, push
 * notifications, passwords and CPD courses. Most members return Task and are awaited; the few that
 * do not run on the caller's thread. Image retrieval comes in overload families that add a width
 * argument, then width and height arguments.
 */
using System;
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.Text;
using System.Threading.Tasks;
using Core.App.Domain;

namespace Core.App.Service
{
    public interface IPropertySearchService
    {
        /// <summary>
        /// SearchFor and SearchFor2 take the same ListingRequest2 and return the same
        /// ListingsResponse, so callers choose between them by name, not by overload resolution.
        /// </summary>
        Task<ListingsResponse> SearchFor(ListingRequest2 critial);

        Task<ListingsResponse> SearchFor2(ListingRequest2 critial);

        Task<ListingsResponse> SearchGPS(ListingGPSRequest critial);

        /// <summary>
        /// The same CreateUpdateReponseListing type serves as the lookup result and as both the
        /// input and output of AddListing and UpdateListing.
        /// </summary>
        Task<CreateUpdateReponseListing> FindIdListing(decimal Id);

        Task<CreateUpdateReponseListing> AddListing(CreateUpdateReponseListing critial);

        Task<CreateUpdateReponseListing> UpdateListing(CreateUpdateReponseListing listingInternal);


        /// <summary>
        /// Deletion reports its outcome as a bool rather than returning the listing.
        /// </summary>
        Task<bool> DeleteListing(decimal Id);

        Task<CaveatsResponse> CaveatSearch2(CaveatRequest2 critial);

        Task<List<CreateListingImage>> GetImageById(decimal Id);

        Task<HDBTransactionsResponse> HDBTransactionSearch(HDBTransactionRequest critial);

        /// <summary>
        /// GetCaptcha and SaveCaptcha are both keyed by the same nricno string; the contract itself
        /// imposes no call order between them.
        /// </summary>
        Task<string> GetCaptcha(string nricno);

        Task<bool> SaveCaptcha(string nricno);

        Task<HDBResultUpdate> HDBTransactionSearchUpdate(HDBRequestUpdate critial);

        Task<AgentsResponse> AgentSearch(AgentRequest critial);

        Task<List<AgentDivision>> AgentDivionList();

        Task<EventsResponse> EventSearch(EventRequest critial);

        Task<UserResponse> UserLogin(UserLogin critial);

        Task<UserRegisterResponse> UserRegister(UserRegisterRequest critial);

        Task<List<EstateName>> GetEstateName();

        Task<List<StreetName>> GetStreetName(String name); 

        Task<List<ProjectName>> GetProjectName(String name);

        Task<List<ProjectName>> GetProjectNameByDistrictCode(string districtcode);

        Task<string> GetPositionCurrent(GetPostalFromPosition critial);

        Task<List<ListStreetName>> GetListStreetName();

        Task<List<ListProjectName>> GetListProjectName();

        Task<ListTranningResponse> TranningSearch(TranningRequest critial);

        Task<List<GetStreetName>> GetStreetNameByProjectName(string projectname);

        Task<ListResponseFloorPlan> GetAllFllorPlans(FloorPlanRequest critial);  

        Task<ListResponseFloorPlan> GetAllFllorPlans2(FloorPlanRequest2 critial);

        Task<FloorPlanResponse> GetFloorPlanById(int Id);

        Task<ListResponseFloorPlanBrochure> GetAllFllorPlansBrochure(FloorPlanBrochureRequest critial);

        Task<List<FloorplanType>> FloorPlanType();

        /// <summary>
        /// Three overloads share this name and differ only in argument count (Id; Id and width; Id,
        /// width and height), so the compiler picks one by the arguments supplied.
        /// </summary>
        Task<object> GetListImageByBrocureID(int Id);

        Task<object> GetListImageByBrocureID(int Id, int width);


        Task<object> GetListImageByBrocureID(int Id, int width, int height);

        /// <summary>
        /// This member and the next four have no Task return type, so they cannot be awaited and
        /// block the caller until they finish.
        /// </summary>
        Object GetImageFromUrl(GetListImage critial);

        byte[] GetImageAgentFromUrl(GetListImageFindAgent critial);

        List<byte[]> GetListingImageFromUrl(GetAllImageByListingIDForProperty critial);


        #region "Get List Of Image Ids"
        /// <param name="listingID">Listing FID</param>
        Task<List<decimal>> GetListIdListingImage(decimal listingID);

        #endregion

        List<int> GetListIdByProjectFID(int projectFID);

        /// <summary>
        /// These overloads take raw image bytes instead of an id, and follow the same
        /// argument-count pattern as GetListImageByBrocureID.
        /// </summary>
        Task<object> ConvertImageByBrocureID(byte[] image);

        Task<object> ConvertImageByBrocureID(byte[] image, int width);

        Task<object> ConvertImageByBrocureID(byte[] image, int width, int height);


        Task<List<AmsTransaction>> GetListAmsTransaction(AmsTransactionByNRIC critial);

        Task<Boolean> SaveEChesquesSubmission(EChesquesSubmission critial);

        /// <summary>
        /// Omitting type passes an empty string; C# copies default values into each call site at
        /// compile time, so changing the default only reaches callers after they are rebuilt.
        /// </summary>
        Task<String> GetAlGlobalProject(String type = "");

        /// <summary>
        ///  Obtains the submitted property category.
        /// </summary>
        Task<List<PropertyCat_ListingSG>> ListPropertyCat(GetListPrivateHdb request);

        /// <summary>
        /// Obtains the property types of the given property category.
        /// </summary>
        Task<List<PropertyType_ListingSG>> ListPropertyType(int propCatID);

        Task<List<EstateName>> EstatenamePS();

        Task<List<PostalSTPrj>> GetInfoByPostal(string postal);

        /// <summary>
        /// Takes an AddressRequest and returns a CoordinateClass, while GetAllAddressFromGoogle
        /// takes a free-text string and returns a list of candidate addresses.
        /// </summary>
        Task<CoordinateClass> GetCoordinateByAddress(AddressRequest address);

        Task<List<ResponseAddressGoolge>> GetAllAddressFromGoogle(String address);

        Task<Boolean> ListingImageAdd(AddListingImage request);

        Task<List<RALRARIOProject>> GetAllRALRARIOProject();

        #region Get List Street Name By District
        Task<List<GetStreetName>> StreetNameListByDistrict(String district);
        #endregion

        #region Ex Cobroke Service 
        Task<List<ExCobrokeFilter>> ListExFilter();

        /// <summary>
        /// The three optional strings are compiled into each caller, so callers that omit them keep
        /// the old values until rebuilt; the default message holds a {0} placeholder in
        /// string.Format style.
        /// </summary>
        Task<ResponseRegisterExCobroke> ExCobrokeRegister(RegisterExCobroke request, String _strMsg = "Message From Northwind Mobie Office: Please use OTP {0} to Login Ex-Cobroke module.", String _strApps = "Northwind Cobroke Apps", String _strSenderName = "Northwind.Assoc");

        Task<ExTransactionResponse> ListExTransaction(ExTransactionSearch request);
        #endregion

        Task<List<String>> AutoProjectNameList(AutoProjectName request);

        Task<List<String>> AutoStreetNameList(AutoStreetName request);

        /// <summary>
        /// Takes the OS type and version as separate strings and reduces the check to a single
        /// bool.
        /// </summary>
        Task<Boolean> CheckVersionApp(String osType, String version);

        Task<String> FinancialCalculator(String nametab);

        /// <summary>
        /// Returns a plain Object, so callers must cast or serialize the result themselves.
        /// </summary>
        Task<Object> AboutUs(String name);

        #region "Get Brochure Image By Array Byte"
        /// <summary>
        /// Get Brochure Image By Array Byte
        /// </summary>
        Task<byte[]> GetImageBrochureByteArray(int brochure_Id);

        /// <summary>
        /// Get Brochure Image By Array Byte
        /// </summary>
        Task<byte[]> GetImageBrochureByteArray(int brochure_Id, int width);

        /// <summary>
        /// Get Brochure Image By Array Byte
        /// </summary>
        Task<byte[]> GetImageBrochureByteArray(int brochure_Id, int width, int height);

        /// <summary>
        /// Get List Brochure Image By Array Byte
        /// </summary>
        Task<List<byte[]>> GetListImageBrochureByteArray(int projectFID);

        /// <summary>
        /// Get List Brochure Image By Array Byte
        /// </summary>
        Task<List<byte[]>> GetListImageBrochureByteArray(int projectFID, int width);

        /// <summary>
        /// Get List Brochure Image By Array Byte
        /// </summary>
        Task<List<byte[]>> GetListImageBrochureByteArray(int projectFID, int width, int height);
        #endregion

        #region "Get Listing Image By Array Byte"
        /// <summary>
        /// Get Listing Image By Array Byte
        /// </summary>
        Task<byte[]> GetImageListingByteArray(int listingImage_Id);

        /// <summary>
        /// Get Listing Image By Array Byte
        /// </summary>
        Task<byte[]> GetImageListingByteArray(int listingImage_Id, int width);

        /// <summary>
        /// Get Listing Image By Array Byte
        /// </summary>
        Task<byte[]> GetImageListingByteArray(int listingImage_Id, int width, int height);

        /// <summary>
        /// Get List Listing Image By Array Byte
        /// </summary>
        Task<List<byte[]>> GetListImageListingByteArray(int listingFID);

        /// <summary>
        /// Get List Listing Image By Array Byte
        /// </summary>
        Task<List<byte[]>> GetListImageListingByteArray(int listingFID, int width);

        /// <summary>
        /// Get List Listing Image By Array Byte
        /// </summary>
        Task<List<byte[]>> GetListImageListingByteArray(int listingFID, int width, int height);
        #endregion


        #region "Get Agent Image By ByteArray"
        /// <summary>
        /// Agent image lookups are keyed by the NRIC string rather than a numeric id, and follow
        /// the same width and width-plus-height overload pattern as the other image families.
        /// </summary>
        Task<byte[]> GetImageAgentListingByteArray(string NRIC);

        Task<byte[]> GetImageAgentListingByteArray(string NRIC, int width);


        Task<byte[]> GetImageAgentListingByteArray(string NRIC, int width, int height);
        #endregion

        /// <summary>
        /// Portal images are handled as string entries per listing, and SavePortalImage takes that
        /// same list shape back for a listing id.
        /// </summary>
        Task<List<string>> GetPortalImages(decimal listing_Id);


        Task<Boolean> SavePortalImage(decimal listing_Id, List<string> lstLink);

        /// <summary>
        /// PUSH NOTIFICATION
        /// </summary> 
        Task<Boolean> PushNotifyInsertUpdateMessage(int idMsg, String UserNameReceived
            , String agencyName, NotifyRequestEnum eStatus);

        /// <summary>
        /// page and size are nullable ints, so callers may pass null for either one; DateStart is
        /// passed as a string, not a DateTime.
        /// </summary>
        Task<List<PushNotifySelectResponse>> PushNotifyGetAllMessage(String UserNameReceived
            , String agencyName, NotifyRequestEnum eStatus, string DateStart, int? page, int? size);

        /// <summary>
        /// isRead defaults to false, so a call that leaves it out asks about the false case.
        /// </summary>
        Task<int> GetTotalMessage(string UserNameReceived, string agencyName, int? page, int? size, Boolean isRead = false);

        Task<Boolean> ActiveMenuPush(string menuName);

        /// <summary>
        /// These two members have exactly the same signatures as in IMyTransaction, so a class
        /// implementing both interfaces can satisfy both with one public method each.
        /// </summary>
        Task<List<PropertyTypeDTO>> GetPropTypeCentury(TranPropReportTypeEnum intType);

        Task<CenturyTransactionResponse> TransactionVOffice(TransactionVOfficeRequest request);

        /// <summary>
        /// Password operations report their result as an int rather than a bool.
        /// </summary>
        Task<int> ChangePassword(string nric_no, string oldpassword, string newpassword);

        Task<int> ForgetPassword(string nric_no);

        /// <summary>
        /// Get List CPD Course ALTEMEX
        /// </summary>
        Task<List<CPDCourseDTOC21>> GetListCPDCourseALTEMEX();
        /// <summary>
        /// Unlike the surrounding members, this one is synchronous and returns a bool directly.
        /// </summary>
        Boolean SendMailRegisterCPDC21(SendMailRegisterCPDC21 course);

        Task<MIHModuleDisableDTO> GetModuleMIH();
    }
}
