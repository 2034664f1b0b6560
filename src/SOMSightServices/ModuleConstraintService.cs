using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Users;

namespace SOMSightServices
{
    public class ModuleConstraintService : IModuleConstraintService
    {
        public Task SaveModuleConstrainsAsync(EditModularitySubmitDTO pData)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<ModuleConstraintDTO>> GetByModuleIdAndZoneIdAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<CampaignDTO>> GetCampaignModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<CountryDTO>> GetCountryModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<PlanDTO>> GetPlanModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<User>> GetUserModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<string> UseModuleAsTemplateAsync(int pSourceModuleId, int pTargetModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}
