// Stand-in for the vendor's client API, CPD training (job 8): the calls of CPDCourseService as it sends them,
// GetAllCourseForEncrollByNRIC (a GET of the DTO to json/reply/GetCourseByNRICRequest), GetCPDCourseByID (json/reply/
// CPDCourseByID) and RegisterCourseForAgent (a POST of json/reply/CourseRegsiterRequest), and the payment page that a
// paid course's answer links to. The courses are the data.json section "cpdCourses", the agents' registrations
// "cpdRegistrations"; a registration takes a seat.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;

namespace Server
{
    public static class ClientApiTraining
    {
        /// <summary>A row of data.json "cpdRegistrations": an agent (NRIC) registered for a course.</summary>
        public class CPDRegistration
        {
            public decimal Course_ID { get; set; }
            public string NRIC { get; set; }
        }

        /// <summary>Writes a decimal as the vendor's service does: 12, not 12.0 (the app shows the seats as they come).</summary>
        private class DecimalConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(decimal) || objectType == typeof(decimal?);
            }

            public override bool CanRead => false;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteRawValue(((decimal)value).ToString("0.############################", CultureInfo.InvariantCulture));
            }
        }

        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings { Converters = { new DecimalConverter() } };

        public static void MapTraining(this RouteGroupBuilder api)
        {
            // the published courses still to come, soonest first, each marked Registered (1) when the agent is
            api.MapGet("json/reply/GetCourseByNRICRequest", (string nric, ServerData data) =>
            {
                var courses = data.Table<CPDCourseDTO>("cpdCourses");
                var registrations = data.Table<CPDRegistration>("cpdRegistrations");
                List<GetAllCourseByNRICResponse> answer;
                lock (courses)
                {
                    answer = courses.Where(c => c.Publish == true && c.Deleted != true && c.Aborted != true && c.CourseEnded != true)
                        .OrderBy(c => c.CourseDate)
                        .Select(c =>
                        {
                            var row = JsonConvert.DeserializeObject<GetAllCourseByNRICResponse>(JsonConvert.SerializeObject(c));
                            row.Registered = IsRegistered(registrations, c.Course_ID, nric) ? 1 : 0;
                            return row;
                        }).ToList();
                }
                return Results.Content(JsonConvert.SerializeObject(answer, Json), "application/json");
            });

            // an unknown course is answered with no course (204, no body)
            api.MapGet("json/reply/CPDCourseByID", (decimal course_id, ServerData data) =>
            {
                var courses = data.Table<CPDCourseDTO>("cpdCourses");
                lock (courses)
                {
                    var course = courses.FirstOrDefault(c => c.Course_ID == course_id && c.Publish == true && c.Deleted != true);
                    return course == null ? Results.NoContent() : Results.Content(JsonConvert.SerializeObject(course, Json), "application/json");
                }
            });

            // Code 1: not possible (no such course or agent, already registered, no seat left), 2: registration closed,
            // 0: a paid course (TextLink: its payment page), 4: registered (stored, one seat taken)
            api.MapPost("json/reply/CourseRegsiterRequest", async (HttpRequest request, ServerData data) =>
            {
                var register = JsonConvert.DeserializeObject<CourseRegsiterRequest>(await new StreamReader(request.Body).ReadToEndAsync()) ?? new CourseRegsiterRequest();
                var answer = Register(data, register.course_id, register.nric, false);
                if (answer.Code == 0)
                {
                    answer.TextLink = string.Format("{0}://{1}/clientapi/cpdcourse/payment?course_id={2}&nric={3}", request.Scheme, request.Host,
                        register.course_id, WebUtility.UrlEncode(register.nric));
                }
                return Results.Content(JsonConvert.SerializeObject(answer, Json), "application/json");
            });

            // the payment page: the course and its fee, and Pay, which registers the agent as the paid course's answer 4
            api.MapGet("cpdcourse/payment", (decimal course_id, string nric, ServerData data) =>
            {
                var courses = data.Table<CPDCourseDTO>("cpdCourses");
                CPDCourseDTO course;
                lock (courses)
                {
                    course = courses.FirstOrDefault(c => c.Course_ID == course_id);
                }
                return Page(course == null ? "No such course." : string.Format("{0}: ${1:N2}<form method=\"post\"><button>Pay</button></form>",
                    WebUtility.HtmlEncode(course.Course_Topics), course.CourseFee ?? 0));
            });
            api.MapPost("cpdcourse/payment", (decimal course_id, string nric, ServerData data) =>
            {
                var answer = Register(data, course_id, nric, true);
                return Page(answer.Code == 4 ? "Paid. You are registered for the course." : WebUtility.HtmlEncode(answer.TextLink));
            });
        }

        private static ResponseResult Register(ServerData data, decimal courseId, string nric, bool paid)
        {
            var courses = data.Table<CPDCourseDTO>("cpdCourses");
            var registrations = data.Table<CPDRegistration>("cpdRegistrations");
            lock (courses)
            {
                var course = courses.FirstOrDefault(c => c.Course_ID == courseId && c.Publish == true && c.Deleted != true && c.Aborted != true);
                if (course == null || string.IsNullOrWhiteSpace(nric))
                {
                    return new ResponseResult { Code = 1, TextLink = "The course or the agent is not found." };
                }
                if (IsRegistered(registrations, courseId, nric))
                {
                    return new ResponseResult { Code = 1, TextLink = "You have registered for this course already." };
                }
                if (course.CourseEnded == true || (course.ClosingDate != null && course.ClosingDate < DateTime.Now))
                {
                    return new ResponseResult { Code = 2, TextLink = "Registration for this course is closed." };
                }
                if (course.SeatAvail <= 0)
                {
                    return new ResponseResult { Code = 1, TextLink = "This course is full." };
                }
                if ((course.CourseFee ?? 0) > 0 && !paid)
                {
                    return new ResponseResult { Code = 0 };
                }
                lock (registrations)
                {
                    registrations.Add(new CPDRegistration { Course_ID = courseId, NRIC = nric });
                }
                course.SeatAvail--;
                return new ResponseResult { Code = 4 };
            }
        }

        private static bool IsRegistered(List<CPDRegistration> registrations, decimal courseId, string nric)
        {
            lock (registrations)
            {
                return registrations.Any(r => r.Course_ID == courseId && string.Equals(r.NRIC, nric, StringComparison.OrdinalIgnoreCase));
            }
        }

        private static IResult Page(string body)
        {
            return Results.Content("<html><body>" + body + "</body></html>", "text/html");
        }
    }
}
