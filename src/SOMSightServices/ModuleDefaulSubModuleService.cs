/*
 * Finds the default sub-module configured for a module within a tenant by passing both keys
 * straight to the repository; the repository decides what comes back when none exists.
 */
using ISOMSightRepositories;
using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class ModuleDefaulSubModuleService : IModuleDefaulSubModuleService
    {
        private readonly IModuleDefaulSubModuleRepository moduleDefaulSubModuleRepository;

        public ModuleDefaulSubModuleService(IModuleDefaulSubModuleRepository pModuleDefaulSubModuleRepository)
        {
            moduleDefaulSubModuleRepository = pModuleDefaulSubModuleRepository;
        }

        public Task<ModuleDefaultSubModuleDTO> GetByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            return moduleDefaulSubModuleRepository.GetAsync(pModuleId, pTenantId);
        }
    }
}
