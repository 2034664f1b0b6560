using System;
using System.Threading.Tasks;

namespace ISOMSightServices
{
    /// <summary>
    /// ISOMSightOfferedModuleOrderService
    /// </summary>
    public interface ISOMSightOfferedModuleOrderService
    {
        Task DeleteSOMSightOfferedModuleOrdernAsync(Guid pTenantId, int pOfferedModuleId);

        Task<int> GetOrderMaxAsync(Guid pTenantId);
    }
}
