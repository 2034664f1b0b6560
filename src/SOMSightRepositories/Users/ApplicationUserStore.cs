/*
 * Backs the ASP.NET Identity user manager with Dapper on NS_TblUser. Create and update write the
 * row. The password and role methods only change the User object in memory, so their effect is
 * saved by the next CreateAsync or UpdateAsync. Each user has at most one role, held in RoleId and
 * resolved by name against NS_TblRole.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.AspNet.Identity;
using SOMSightModels.Users;
using SOMSightRepositories.Common;

namespace SOMSightRepositories.Users
{
    /// <summary>
    /// The users of NS_TblUser for the user manager: one role a user (RoleId)
    /// </summary>
    public class ApplicationUserStore : BaseRepository, IUserPasswordStore<User, Guid>, IUserRoleStore<User, Guid>, IUserEmailStore<User, Guid>
    {
        /// <summary>
        /// Shared by the insert and the three finds, so a found User carries the same columns that
        /// create writes.
        /// </summary>
        private const string COLUMNS = "Id, UserName, Email, PasswordHash, TenantId, RoleId, CompanyName";

        public ApplicationUserStore(DbContext pContext) : base(pContext)
        {
        }

        public Task CreateAsync(User pUser)
        {
            // An empty id is replaced with a new Guid; any other id is kept.
            if (pUser.Id == Guid.Empty)
                pUser.Id = Guid.NewGuid();

            return Connection.ExecuteAsync("insert into NS_TblUser (" + COLUMNS + ", CreatedDate) values (@Id, @UserName, @Email, @PasswordHash, @TenantId, @RoleId, @CompanyName, now())", pUser);
        }

        public Task UpdateAsync(User pUser)
        {
            // An update never changes TenantId or CreatedDate.
            return Connection.ExecuteAsync("update NS_TblUser set UserName = @UserName, Email = @Email, PasswordHash = @PasswordHash, RoleId = @RoleId, CompanyName = @CompanyName where Id = @Id", pUser);
        }

        public Task DeleteAsync(User pUser)
        {
            return Connection.ExecuteAsync("delete from NS_TblUser where Id = @Id", new { pUser.Id });
        }

        public Task<User> FindByIdAsync(Guid pUserId)
        {
            return Connection.QueryFirstOrDefaultAsync<User>("select " + COLUMNS + " from NS_TblUser where Id = @pUserId", new { pUserId });
        }

        public Task<User> FindByNameAsync(string pUserName)
        {
            return Connection.QueryFirstOrDefaultAsync<User>("select " + COLUMNS + " from NS_TblUser where UserName = @pUserName", new { pUserName });
        }

        public Task<User> FindByEmailAsync(string pEmail)
        {
            // Both sides are lower-cased, so the match ignores case.
            return Connection.QueryFirstOrDefaultAsync<User>("select " + COLUMNS + " from NS_TblUser where lower(Email) = lower(@pEmail)", new { pEmail });
        }

        public Task SetPasswordHashAsync(User pUser, string pPasswordHash)
        {
            // Sets the hash on the object only; nothing is written until the user is saved.
            pUser.PasswordHash = pPasswordHash;
            return Task.FromResult(0);
        }

        public Task<string> GetPasswordHashAsync(User pUser)
        {
            return Task.FromResult(pUser.PasswordHash);
        }

        public async Task AddToRoleAsync(User pUser, string pRoleName)
        {
            // Looks up the role by exact name and replaces any current role. QueryFirstAsync
            // throws when no role has that name. The new RoleId is stored when the user is saved.
            pUser.RoleId = await Connection.QueryFirstAsync<Guid>("select Id from NS_TblRole where Name = @pRoleName", new { pRoleName });
        }

        public Task RemoveFromRoleAsync(User pUser, string pRoleName)
        {
            // Clears the single role, whatever pRoleName is.
            pUser.RoleId = null;
            return Task.FromResult(0);
        }

        public async Task<IList<string>> GetRolesAsync(User pUser)
        {
            // Returns at most one name. A null RoleId matches no row, so the list comes back
            // empty.
            return (await Connection.QueryAsync<string>("select Name from NS_TblRole where Id = @RoleId", new { pUser.RoleId })).ToList();
        }

        public async Task<bool> IsInRoleAsync(User pUser, string pRoleName)
        {
            // Case-sensitive comparison against that list.
            return (await GetRolesAsync(pUser)).Contains(pRoleName);
        }
    }
}
