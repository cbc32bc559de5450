/*
 * Wraps calls to a remote service for estate, street and project name lookups, position queries,
 * tranning data and project-directory floor plans. Each method forwards to the shared `_service`
 * client with a route string and returns the reply deserialized as the requested type. Lookups use
 * GET with any key appended to the route, while criteria objects are sent with POST.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ServiceStack;
using Core.App.Domain;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        public async Task<List<EstateName>> getEstateName()
        {
            return await _service.GetAsync<List<EstateName>>("estatename");

        }
        /// <summary>
        /// The name is appended unencoded, so a null name produces the bare "streetname/" route.
        /// </summary>
        public async Task<List<StreetName>> getStreetName(string name)
        {
            return await _service.GetAsync<List<StreetName>>("streetname/" + name);
        }
        public async Task<List<ProjectName>> getProjectName(string name)
        {
            return await _service.GetAsync<List<ProjectName>>("projectname/" + name);
        }
        public async Task<List<ProjectName>> getProjectNameDistrict(string districtcode)
        {
            return await _service.GetAsync<List<ProjectName>>("projectname/" + districtcode);
        }
        /// <summary>
        /// The criteria object becomes the POST body, and the reply is read back as a plain string.
        /// </summary>
        public async Task<string> GetPositionFromDeviceAsync(GetPostalFromPosition critial)
        {
            return await _service.PostAsync<string>("getposition", critial);
        }
        /// <summary>
        /// The route without a key returns `ListStreetName` items rather than the `StreetName`
        /// items of the keyed overload.
        /// </summary>
        public async Task<List<ListStreetName>> getStreetName()
        {
            return await _service.GetAsync<List<ListStreetName>>("streetname");
        }
        public async Task<List<ListProjectName>> getProjectName()
        {
            return await _service.GetAsync<List<ListProjectName>>("projectname");
        }
        public async Task<ListTranningResponse> getTranning(TranningRequest critial)
        {
            return await _service.PostAsync<ListTranningResponse>("tranning", critial);
        }
        public async Task<List<FloorplanType>> getFloorPlanType()
        {
            return await _service.GetAsync<List<FloorplanType>>("projectdirectory/type");
        }
        
        public async Task<ListResponseFloorPlan> FloorPlanList(FloorPlanRequest critial)
        {
            return await _service.PostAsync<ListResponseFloorPlan>("projectdirectory/project",critial );
        }
        /// <summary>
        /// The compile-time argument type picks the overload, and a `FloorPlanRequest2` goes to
        /// "project2"; both overloads return `ListResponseFloorPlan`.
        /// </summary>
        public async Task<ListResponseFloorPlan> FloorPlanList(FloorPlanRequest2 critial)
        {
            return await _service.PostAsync<ListResponseFloorPlan>("projectdirectory/project2", critial);
        }
        public async Task<FloorPlanResponse> FloorPlan(int Id)
        {
            // The integer is formatted into the path, so an Id of 42 requests
            // "projectdirectory/42".
            return await _service.GetAsync<FloorPlanResponse>("projectdirectory/"+Id);
        }
    }
}
