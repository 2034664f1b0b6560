/*
 * Reads and replaces the sub-module constraints of one module for a tenant. A read returns a
 * single zone. A save replaces every zone of the module at once by deleting and then reinserting
 * the rows inside one transaction from BaseRepository.
 */
using System;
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
    /// SubModuleConstraintRepository: NS_tblSubmoduleConstraint (Value is a user, campaign, country or plan id)
    /// </summary>
    public class SubModuleConstraintRepository : BaseRepository, ISubModuleConstraintRepository
    {
        public SubModuleConstraintRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SubModuleConstraintDTO>> GetAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            // Rows come back in insertion order (by Id).
            return Connection.QueryAsync<SubModuleConstraintDTO>("select ZoneId, SubModuleId, Value from NS_tblSubmoduleConstraint where ModuleId = @pModuleId and ZoneId = @pZoneId and TenantId = @pTenantId order by Id", new { pModuleId, pZoneId, pTenantId });
        }

        public Task SaveAsync(int pModuleId, Guid pTenantId, IEnumerable<SubModuleConstraintDTO> pConstraints)
        {
            return InTransactionAsync(async x =>
            {
                // Deleting first makes the saved list the full set, so an empty list clears every
                // constraint of the module for the tenant.
                await Connection.ExecuteAsync("delete from NS_tblSubmoduleConstraint where ModuleId = @pModuleId and TenantId = @pTenantId", new { pModuleId, pTenantId }, x);
                // ModuleId and TenantId come from the method's arguments, not from each
                // constraint.
                foreach (var _constraint in pConstraints)
                    await Connection.ExecuteAsync("insert into NS_tblSubmoduleConstraint (ModuleId, SubModuleId, ZoneId, TenantId, Value) values (@pModuleId, @SubModuleId, @ZoneId, @pTenantId, @Value)", new { pModuleId, pTenantId, _constraint.SubModuleId, _constraint.ZoneId, _constraint.Value }, x);
            });
        }
    }
}
