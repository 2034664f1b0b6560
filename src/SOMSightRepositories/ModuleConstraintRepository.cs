/*
 * Keeps each tenant's allow and deny rules for every module and zone. It also lists the plans,
 * countries, campaigns and company users whose ids the rules' Value refers to. Saving and copying
 * replace a module's rules for the tenant wholesale: the existing rows are deleted, then the new
 * ones are inserted, inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.Users;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleConstraintRepository: NS_tblModuleConstraint (Value is a user, campaign, country or plan id) and the items of each zone
    /// </summary>
    public class ModuleConstraintRepository : BaseRepository, IModuleConstraintRepository
    {
        public ModuleConstraintRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<ModuleConstraintDTO>> GetAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            // Ordering by Id returns the rules in the order SaveAsync inserted them.
            return Connection.QueryAsync<ModuleConstraintDTO>("select ZoneId, IsAllowed, Value from NS_tblModuleConstraint where ModuleId = @pModuleId and ZoneId = @pZoneId and TenantId = @pTenantId order by Id", new { pModuleId, pZoneId, pTenantId });
        }

        public Task SaveAsync(int pModuleId, Guid pTenantId, IEnumerable<ModuleConstraintDTO> pConstraints)
        {
            // Each command gets the transaction x, so the delete and all the inserts run as one
            // unit. The delete covers every zone of the module for this tenant, so pConstraints
            // must hold the rules of all zones; an empty list leaves the module with no rules.
            return InTransactionAsync(async x =>
            {
                await Connection.ExecuteAsync("delete from NS_tblModuleConstraint where ModuleId = @pModuleId and TenantId = @pTenantId", new { pModuleId, pTenantId }, x);
                foreach (var _constraint in pConstraints)
                    await Connection.ExecuteAsync("insert into NS_tblModuleConstraint (ModuleId, ZoneId, TenantId, Value, IsAllowed) values (@pModuleId, @ZoneId, @pTenantId, @Value, @IsAllowed)", new { pModuleId, pTenantId, _constraint.ZoneId, _constraint.Value, _constraint.IsAllowed }, x);
            });
        }

        public Task CopyAsync(int pSourceModuleId, int pTargetModuleId, Guid pTenantId)
        {
            // Without this check, the delete below would remove the source rows before they are
            // copied, leaving the module with no rules.
            if (pSourceModuleId == pTargetModuleId)
                return Task.CompletedTask; // a module copied onto itself keeps its rules
            var _args = new { pSourceModuleId, pTargetModuleId, pTenantId };
            return InTransactionAsync(async x =>
            {
                await Connection.ExecuteAsync("delete from NS_tblModuleConstraint where ModuleId = @pTargetModuleId and TenantId = @pTenantId", _args, x);
                // Rows are read from the source module of the same tenant, so the copied TenantId
                // equals pTenantId.
                await Connection.ExecuteAsync("insert into NS_tblModuleConstraint (ModuleId, ZoneId, TenantId, Value, IsAllowed) select @pTargetModuleId, ZoneId, TenantId, Value, IsAllowed from NS_tblModuleConstraint where ModuleId = @pSourceModuleId and TenantId = @pTenantId", _args, x);
            });
        }

        public Task<IEnumerable<PlanDTO>> GetPlansAsync(Guid pTenantId)
        {
            // Plans come in DisplayOrder, with Id breaking ties.
            return Connection.QueryAsync<PlanDTO>("select Id, PlanName from NS_TblSOMSightPlan where TenantId = @pTenantId order by DisplayOrder, Id", new { pTenantId });
        }

        public Task<IEnumerable<CountryDTO>> GetCountriesAsync()
        {
            return Connection.QueryAsync<CountryDTO>("select Id, CountryName from NS_TblCountry order by CountryName");
        }

        public Task<IEnumerable<CampaignDTO>> GetCampaignsAsync(Guid pTenantId)
        {
            return Connection.QueryAsync<CampaignDTO>("select Id, Name from NS_TblCampaign where TenantId = @pTenantId order by Name", new { pTenantId });
        }

        public Task<IEnumerable<User>> GetUsersAsync(Guid pTenantId)
        {
            // Only users whose role is named Company are listed.
            return Connection.QueryAsync<User>("select u.Id, u.UserName, u.Email, u.TenantId, u.RoleId, u.CompanyName from NS_TblUser u join NS_TblRole r on r.Id = u.RoleId where u.TenantId = @pTenantId and r.Name = 'Company' order by u.Email", new { pTenantId });
        }
    }
}
