// Stand-in for the vendor's client API, CPD training (job 8): the calls of CPDCourseService as it sends them,
// GetAllCourseForEncrollByNRIC (a GET of the DTO to json/reply/GetCourseByNRICRequest), GetCPDCourseByID (json/reply/
// CPDCourseByID) and RegisterCourseForAgent (a POST of json/reply/CourseRegsiterRequest). The courses are the data.json
// section "cpdCourses", the agents' registrations "cpdRegistrations"; a registration takes a seat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using static Server.ClientApi;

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
                return Json(answer);
            });

            // an unknown course is answered with no course (204, no body)
            api.MapGet("json/reply/CPDCourseByID", (decimal course_id, ServerData data) =>
                Json(data.Rows<CPDCourseDTO>("cpdCourses", c => c.Course_ID == course_id && c.Publish == true && c.Deleted != true).FirstOrDefault()));

            // Code 1: not possible (no such course or agent, already registered, no seat left), 2: registration closed,
            // 0: a paid course (TextLink: its payment page), 4: registered (stored, one seat taken)
            api.MapPost("json/reply/CourseRegsiterRequest", async (HttpRequest request, ServerData data) =>
            {
                var register = JsonConvert.DeserializeObject<CourseRegsiterRequest>(await new StreamReader(request.Body).ReadToEndAsync()) ?? new CourseRegsiterRequest();
                var answer = Register(data, register.course_id, register.nric);
                if (answer.Code == 0)
                {
                    answer.TextLink = string.Format("{0}://{1}/clientapi/cpdcourse/payment?course_id={2}&nric={3}", request.Scheme, request.Host,
                        register.course_id, WebUtility.UrlEncode(register.nric));
                }
                return Json(answer);
            });
        }

        private static ResponseResult Register(ServerData data, decimal courseId, string nric)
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
                if ((course.CourseFee ?? 0) > 0)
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
    }
}
