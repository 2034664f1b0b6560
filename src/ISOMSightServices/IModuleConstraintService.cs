/*
 * Manages module access constraints per tenant. It saves edited constraints and reads them by
 * module and zone. It lists the campaigns, countries, plans or users tied to a module for a given
 * constraint type, and can copy one module's setup onto another.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Users;

namespace ISOMSightServices
{
    public interface IModuleConstraintService
    {
        Task SaveModuleConstrainsAsync(EditModularitySubmitDTO pData);

        /// <summary>
        /// Reads constraints for one module within one zone of a tenant.
        /// </summary>
        Task<IEnumerable<ModuleConstraintDTO>> GetByModuleIdAndZoneIdAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId);

        /// <summary>
        /// The four list getters share the key of constraint type, module and tenant, and differ
        /// only in the item type they return.
        /// </summary>
        Task<List<CampaignDTO>> GetCampaignModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId);

        Task<List<CountryDTO>> GetCountryModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId);

        Task<List<PlanDTO>> GetPlanModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId);

        Task<List<User>> GetUserModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId);

        /// <summary>
        /// Copies from the source module to the target module within one tenant and returns a
        /// string result.
        /// </summary>
        Task<string> UseModuleAsTemplateAsync(int pSourceModuleId, int pTargetModuleId, Guid pTenantId);
    }
}
