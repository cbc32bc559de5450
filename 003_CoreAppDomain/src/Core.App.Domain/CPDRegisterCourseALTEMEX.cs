/*
 * Types for the ALTEMEX course listing and for a registration mail request, which bundles the
 * topic, the agent's contact details and a message, and returns a bool.
 */
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.DataAnnotations;

namespace Core.App.Domain
{
    /// <summary>
    /// Carries no parameters, so every instance is the same request; typed clients receive a list
    /// of CPDCourseDTOC21.
    /// </summary>
    public class RegisterCPDCourseALTEMEX : IReturn<List<CPDCourseDTOC21>>
    {

    }

    public class SendMailRegisterCPDC21 : IReturn<bool>
    {
        public string TopicCourse { get; set; }
        public string AgentName { get; set; }
        public string AgentEmail { get; set; }
        public string AgentMobile { get; set; }
        public string AgentCEANo { get; set; }
        public string MessageMail { get; set; }
    }

    /// <summary>
    /// Inherits every CPDCourseDTO field and adds Duration and TypeCPD as strings.
    /// </summary>
    public class CPDCourseDTOC21 : CPDCourseDTO
    {
        public string Duration { get; set; }
        public string TypeCPD { get; set; }
    }
}
