using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class SubModuleService : ISubModuleService
    {
        public Task<bool> ExistSubmodulesAsync(int pModuleId)
        {
            throw new NotImplementedException();
        }

        public Task<List<ModuleDTO>> GetAllSubmodulesAsync(IEnumerable<ModuleDTO> pModules)
        {
            throw new NotImplementedException();
        }

        public Task<List<SubModuleDTO>> GetSubmodulesByModuleIdAsync(int pModuleId)
        {
            throw new NotImplementedException();
        }
    }
}
