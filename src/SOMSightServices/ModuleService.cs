/*
 * A thin layer over the module repository. It reads modules by id, by assessment type or for a
 * tenant, saves a new module order and updates a module's text identifiers. Only the order update
 * adds logic of its own.
 */
using ISOMSightRepositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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
            return moduleRepository.Get(pModuleId);
        }

        public ModuleDTO GetByAssessmentId(int pAssessmentTypeId)
        {
            return moduleRepository.GetByAssessmentId(pAssessmentTypeId);
        }

        public Task<IEnumerable<ModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            return moduleRepository.GetAllByTenantIdAsync(pTenantId);
        }

        public async Task<string> UpdateModuleOrderAsync(SortInformationDTO pSortInformation)
        {
            // A null ModuleOrderList becomes an empty array, so the repository never receives
            // null. The result is always an empty string; errors arrive as exceptions.
            await moduleRepository.UpdateOrderAsync(pSortInformation.TenantId, pSortInformation.ModuleOrderList ?? new ModuleOrderDTO[0]);
            return string.Empty;
        }

        public void EditModule(ModuleDTO pModule)
        {
            moduleRepository.UpdateTextIdents(pModule);
        }
    }
}
