using ServiceStack;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.App.Domain;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        public async Task<List<CPDCourseDTOC21>> GetListCPDCourseALTEMEX()
        {
            return await _service.GetAsync(new RegisterCPDCourseALTEMEX());
        }

        public async Task<MIHModuleDisableDTO> GetModuleMIH()
        {
            return await Task.Run(() => { return AppInit.GetModuleMIH(); });
        }
    }
}
