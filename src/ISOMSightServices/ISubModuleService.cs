/*
 * Declares awaitable submodule reads: an existence check and a SubModuleDTO list for one int
 * module id, and a set of ModuleDTO turned into a list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ISubModuleService
    {
        Task<bool> ExistSubmodulesAsync(int pModuleId);

        Task<List<ModuleDTO>> GetAllSubmodulesAsync(IEnumerable<ModuleDTO> pModules);

        Task<List<SubModuleDTO>> GetSubmodulesByModuleIdAsync(int pModuleId);
    }
}
