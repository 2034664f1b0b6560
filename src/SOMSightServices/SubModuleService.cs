/*
 * Reads a module's sub-modules from the sub-module repository, either as a list or as a yes-or-no
 * existence check built on the same query. GetAllSubmodulesAsync doesn't touch the repository: it
 * copies the given modules into a new list and wraps that list in a completed task.
 */
using ISOMSightRepositories;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class SubModuleService : ISubModuleService
    {
        private readonly ISubModuleRepository subModuleRepository;

        public SubModuleService(ISubModuleRepository pSubModuleRepository)
        {
            subModuleRepository = pSubModuleRepository;
        }

        public async Task<bool> ExistSubmodulesAsync(int pModuleId)
        {
            // Loads all of the module's sub-modules and then checks for any, so the check costs as
            // much as the full read.
            return (await subModuleRepository.GetByModuleIdAsync(pModuleId)).Any();
        }

        public Task<List<ModuleDTO>> GetAllSubmodulesAsync(IEnumerable<ModuleDTO> pModules)
        {
            return Task.FromResult(pModules.ToList());
        }

        public async Task<List<SubModuleDTO>> GetSubmodulesByModuleIdAsync(int pModuleId)
        {
            return (await subModuleRepository.GetByModuleIdAsync(pModuleId)).ToList();
        }
    }
}
