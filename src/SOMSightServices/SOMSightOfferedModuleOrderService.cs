/*
 * Passes two tenant-scoped operations on offered-module ordering to the order repository: removing
 * one module's order entry and reading the tenant's highest order value. Both methods return the
 * repository task without awaiting it, so a failure surfaces only when the caller awaits.
 */
using ISOMSightRepositories;
using System;
using System.Threading.Tasks;
using ISOMSightServices;

namespace SOMSightServices
{
    public class SOMSightOfferedModuleOrderService : ISOMSightOfferedModuleOrderService
    {
        private readonly ISOMSightOfferedModuleOrderRepository offeredModuleOrderRepository;

        public SOMSightOfferedModuleOrderService(ISOMSightOfferedModuleOrderRepository pOfferedModuleOrderRepository)
        {
            offeredModuleOrderRepository = pOfferedModuleOrderRepository;
        }

        public Task DeleteSOMSightOfferedModuleOrdernAsync(Guid pTenantId, int pOfferedModuleId)
        {
            return offeredModuleOrderRepository.DeleteAsync(pTenantId, pOfferedModuleId);
        }

        public Task<int> GetOrderMaxAsync(Guid pTenantId)
        {
            return offeredModuleOrderRepository.GetOrderMaxAsync(pTenantId);
        }
    }
}
