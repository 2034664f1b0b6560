using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// ModuleService
    /// </summary>
    public class ModuleService : IModuleService
    {
        public ModuleDTO Get(int pModuleId)
        {
            throw new NotImplementedException();
        }

        public ModuleDTO GetByAssessmentId(int pAssessmentTypeId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<ModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<string> UpdateModuleOrderAsync(SortInformationDTO pSortInformation)
        {
            throw new NotImplementedException();
        }

        public void EditModule(ModuleDTO pModule)
        {
            throw new NotImplementedException();
        }
    }
}
