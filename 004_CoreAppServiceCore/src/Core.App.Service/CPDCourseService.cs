/*
 * Wraps calls to a remote course API through ServiceStack's JSON client. Each method builds a
 * request DTO from its arguments, sends it as a GET or POST through the single client held by the
 * instance, and returns the decoded response. The client is built once in the constructor with the
 * base URL and an X-ApiKey header, so every call carries that header. Exceptions from the client
 * reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.App.Domain;
using ServiceStack;

namespace Core.App.Service
{
   public class CPDCourseService : ICPDCourseService
    {

        private readonly JsonServiceClient _service;


        public CPDCourseService(string url)
        {
            _service = new JsonServiceClient(url);

          
            // Headers added to the client here are sent with each later request it makes.
            _service.Headers.Add("X-ApiKey", "YOUR_API_KEY");

        }

        public async Task<List<GetAllCourseByNRICResponse>> GetAllCourseForEncrollByNRIC(string _nric)
        {
           
            try
            {
                var request = new GetCourseByNRICRequest()
                {
                    nric = _nric

                };


                // With no explicit type or path, ServiceStack takes the response type and route
                // from the request DTO.
                return await _service.GetAsync(request);
                

            }
            catch (Exception ex)
            {
                throw;
            }
        }


        public async  Task<ResponseResult> RegisterCourseForAgent(decimal _course_id, string _agent_nric)
        {
            try

            {
                var request = new CourseRegsiterRequest()
                {
                     course_id = _course_id, 
                     nric  = _agent_nric 
                };


                // The generic argument sets the type the response body is decoded into.
                return await _service.PostAsync<ResponseResult>(request);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<CPDCourseDTO> GetCPDCourseByID(decimal _course_id)
        {
           try
            
            {
                var request = new CPDCourseByID()
                {
                   
                    course_id = _course_id
                };


                return await _service.GetAsync(request);
            }



            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<GetTotalFreeCourseAgent> GetTotalFeeAgent(string _nric)
        {
           try
            {

                // Reuses the DTO from the NRIC lookup, but sends it as a POST body instead of a
                // GET.
                var request = new GetCourseByNRICRequest()
                {
                    nric = _nric
                };


                // Unlike the other calls, the path is given explicitly and resolves against the
                // base URL passed to the constructor.
                return await _service.PostAsync<GetTotalFreeCourseAgent>("cpdcourse/fee", request);


            }
            catch (Exception ex)
            {
                throw;
            }
        }


        public async Task<bool> HaveFreeCPDCourse(string agent_nric)
        {

            try
            {

                var request = new HaveFreeCourseRequest()
                {
                    nric = agent_nric
                };


                return await _service.GetAsync(request);


            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }


}
