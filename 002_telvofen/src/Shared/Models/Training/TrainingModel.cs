/*
 * Converts two kinds of course response into display strings for a training list, several of which
 * carry HTML line breaks and bold tags. Both constructors share the same helpers for the date
 * range, contact, category, fee and seat text, but read different field types. The NRIC response
 * supplies nullable numbers and also sets CourseId, CloseDate and Registered. The other response
 * supplies ready-made strings and keeps the raw course date in CourseDateOrigin.
 */
using Core.App.Domain;
using Shared.Helper;
using System;
using System.Linq;

namespace Shared.Models.Training
{
    using Commons = Shared.Helper.Commons;
    public class TrainingModel
    {
        /// <summary>
        /// Missing start or end dates are replaced by the current time, so when both are missing
        /// GetCourseDate sees equal values and prints one timestamp. A missing fee, seat count or
        /// CPD type counts as 0.
        /// </summary>
        public TrainingModel(GetAllCourseByNRICResponse obj)
        {
            Topic = obj.Course_Topics;
            Venue = obj.Venue;
            CourseDate = GetCourseDate(obj.CourseDate ?? DateTime.Now, obj.CourseEndDate ?? DateTime.Now);
            Contact = GetContact(obj.ContactPerson, obj.ContactNo);
            Number = GetNumner(obj.ContactNo);
            Type = GetTypeCPD(obj.CPDType ?? 0);
            Category = GetCategory(obj.CoreCategory, obj.CoreLevel);
            CPDFee = GetCPDFee(obj.CourseFee ?? 0);
            Lecture = obj.LecturerName;
            SeatAvaiableHTML = GetSeatAvaiable(obj.SeatAvail ?? 0, obj.TotalSeats ?? 0);
            TotalSession = TotalSession;
            CloseDate = GetCloseDate(obj.ClosingDate);
            // Any non-zero Registered value counts as registered.
            Registered = obj.Registered == 0 ? false : true;
            CourseId = obj.Course_ID;
        }
        public decimal CourseId { get; set; }
        public string CloseDate { get; set; }
        public Boolean Registered { get; set; }

        /// <summary>
        /// Null gives an empty string, and otherwise the result is the date and 12-hour time in the
        /// current culture.
        /// </summary>
        private string GetCloseDate(DateTime? date)
        {
            if (date == null) return "";
            return date.Value.ToString("dd-MMM-yyyy hh:mm tt");
        }
        /// <summary>
        /// Renders the available count in bold before the total, so 5 of 20 gives
        /// "&lt;b&gt;5&lt;/b&gt;/20".
        /// </summary>
        private string GetSeatAvaiable(decimal seatAvaiable, decimal totalSeat)
        {
            return string.Format("<b>{0}</b>/{1}", seatAvaiable, totalSeat);
        }
        /// <summary>
        /// A zero fee reads "Complimentary". Otherwise the custom pattern adds a literal dollar
        /// sign, group separators and two decimals, so 1500 gives "$1,500.00".
        /// </summary>
        private string GetCPDFee(double cpdfee)
        {
            try
            {

                return (cpdfee == 0) ? "Complimentary" : cpdfee.ToString("$#,##.00");
            }
            catch (Exception)
            {
                return "Complimentary";
            }
        }
        /// <summary>
        /// A null string converts to 0, and text that is not a number is caught and treated as 0;
        /// both end as "Complimentary".
        /// </summary>
        private string GetCPDFee(string cpdFee)
        {
            double fee = 0;
            try
            {
                fee = Convert.ToDouble(cpdFee);
            }
            catch (Exception)
            {
                fee = 0;

            }
            return GetCPDFee(fee);
        }

        /// <summary>
        /// Only codes 1 and 2 have labels, and any other code, including the 0 used for a missing
        /// value, gives an empty string.
        /// </summary>
        public static string GetTypeCPD(int type)
        {
            switch (type)
            {
                case 1: return "Core CPD";
                case 2: return "Non Core CPD";
            }

            return "";
        }
        public TrainingModel()
        {
        }

