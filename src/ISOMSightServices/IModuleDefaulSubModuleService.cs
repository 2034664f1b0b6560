using System;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    /// <summary>
    /// IModuleDefaulSubModuleService
    /// </summary>
    public interface IModuleDefaulSubModuleService
    {
        Task<ModuleDefaultSubModuleDTO> GetByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId);
    }
}
