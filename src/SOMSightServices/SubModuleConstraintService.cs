using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Users;

namespace SOMSightServices
{
    public class SubModuleConstraintService : ISubModuleConstraintService
    {
        public Task SaveSubModuleConstrainsAsync(EditSubModularitySubmitDTO pData)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<SubModuleConstraintDTO>> GetByModuleIdAndZoneIdAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<CampaignDTO>> GetAvailableCampaignSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<CountryDTO>> GetAvailableCountrySubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<PlanDTO>> GetAvailablePlanSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<SubModuleItemDTO>> GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<List<User>> GetAvailableUserSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}
