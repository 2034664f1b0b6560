using System;
using ISOMSightRepositories;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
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
            return moduleRepository.GetByAssessmentId(pAssessmentTypeId);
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
            moduleRepository.UpdateTextIdents(pModule);
        }
    }
}
