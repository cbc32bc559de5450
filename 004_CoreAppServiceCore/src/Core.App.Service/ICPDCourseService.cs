using ServiceStack;
using ServiceStack.Text;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.App.Domain;

namespace Core.App.Service
{
    /// <summary>
    /// Course ids are decimal throughout, so an id returned by GetCPDCourseByID can be passed
    /// straight to RegisterCourseForAgent.
    /// </summary>
    public interface ICPDCourseService
    {
        /// <summary>
        /// Booking list by filter NRIC
        /// </summary>
        Task<List<GetAllCourseByNRICResponse>> GetAllCourseForEncrollByNRIC(string nric);


        Task<ResponseResult> RegisterCourseForAgent(decimal _course_id, string _agent_nric);

        Task<CPDCourseDTO> GetCPDCourseByID(decimal _course_id);


        /// <summary>
        /// Is agent have any cpd course attend ?
        /// </summary>
        Task<GetTotalFreeCourseAgent> GetTotalFeeAgent(string _nric);

        /// <summary>
        /// is agent have any free cpd course
        /// </summary>
        /// <param name="agent_nric">Agent NRIC</param>
        /// <returns>True False</returns>
        Task<bool> HaveFreeCPDCourse(string agent_nric);
    }
}
