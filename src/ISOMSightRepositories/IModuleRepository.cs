using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleRepository: the modules (NS_tblModule) in a tenant's order (NS_tblModuleOrder)
    /// </summary>
    public interface IModuleRepository
    {
        ModuleDTO Get(int pModuleId);

        Task<IEnumerable<ModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId);

        /// <summary>
        /// Stores the tenant's order of the modules
        /// </summary>
        Task UpdateOrderAsync(Guid pTenantId, IEnumerable<ModuleOrderDTO> pOrders);

        ModuleDTO GetByAssessmentId(int pAssessmentTypeId);

        void UpdateTextIdents(ModuleDTO pModule);
    }
}
