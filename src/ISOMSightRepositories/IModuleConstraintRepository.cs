using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Users;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleConstraintRepository: who may see a module, by zone, and the items of each zone
    /// </summary>
    public interface IModuleConstraintRepository
    {
        Task<IEnumerable<ModuleConstraintDTO>> GetAsync(int pModuleId, int pZoneId, Guid pTenantId);

        /// <summary>
        /// Replaces the module's constraints of the tenant
        /// </summary>
        Task SaveAsync(int pModuleId, Guid pTenantId, IEnumerable<ModuleConstraintDTO> pConstraints);

        /// <summary>
        /// Replaces the target module's constraints of the tenant by a copy of the source module's
        /// </summary>
        Task CopyAsync(int pSourceModuleId, int pTargetModuleId, Guid pTenantId);

        Task<IEnumerable<PlanDTO>> GetPlansAsync(Guid pTenantId);

        Task<IEnumerable<CountryDTO>> GetCountriesAsync();

        Task<IEnumerable<CampaignDTO>> GetCampaignsAsync(Guid pTenantId);

        /// <summary>
        /// The company users of the tenant
        /// </summary>
        Task<IEnumerable<User>> GetUsersAsync(Guid pTenantId);
    }
}
