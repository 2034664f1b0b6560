using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightOfferedModuleOrderRepository: a tenant's order of the offered modules
    /// </summary>
    public interface ISOMSightOfferedModuleOrderRepository
    {
        Task<int> GetOrderMaxAsync(Guid pTenantId);

        Task DeleteAsync(Guid pTenantId, int pOfferedModuleId);

        Task UpdateOrderAsync(Guid pTenantId, IEnumerable<SOMSightOfferedModuleOrderDTO> pOrders);
    }
}
