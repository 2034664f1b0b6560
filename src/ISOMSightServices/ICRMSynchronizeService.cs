/*
 * Manages the CRM queue: adding items, listing all of them, and updating one item's state by id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ICRMSynchronizeService
    {
        Task InsertCRMQueueAsync(CRMQueueDTO pQueueItem);

        /// <summary>
        /// Takes only an id, so the target state is decided by the implementation.
        /// </summary>
        Task updateStateCRMQueueAsync(int pId);

        Task<IEnumerable<CRMQueueDTO>> GetAllCRMQueueAsync();
    }
}
