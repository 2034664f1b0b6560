using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightPlanModularityRepository: the value of each offered module on each plan of a tenant
    /// </summary>
    public interface ISOMSightPlanModularityRepository
    {
        /// <summary>
        /// The tenant's values (of one plan when given) with their offered module and its module
        /// </summary>
        Task<IEnumerable<SOMSightPlanModularityDTO>> GetAllAsync(Guid pTenantId, int? pSOMSightPlanId);

        Task DeleteAsync(Guid pTenantId, int? pOfferedModuleId);

        Task InsertAsync(IEnumerable<SOMSightPlanModularityDTO> pPlanModularity);
    }
}
