using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices.CRM
{
    /// <summary>
    /// CRMSynchronizeService
    /// </summary>
    public class CRMSynchronizeService : ICRMSynchronizeService
    {
        private readonly ICRMQueueRepository crmQueueRepository;

        public CRMSynchronizeService(ICRMQueueRepository pCRMQueueRepository)
        {
            crmQueueRepository = pCRMQueueRepository;
        }

        public Task InsertCRMQueueAsync(CRMQueueDTO pQueueItem)
        {
            return crmQueueRepository.InsertAsync(pQueueItem);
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
