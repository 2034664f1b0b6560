using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ICRMQueueRepository: the activities waiting to be sent to the CRM
    /// </summary>
    public interface ICRMQueueRepository
    {
        Task InsertAsync(CRMQueueDTO pQueueItem);
    }
}
