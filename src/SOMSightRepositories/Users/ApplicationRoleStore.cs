/*
 * Backs the ASP.NET Identity role manager with Dapper queries on NS_TblRole. Roles are keyed by
 * Guid and store only Id and Name.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using Microsoft.AspNet.Identity;
using SOMSightModels.Users;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Users
{
    /// <summary>
    /// The roles of NS_TblRole
    /// </summary>
    public class ApplicationRoleStore : BaseRepository, IRoleStore<Role, Guid>
    {
        public ApplicationRoleStore(DbContext pContext) : base(pContext)
        {
        }

        public Task CreateAsync(Role pRole)
        {
            // A caller-supplied id is kept; an empty one is given a new Guid before the insert.
            if (pRole.Id == Guid.Empty)
                pRole.Id = Guid.NewGuid();

            return Connection.ExecuteAsync("insert into NS_TblRole (Id, Name) values (@Id, @Name)", pRole);
        }

        public Task UpdateAsync(Role pRole)
        {
            return Connection.ExecuteAsync("update NS_TblRole set Name = @Name where Id = @Id", pRole);
        }

        public Task DeleteAsync(Role pRole)
        {
            // Only the Id is sent, so the row is deleted by id whatever its Name is.
            return Connection.ExecuteAsync("delete from NS_TblRole where Id = @Id", new { pRole.Id });
        }

        public Task<Role> FindByIdAsync(Guid pRoleId)
        {
            return Connection.QueryFirstOrDefaultAsync<Role>("select Id, Name from NS_TblRole where Id = @pRoleId", new { pRoleId });
        }

        public Task<Role> FindByNameAsync(string pRoleName)
        {
            // Exact match on Name; null when no role has that name.
            return Connection.QueryFirstOrDefaultAsync<Role>("select Id, Name from NS_TblRole where Name = @pRoleName", new { pRoleName });
        }
    }
}
