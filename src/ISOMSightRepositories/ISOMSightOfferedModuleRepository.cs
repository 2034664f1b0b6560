using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightOfferedModuleRepository: the modules a tenant's plans offer
    /// </summary>
    public interface ISOMSightOfferedModuleRepository
    {
        /// <summary>
        /// The system modules and the tenant's own, with the module each refers to, in the tenant's order
        /// </summary>
        Task<IEnumerable<SOMSightOfferedModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId);

        /// <summary>
        /// Adds the tenant's module at pOrder with a visible value on each plan
        /// </summary>
        Task InsertAsync(SOMSightOfferedModuleDTO pOfferedModule, int pOrder, List<int> pPlanIds);

        Task UpdateNamesAsync(IEnumerable<SOMSightOfferedModuleDTO> pOfferedModules, Guid pTenantId);

        Task DeleteAsync(int pOfferedModuleId);

        IEnumerable<SOMSightOfferedModuleDTO> GetByModule(int pModuleId);

        void UpdateNameTextIdent(SOMSightOfferedModuleDTO pOfferedModule);
    }
}
