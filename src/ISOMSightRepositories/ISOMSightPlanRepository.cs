using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightPlanRepository: the plans of a tenant
    /// </summary>
    public interface ISOMSightPlanRepository
    {
        Task<IEnumerable<SOMSightPlanDTO>> GetAllByTenantIdAsync(Guid pTenantId);

        /// <summary>
        /// Stores which plans are starred and highest
        /// </summary>
        Task UpdateFlagsAsync(IEnumerable<SOMSightPlanDTO> pPlans, Guid pTenantId);
    }
}
