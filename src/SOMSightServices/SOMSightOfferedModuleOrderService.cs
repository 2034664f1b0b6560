using System;
using System.Threading.Tasks;
using ISOMSightServices;

namespace SOMSightServices
{
    public class SOMSightOfferedModuleOrderService : ISOMSightOfferedModuleOrderService
    {
        public Task DeleteSOMSightOfferedModuleOrdernAsync(Guid pTenantId, int pOfferedModuleId)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetOrderMaxAsync(Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}
