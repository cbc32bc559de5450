/*
 * Request and response shapes for the CPD course services, built on ServiceStack. A client sends a
 * course id, an NRIC, or both, and gets back a course record or a list of them. Types that
 * implement IReturn<T> tie a request to its reply type, so typed ServiceStack clients deserialize
 * the reply without naming it. The Api and ApiMember attributes describe the members in the
 * service metadata. The classes themselves hold no checks, logic or shared state.
 */
using System;
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.DataAnnotations;

namespace Core.App.Domain
{
    /// <summary>
    /// Registration input that pairs one course id with one agent NRIC. It has no IReturn marker,
    /// so a typed client has to name the reply type itself.
    /// </summary>
    [Api("CPD Course Service Description")]
    public class CourseRegsiterRequest
    {
        [ApiMember(Name = "course_id", DataType = "decimal", Description = "Course_ID Field", ParameterType = "decimal", IsRequired = true, AllowMultiple = true, Verb = "POST")]
        public decimal course_id { get; set; }

        [ApiMember(Name = "nric", DataType = "string", Description = "Agent_NRIC Field", ParameterType = "string", IsRequired = true, AllowMultiple = true, Verb = "POST")]
        public string nric { get; set; }

    }


    /// <summary>
    /// GET lookup by NRIC. The IReturn marker makes typed clients expect a list, so one agent can
    /// get back several course rows.
    /// </summary>
    public class GetCourseByNRICRequest : IReturn<List<GetAllCourseByNRICResponse>>
    {
        [ApiMember(Name = "nric", DataType = "List<GetAllCourseByNRICResponse>", Description = "Agent NRIC Field", ParameterType = "string", IsRequired = true, AllowMultiple = true, Verb = "GET")]
        public string nric { get; set; }
    }

    /// <summary>
    /// One course row in the NRIC lookup. It is narrower than CPDCourseDTO: it keeps the schedule,
    /// fee, points, seat and registration fields but has no audit, publishing or deletion fields.
    /// Nullable members stay null when unset, and Registered is a plain int that defaults to 0.
    /// </summary>
    public class GetAllCourseByNRICResponse
    {
        public DateTime? ClosingDate { get; set; }
        public string ContactNo { get; set; }
        public string ContactPerson { get; set; }
        public string CoreCategory { get; set; }
        public string CoreLevel { get; set; }
        public decimal Course_ID { get; set; }
        public string Course_Topics { get; set; }
        public DateTime? CourseDate { get; set; }
        public DateTime? CourseEndDate { get; set; }
        public double? CourseFee { get; set; }
        public double? CPD_Points { get; set; }
        public string CPDSerialNo { get; set; }
        public int? CPDType { get; set; }
        public string LecturerName { get; set; }
        public int Registered { get; set; }
        /// <summary>
        /// SeatAvail and TotalSeats are nullable decimals here, but CPDCourseDTO declares SeatAvail
        /// as a non-nullable decimal, so copying between the two needs a choice for null.
        /// </summary>
        public decimal? SeatAvail { get; set; }
        public decimal? TotalSeats { get; set; }
        public string Venue { get; set; }
    }

    /// <summary>
    /// Single-course lookup. AllowMultiple=false in the metadata documents course_id as one value,
    /// unlike the registration request.
    /// </summary>
    public class CPDCourseByID : IReturn<CPDCourseDTO>
    {
        [ApiMember(Name = "course_id", DataType = "decimal", Description = "Course_ID Field", ParameterType = "decimal", IsRequired = true, AllowMultiple = false, Verb = "GET")]
        public decimal course_id { get; set; }

    }
    /// <summary>
    /// Full course record, returned by CPDCourseByID and inherited by CPDCourseDTOC21, so any field
    /// added here also appears in that subclass.
    /// </summary>
    public class CPDCourseDTO
    {
        /// <summary>
        /// The flag fields are bool?, so a reply can tell an unset flag (null) from an explicit
        /// false.
        /// </summary>
        public bool? Aborted { get; set; }
        public decimal SeatAvail { get; set; }
        public int? AgencyAllow { get; set; }
        public string CertBy { get; set; }
        public DateTime? ClosingDate { get; set; }
        public string ContactNo { get; set; }
        public string ContactPerson { get; set; }
        public string CoreCategory { get; set; }
        public string CoreLevel { get; set; }
        public DateTime? CourseDate { get; set; }
        public DateTime? CourseEndDate { get; set; }
        public bool? CourseEnded { get; set; }
        public double? CourseFee { get; set; }
        public double? CourseFee_Offline { get; set; }
        public decimal Course_ID { get; set; }
        public string Course_Topics { get; set; }
        public int? CPDCycle { get; set; }
        public string CPDSerialNo { get; set; }
        public int? CPDType { get; set; }
        public double? CPD_Points { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool? Deleted { get; set; }
        public string Description { get; set; }
        public double? ExtAgentFee { get; set; }
        public bool? ForExtAgent { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedDate { get; set; }
        public string LecturerName { get; set; }
        public double? MinReqHrs { get; set; }
        public bool? Publish { get; set; }
        public DateTime? PublishDate { get; set; }
        public decimal? TotalSeats { get; set; }
        public string Venue { get; set; }
        public int Registered { get; set; }
    }

    /// <summary>
    /// Carries a nullable fee and a nullable expiry time, and has no IReturn marker.
    /// </summary>
    public class GetTotalFreeCourseAgent
    {
        public double? Fee { get; set; }
        public DateTime? ExpiredTime { get; set; }

    }

    public class GetFeeCourseAgent
    {
        public string nric { get; set; }
    }

    public class ResponseResult
    {
        public int Code { get; set; }
        public string TextLink { get; set; }
    }

    /// <summary>
    /// Yes/no query keyed by NRIC; typed clients receive a bare bool.
    /// </summary>
    public class HaveFreeCourseRequest : IReturn<bool>
    {
        public string nric { get; set; }
    }
}
