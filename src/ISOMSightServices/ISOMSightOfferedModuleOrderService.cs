/*
 * Deletes an offered module's order entry within a tenant and reads the tenant's highest order
 * value.
 */
using System;
using System.Threading.Tasks;

namespace ISOMSightServices
{
    public interface ISOMSightOfferedModuleOrderService
    {
        Task DeleteSOMSightOfferedModuleOrdernAsync(Guid pTenantId, int pOfferedModuleId);

        Task<int> GetOrderMaxAsync(Guid pTenantId);
    }
}
