using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISubModuleConstraintRepository: which sub-module of a module a user, campaign, country or plan opens
    /// </summary>
    public interface ISubModuleConstraintRepository
    {
        Task<IEnumerable<SubModuleConstraintDTO>> GetAsync(int pModuleId, int pZoneId, Guid pTenantId);

        /// <summary>
        /// Replaces the module's sub-module constraints of the tenant
        /// </summary>
        Task SaveAsync(int pModuleId, Guid pTenantId, IEnumerable<SubModuleConstraintDTO> pConstraints);
    }
}
