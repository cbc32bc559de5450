/*
 * Defines a paged training-course query and the course records it returns, plus a separate course
 * shape for enrollment. TranningRequest implements IReturn<ListTranningResponse>, so typed
 * ServiceStack clients receive a ListTranningResponse whose Trannings list holds TranningResponse
 * items.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace Core.App.Domain
{
    [Api("Tranning Service Description")]
    public class TranningRequest : IReturn<ListTranningResponse>
    {
        [ApiMember(Name = "NRIC", Description = "NRIC parameter", ParameterType = "NRIC", DataType = "string", IsRequired = true)]
        public string NRIC { get; set; }
        /// <summary>
        /// Page and Size are nullable, so a request may omit either one and the value reads as
        /// null.
        /// </summary>
        public int? Page { get; set; }
        public int? Size { get; set; }
    }

    public class TranningResponse {
        public string Course_Topics { get; set; }
        public DateTime CourseDate { get; set; }
        public DateTime CourseEndDate { get; set; }
        public string Venue { get; set; }
        public string ContactPerson { get; set; }
        public string CoreCategory { get; set; }
        public string CPDType { get; set; }
        public string CPDFee { get; set; }
        public string LecturerName { get; set; }
        public string SeatAvailable { get; set; }
        public string CoreLevel { get; set; }
        public string ContactNo { get; set; }
        public int? TotalSession { get; set; }
    }

    public class ListTranningResponse
    {
        /// <summary>
        /// Total is set separately from Trannings, so it need not equal the list's Count.
        /// </summary>
        public int Total { get; set; }
        public List<TranningResponse> Trannings { get; set; }
    }

    public class GetCourseForEntroll {
        /// <summary>
        /// CPDType is int and CourseFee is double here, while TranningResponse stores CPDType and
        /// CPDFee as strings, so mapping between the two shapes needs conversion.
        /// </summary>
        public int CPDType { get; set; }
        public string Course_Topics { get; set; }
        public double CourseFee { get; set; }
        public string LecturerName { get; set; }
        /// <summary>
        /// The course dates are non-nullable, so an unset value is DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime CourseDate { get; set; }
        public DateTime CourseEndDate { get; set; }
        public string ContactPerson { get; set; }
        public string ContactNo { get; set; }
        public string CoreCategory { get; set; }
        public string CoreLevel { get; set; }
        public string Venue { get; set; }
        public decimal TotalSeats { get; set; }
        public decimal SeatAvail { get; set; }
        public int? TotalSession { get; set; }
    }
}
