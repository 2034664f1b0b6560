/*
 * Lists the modules a tenant can offer, meaning system modules with a null TenantId plus the
 * tenant's own, sorted by the tenant's saved order or else by Id. It creates a module together
 * with its order row and its plan links, renames modules, and deletes them. Tenant-scoped writes
 * never touch system modules, while GetByModule and UpdateNameTextIdent work by id across all
 * tenants.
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
    /// SOMSightOfferedModuleRepository: NS_TblSOMSightOfferedModule (TenantId null: a system module) in the order of NS_TblSOMSightOfferedModuleOrder
    /// </summary>
    public class SOMSightOfferedModuleRepository : BaseRepository, ISOMSightOfferedModuleRepository
    {
        public SOMSightOfferedModuleRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SOMSightOfferedModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            // The second "Id" (m.Id) is where Dapper's default split starts ModuleDTO. An offered
            // module with no referred module still appears, through the left join. om.Id breaks
            // ties in the order.
            return Connection.QueryAsync<SOMSightOfferedModuleDTO, ModuleDTO, SOMSightOfferedModuleDTO>(@"select om.Id, om.TenantId, om.ReferedModuleId, om.AssessmentModeId, om.VisibilityMode, om.TraslatorAdministrator_NameTextIdent,
    m.Id, m.TraslatorAdministrator_NameTextIdent, m.Controller, m.Action, m.IsAssessment, m.IsMeasureMyPlatform, m.AssessmentTypeId
from NS_TblSOMSightOfferedModule om left join NS_tblModule m on m.Id = om.ReferedModuleId
left join NS_TblSOMSightOfferedModuleOrder o on o.SOMSightOfferedModuleId = om.Id and o.TenantId = @pTenantId
where om.TenantId is null or om.TenantId = @pTenantId order by coalesce(o.ModuleOrder, om.Id), om.Id", (x, m) => { x.ReferedModule = m; return x; }, new { pTenantId });
        }

        public Task InsertAsync(SOMSightOfferedModuleDTO pOfferedModule, int pOrder, List<int> pPlanIds)
        {
            // The callback runs its three statements on the transaction x handed to it by
            // BaseRepository.InTransactionAsync.
            return InTransactionAsync(async x =>
            {
                // The enums are sent as ints, and a null VisibilityMode stays null. "returning Id"
                // gives the new module's key for the rows that follow.
                int _id = await Connection.ExecuteScalarAsync<int>("insert into NS_TblSOMSightOfferedModule (TenantId, ReferedModuleId, AssessmentModeId, VisibilityMode, TraslatorAdministrator_NameTextIdent) values (@TenantId, @ReferedModuleId, @AssessmentModeId, @VisibilityMode, @TraslatorAdministrator_NameTextIdent) returning Id",
                    new { pOfferedModule.TenantId, pOfferedModule.ReferedModuleId, AssessmentModeId = (int)pOfferedModule.AssessmentModeId, VisibilityMode = (int?)pOfferedModule.VisibilityMode, pOfferedModule.TraslatorAdministrator_NameTextIdent }, x);
                // The new module starts at the given position in the tenant's order.
                await Connection.ExecuteAsync("insert into NS_TblSOMSightOfferedModuleOrder (TenantId, SOMSightOfferedModuleId, ModuleOrder) values (@TenantId, @_id, @pOrder)", new { pOfferedModule.TenantId, _id, pOrder }, x);
                // Links the module to each listed plan with Value '1'. An empty list links none.
                foreach (int _planId in pPlanIds)
                    await Connection.ExecuteAsync("insert into NS_TblSOMSightPlanModularity (TenantId, SOMSightPlanId, SOMSightOferedModuleId, Value) values (@TenantId, @_planId, @_id, '1')", new { pOfferedModule.TenantId, _planId, _id }, x);
            });
        }

        public async Task UpdateNamesAsync(IEnumerable<SOMSightOfferedModuleDTO> pOfferedModules, Guid pTenantId)
        {
            // "TenantId = @pTenantId" is never true for a null TenantId, so system modules keep
            // their names. Each module is updated separately, with no transaction.
            foreach (var _module in pOfferedModules)
                await Connection.ExecuteAsync("update NS_TblSOMSightOfferedModule set TraslatorAdministrator_NameTextIdent = @TraslatorAdministrator_NameTextIdent where Id = @Id and TenantId = @pTenantId", new { _module.TraslatorAdministrator_NameTextIdent, _module.Id, pTenantId });
        }

        public Task DeleteAsync(int pOfferedModuleId)
        {
            // System modules are never deleted here. Only the module row is removed by this
            // statement.
            return Connection.ExecuteAsync("delete from NS_TblSOMSightOfferedModule where Id = @pOfferedModuleId and TenantId is not null", new { pOfferedModuleId });
        }

        public IEnumerable<SOMSightOfferedModuleDTO> GetByModule(int pModuleId)
        {
            // Matches across all tenants, including system modules, and maps only four columns.
            return Connection.Query<SOMSightOfferedModuleDTO>("select Id, ReferedModuleId, AssessmentModeId, TraslatorAdministrator_NameTextIdent from NS_TblSOMSightOfferedModule " +
                "where ReferedModuleId = @pModuleId order by Id", new { pModuleId });
        }

        public void UpdateNameTextIdent(SOMSightOfferedModuleDTO pOfferedModule)
        {
            // Matches by Id alone, so this also renames system modules and modules of any tenant.
            Connection.Execute("update NS_TblSOMSightOfferedModule set TraslatorAdministrator_NameTextIdent = @TraslatorAdministrator_NameTextIdent where Id = @Id",
                new { pOfferedModule.Id, pOfferedModule.TraslatorAdministrator_NameTextIdent });
        }
    }
}
