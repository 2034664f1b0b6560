using System;
using System.Data;
using System.Data.Entity;
using System.Threading.Tasks;

namespace SOMSightRepositories.Common
{
    /// <summary>
    /// Base of the repositories: the connection of the request's context, used with Dapper
    /// </summary>
    public abstract class BaseRepository
    {
        protected readonly DbContext context;

        protected BaseRepository(DbContext pContext)
        {
            context = pContext;
        }

        protected IDbConnection Connection => context.Database.Connection;

        /// <summary>
        /// Runs pWork in a transaction of the connection, committed when it ends without an exception
        /// </summary>
        protected async Task InTransactionAsync(Func<IDbTransaction, Task> pWork)
        {
            if (Connection.State != ConnectionState.Open)
                Connection.Open();
            using (var _transaction = Connection.BeginTransaction())
            {
                await pWork(_transaction);
                _transaction.Commit();
            }
        }
    }
}
