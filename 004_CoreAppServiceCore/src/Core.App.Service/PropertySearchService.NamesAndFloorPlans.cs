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
            var Result = await _service.GetAsync<List<EstateName>>("estatename");
            return Result;

        }
        public async Task<List<StreetName>> getStreetName(string name)
        {
            var Result = await _service.GetAsync<List<StreetName>>("streetname/" + name);
            return Result;
        }
        public async Task<List<ProjectName>> getProjectName(string name)
        {
            var Result = await _service.GetAsync<List<ProjectName>>("projectname/" + name);
            return Result;
        }
        public async Task<List<ProjectName>> getProjectNameDistrict(string districtcode)
        {
            var Result = await _service.GetAsync<List<ProjectName>>("projectname/" + districtcode);
            return Result;
        }
        public async Task<string> GetPositionFromDeviceAsync(GetPostalFromPosition critial)
        {
            var Result = await _service.PostAsync<string>("getposition", critial);
            return Result;
        }
        public async Task<List<ListStreetName>> getStreetName()
        {
            var Result = await _service.GetAsync<List<ListStreetName>>("streetname");
            return Result;
        }
        public async Task<List<ListProjectName>> getProjectName()
        {
            var Result = await _service.GetAsync<List<ListProjectName>>("projectname");
            return Result;
        }
        public async Task<ListTranningResponse> getTranning(TranningRequest critial)
        {
            var Result = await _service.PostAsync<ListTranningResponse>("tranning", critial);
            return Result;
        }
        public async Task<List<FloorplanType>> getFloorPlanType()
        {
            var Result = await _service.GetAsync<List<FloorplanType>>("projectdirectory/type");
            return Result;
        }
        
        public async Task<ListResponseFloorPlan> FloorPlanList(FloorPlanRequest critial)
        {
            var Result = await _service.PostAsync<ListResponseFloorPlan>("projectdirectory/project",critial );
            return Result;
        }
        public async Task<ListResponseFloorPlan> FloorPlanList(FloorPlanRequest2 critial)
        {
            var Result = await _service.PostAsync<ListResponseFloorPlan>("projectdirectory/project2", critial);
            return Result;
        }
        public async Task<FloorPlanResponse> FloorPlan(int Id)
        {
            var Result = await _service.GetAsync<FloorPlanResponse>("projectdirectory/"+Id);
            return Result;
        }
    }
}
