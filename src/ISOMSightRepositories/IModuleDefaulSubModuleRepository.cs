using System;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleDefaulSubModuleRepository: a tenant's default sub-module of a module
    /// </summary>
    public interface IModuleDefaulSubModuleRepository
    {
        Task<ModuleDefaultSubModuleDTO> GetAsync(int pModuleId, Guid pTenantId);

        Task SaveAsync(int pModuleId, Guid pTenantId, int pDefaultSubModuleId);
    }
}
