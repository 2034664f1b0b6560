using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices.CRM
{
    /// <summary>
    /// CRMSynchronizeService
    /// </summary>
    public class CRMSynchronizeService : ICRMSynchronizeService
    {
        public Task InsertCRMQueueAsync(CRMQueueDTO pQueueItem)
        {
            throw new NotImplementedException();
        }

        public Task updateStateCRMQueueAsync(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<CRMQueueDTO>> GetAllCRMQueueAsync()
        {
            throw new NotImplementedException();
        }
    }
}
