using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightPlanRepository
    /// </summary>
    public interface ISOMSightPlanRepository
    {
        Task<IEnumerable<SOMSightPlanDTO>> GetAllByTenantIdAsync(Guid pTenantId);
    }
}
