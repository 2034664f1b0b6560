using System;
using ISOMSightRepositories;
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
        private readonly IModuleRepository moduleRepository;

        public ModuleService(IModuleRepository pModuleRepository)
        {
            moduleRepository = pModuleRepository;
        }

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
            return moduleRepository.GetAllAsync();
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
