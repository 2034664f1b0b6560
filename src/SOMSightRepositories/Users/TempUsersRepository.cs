/*
 * Creates a temporary user row for a tenant in NS_TblTempUser and returns its id.
 */
using System;
using System.Data.Entity;
using Dapper;
using ISOMSightRepositories.Users;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Users
{
    public class TempUsersRepository : BaseRepository, ITempUsersRepository
    {
        public TempUsersRepository(DbContext pContext) : base(pContext)
        {
        }

        public Guid Create(Guid pTenantId)
        {
            // The id is generated here and read back through returning Id.
            return Connection.ExecuteScalar<Guid>("insert into NS_TblTempUser (Id, TenantId) values (@pId, @pTenantId) returning Id", new { pId = Guid.NewGuid(), pTenantId });
        }
    }
}
