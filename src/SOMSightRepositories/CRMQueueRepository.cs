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
            return Connection.ExecuteAsync("insert into NS_TblCRMQueue (UserId, TypeActivity, State, EnqueueDate, Value, Value2) values (@UserId, @TypeActivity, @State, @EnqueueDate, @Value, @Value2)", pQueueItem);
        }
    }
}
