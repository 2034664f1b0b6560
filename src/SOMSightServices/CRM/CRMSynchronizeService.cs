using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices.CRM
{
    /// <summary>
    /// CRMSynchronizeService: the queue of the activities to send to the CRM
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
            return crmQueueRepository.SetDoneAsync(pId);
        }

        /// <summary>
        /// The entries not sent yet, oldest first
        /// </summary>
        public Task<IEnumerable<CRMQueueDTO>> GetAllCRMQueueAsync()
        {
            return crmQueueRepository.GetPendingAsync();
        }
    }
}
