using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class ModuleDefaulSubModuleService : IModuleDefaulSubModuleService
    {
        public Task<ModuleDefaultSubModuleDTO> GetByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}
