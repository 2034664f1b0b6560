using System.Data;
using System.Data.Entity;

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
    }
}