        public TrainingModel(TranningResponse obj)
        {

            Topic = obj.Course_Topics;
            Venue = obj.Venue;
            CourseDate = GetCourseDate(obj.CourseDate, obj.CourseEndDate);
            Contact = GetContact(obj.ContactPerson, obj.ContactNo);
            Number = GetNumner(obj.ContactNo);
            // This response already carries the CPD type as text, so GetTypeCPD is not used.
            Type = obj.CPDType;
            Category = GetCategory(obj.CoreCategory, obj.CoreLevel);
            CPDFee = GetCPDFee(obj.CPDFee);
            Lecture = obj.LecturerName;
            SeatAvaiableHTML = GetSeatAvaiable(obj.SeatAvailable);
            // A missing session count becomes an empty string.
            TotalSession = !obj.TotalSession.HasValue ? "" : obj.TotalSession.ToString();
            CourseDateOrigin = obj.CourseDate;
        }
        public string Topic { get; set; }
        public string CourseDate { get; set; }
        public string Venue { get; set; }
        public string Contact { get; set; }
        public string Number { get; set; }
        public string Lecture { get; set; }
        public string SeatAvaiableHTML { get; set; }
        public string Type { get; set; }
        public string Category { get; set; }
        public string CPDFee { get; set; }
        public string TotalSession { get; set; }
        public DateTime CourseDateOrigin { get; set; }
        public string EndDate { get; set; }
        public bool Registed { get; set; }

        /// <summary>
        /// Picks one of four layouts by comparing formatted text. The same day and time give one
        /// timestamp. The same day with different times gives the date and start time, a line
        /// break, then "to" and the end time. Different days in the same year drop the year from
        /// the start, and different years show both dates in full.
        /// </summary>
        private string GetCourseDate(DateTime courseDate, DateTime courseEndDate)
        {
            if (Commons.ToStringFormatStandard(courseDate, "dd-MMM-yyyy") == Commons.ToStringFormatStandard(courseEndDate, "dd-MMM-yyyy"))
            {
                if (Commons.ToStringFormatStandard(courseDate, "hh:mm tt") == Commons.ToStringFormatStandard(courseEndDate, "hh:mm tt"))
                    return Commons.ToStringFormatStandard(courseDate, "dd-MMM-yyyy hh:mm tt");
                return string.Format("{0} to {1}", Commons.ToStringFormatStandard(courseDate, "dd-MMM-yyyy <br/>hh:mm tt"), Commons.ToStringFormatStandard(courseEndDate, "hh:mm tt"));
            }
            else
            {
                if (courseDate.Year == courseEndDate.Year)
                    return string.Format("{0} <br/>to {1}", Commons.ToStringFormatStandard(courseDate, "dd-MMM hh:mm tt"), Commons.ToStringFormatStandard(courseEndDate, "dd-MMM-yyyy, hh:mm tt"));
                else
                    return string.Format("{0} <br/>to {1}", Commons.ToStringFormatStandard(courseDate, "dd-MMM-yyyy, hh:mm tt"), Commons.ToStringFormatStandard(courseEndDate, "dd-MMM-yyyy, hh:mm tt"));
            }
        }
        /// <summary>
        /// With a contact person the text is "person/number", and otherwise it is only the number,
        /// which may be null.
        /// </summary>
        private string GetContact(string contactPerson, string contactNo)
        {
            if (!string.IsNullOrWhiteSpace(contactPerson))
            {
                return string.Format("{0}/{1}", contactPerson, contactNo);
            }
            return contactNo;
        }
        private string GetNumner(string contactNo)
        {
            return "";
        }
        /// <summary>
        /// Joins category and level with a slash. When both are null or empty, the bare "/" is
        /// replaced by an empty string, but one missing part still leaves the slash, as in "Core/".
        /// </summary>
        private string GetCategory(string coreCategory, string coreLevel)
        {
            var val = string.Format("{0}/{1}", coreCategory, coreLevel);
            return val == "/" ? "" : val;
        }
        /// <summary>
        /// Expects "available/total", so "5/20" gives "&lt;b&gt;5&lt;/b&gt; / 20". Text with no
        /// slash uses the same value for both parts, and a null string throws inside the try and
        /// yields an empty string.
        /// </summary>
        private string GetSeatAvaiable(string seatAvailable)
        {
            try
            {

                var avaiable = seatAvailable.Split('/').First();
                var total = seatAvailable.Split('/').Last();
                return string.Format("<b>{0}</b> / {1}", avaiable.ToString(), total.ToString());
            }
            catch
            {
                return "";
            }
        }
    }
}
