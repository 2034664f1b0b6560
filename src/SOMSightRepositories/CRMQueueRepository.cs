/*
 * Keeps a queue of CRM activities in NS_TblCRMQueue, where a State of false means pending. Callers
 * insert items, read the pending ones and mark each one done by id, which drops it from later
 * pending reads.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// CRMQueueRepository: NS_TblCRMQueue
    /// </summary>
    public class CRMQueueRepository : BaseRepository, ICRMQueueRepository
    {
        public CRMQueueRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task InsertAsync(CRMQueueDTO pQueueItem)
        {
            // State is taken from the item, so an item inserted with true never shows as pending.
            return Connection.ExecuteAsync("insert into NS_TblCRMQueue (UserId, TypeActivity, State, EnqueueDate, Value, Value2) values (@UserId, @TypeActivity, @State, @EnqueueDate, @Value, @Value2)", pQueueItem);
        }

        public Task<IEnumerable<CRMQueueDTO>> GetPendingAsync()
        {
            // Oldest first; Id breaks ties between items enqueued at the same moment.
            return Connection.QueryAsync<CRMQueueDTO>("select Id, UserId, TypeActivity, State, EnqueueDate, Value, Value2 from NS_TblCRMQueue where not State order by EnqueueDate, Id");
        }

        public Task SetDoneAsync(int pId)
        {
            return Connection.ExecuteAsync("update NS_TblCRMQueue set State = true where Id = @pId", new { pId });
        }
    }
}
