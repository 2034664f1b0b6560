/*
 * Manages submodule access constraints per tenant. It saves edited constraints and reads them by
 * module and zone. It lists the campaigns, countries, plans and users available to a module, and
 * returns submodule data per zone.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Users;

namespace ISOMSightServices
{
    public interface ISubModuleConstraintService
    {
        /// <summary>
        /// Takes a submit DTO, the submodule counterpart of EditModularitySubmitDTO.
        /// </summary>
        Task SaveSubModuleConstrainsAsync(EditSubModularitySubmitDTO pData);

        Task<IEnumerable<SubModuleConstraintDTO>> GetByModuleIdAndZoneIdAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId);

        /// <summary>
        /// Unlike the module-level getters, these take no constraint type; each is keyed only by
        /// module and tenant.
        /// </summary>
        Task<List<CampaignDTO>> GetAvailableCampaignSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId);

        Task<List<CountryDTO>> GetAvailableCountrySubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId);

        Task<List<PlanDTO>> GetAvailablePlanSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId);

        /// <summary>
        /// Adds the zone to the module and tenant keys.
        /// </summary>
        Task<List<SubModuleItemDTO>> GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId);

        Task<List<User>> GetAvailableUserSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId);
    }
}
