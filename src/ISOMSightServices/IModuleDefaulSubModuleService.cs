/*
 * Reads a module's default submodule for a given tenant.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface IModuleDefaulSubModuleService
    {
        Task<ModuleDefaultSubModuleDTO> GetByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId);
    }
}
