/*
 * Defines the shapes exchanged for mobile login and registration, plus the member, session and
 * device records around them. UserLogin and UserRegisterRequest implement ServiceStack's IReturn
 * marker, which lets typed clients infer UserResponse and UserRegisterResponse as the reply types.
 * The other classes are plain property bags that do no validation or mapping themselves.
 */
using System;
using ServiceStack;

namespace Core.App.Domain
{
    [Api("User Login Service Description")]
    public class UserLogin : IReturn<UserResponse>
    {
        /// <summary>
        /// ApiMember entries describe each parameter for the generated API metadata.
        /// </summary>
        [ApiMember(Name = "UserName", Description = "Username is required", ParameterType = "Username", DataType = "string", IsRequired = true)]
        public string Username { get; set; }

        [ApiMember(Name = "Password", Description = "Password is required", ParameterType = "Password", DataType = "string", IsRequired = true)]
        public string Password { get; set; }

        [ApiMember(Name = "UserDeviceID", Description = "UserDeviceID parameter", ParameterType = "UserDeviceID", DataType = "string", IsRequired = true)]
        public string UserDeviceID { get; set; }

        [ApiMember(Name = "SessionId", Description = "Session Mobile parameter", ParameterType = "SessionId", DataType = "string", IsRequired = true)]
        public string SessionId { get; set; }

        [ApiMember(Name = "OSType", Description = "OSType Mobile parameter", ParameterType = "OSType", DataType = "string", IsRequired = true)]
        public string OSType { get; set; }

        [ApiMember(Name = "VersionAppCurrent", Description = "Version Current App", ParameterType = "VersionAppCurrent", DataType = "string", IsRequired = true)]
        public string VersionAppCurrent { get; set; }

        [ApiMember(Name = "DeviceName", Description = "Device Model", ParameterType = "DeviceName", DataType = "string", IsRequired = true)]
        public string DeviceName { get; set; }

        /// <summary>
        /// WidthQR and HeightQR have no ApiMember entry and are nullable, so clients may omit them
        /// and they then arrive as null.
        /// </summary>
        public int? WidthQR { get; set; }

        public int? HeightQR { get; set; }
    }

    public class UserResponse
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string NRICName { get; set; }
        public string Mobile { get; set; }
        public string CeaNo { get; set; }
        public string UserRole { get; set; }
        public string AccessToken { get; set; }
        /// <summary>
        /// Photo holds raw image bytes, and ServiceStack's JSON serializer writes a byte array as a
        /// Base64 string.
        /// </summary>
        public byte[] Photo { get; set; }
        public string UserDeviceID { get; set; }
        public string OSType { get; set; }
        /// <summary>
        /// MemberFID is decimal here but int in SessionMobile, so copying a value from here into
        /// SessionMobile needs an explicit cast.
        /// </summary>
        public decimal MemberFID { get; set; }
        public string ASPXSession { get; set; }
        public string Email { get; set; }
        public string QRImageInfo { get; set; }
    }

    public class SessionMobile
    {
        public int UserSessionID { get; set; }
        public int MemberFID { get; set; }
        public string ASPXSessionID { get; set; }
        public string NRIC_No { get; set; }
        public string CBVNworksPwd { get; set; }
    }

    public class UserRegisterRequest : IReturn<UserRegisterResponse>
    {

        public string NRICNo { get; set; }

        public string Password { get; set; }

        public string DeviceID { get; set; }

        public string DeviceName { get; set; }

        public string OSType { get; set; }

        public string Agency { get; set; }
    }

    public class UserRegisterResponse
    {
        public string UserName { get; set; }
        public string AccessToken { get; set; }
    }

    public class AgentForList
    {
        public string NRIC_No { get; set; }
        public string CBVNworksPwd { get; set; }
        public string Bus_Name { get; set; }
        public string NRIC_Name { get; set; }
        public byte[] Photo { get; set; }
        public int Assoc_ID { get; set; }
        public string Mobile1 { get; set; }
        public string CEA_Lic_no { get; set; }
        public string AppVersion { get; set; }
        public string P_email { get; set; }
    }

    public class DeviceHistory
    {
        public decimal Id { get; set; }
        public string DeviceID { get; set; }
        /// <summary>
        /// IsActive and ActiveDate are nullable, so null is a third state distinct from false or a
        /// set date, and callers must handle it.
        /// </summary>
        public bool? IsActive { get; set; }
        public DateTime? ActiveDate { get; set; }
        public string NRIC { get; set; }
        public string AgencyName { get; set; }
        public string OSType { get; set; }
    }

    /// <summary>
    /// Carries only the NRIC_No and Photo fields, which AgentForList also has.
    /// </summary>
    public class AgentForListImage
    {
        public string NRIC_No { get; set; }
        public byte[] Photo { get; set; }
    }
}
