/*
 * Manages which offered modules each plan of a tenant includes, and with what value. Reads return
 * each link with its offered module and that module's referred module, sorted like the
 * offered-module list. Links are removed per tenant, optionally for a single module, and added in
 * bulk.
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
    /// SOMSightPlanModularityRepository: NS_TblSOMSightPlanModularity
    /// </summary>
    public class SOMSightPlanModularityRepository : BaseRepository, ISOMSightPlanModularityRepository
    {
        public SOMSightPlanModularityRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<SOMSightPlanModularityDTO>> GetAllAsync(Guid pTenantId, int? pSOMSightPlanId)
        {
            // The pm columns carry no Id, so the first "Id" in splitOn is om.Id, which starts the
            // offered module, and the second, m.Id, starts the module. "Order" is quoted because
            // order is an SQL keyword, and it falls back to m.Id when the tenant has saved no
            // module order. A null plan id returns the links of every plan.
            return Connection.QueryAsync<SOMSightPlanModularityDTO, SOMSightOfferedModuleDTO, ModuleDTO, SOMSightPlanModularityDTO>(@"select pm.TenantId, pm.SOMSightPlanId, pm.SOMSightOferedModuleId, pm.Value,
    om.Id, om.TenantId, om.ReferedModuleId, om.AssessmentModeId, om.VisibilityMode, om.TraslatorAdministrator_NameTextIdent,
    m.Id, m.TraslatorAdministrator_NameTextIdent, m.TraslatorAdministrator_DescriptionTextIdent, m.Controller, m.Action, m.IsAssessment, m.IsMeasureMyPlatform, m.AssessmentTypeId, coalesce(mo.ModuleOrder, m.Id) as ""Order""
from NS_TblSOMSightPlanModularity pm join NS_TblSOMSightOfferedModule om on om.Id = pm.SOMSightOferedModuleId left join NS_tblModule m on m.Id = om.ReferedModuleId
left join NS_tblModuleOrder mo on mo.ModuleId = m.Id and mo.TenantId = pm.TenantId
left join NS_TblSOMSightOfferedModuleOrder o on o.SOMSightOfferedModuleId = om.Id and o.TenantId = pm.TenantId
where pm.TenantId = @pTenantId and (@pSOMSightPlanId is null or pm.SOMSightPlanId = @pSOMSightPlanId) order by coalesce(o.ModuleOrder, om.Id), om.Id",
                (x, om, m) => { om.ReferedModule = m; x.SOMSightOferedModule = om; return x; }, new { pTenantId, pSOMSightPlanId }, splitOn: "Id,Id");
        }

        public Task DeleteAsync(Guid pTenantId, int? pOfferedModuleId)
        {
            // A null module id removes every link of the tenant.
            return Connection.ExecuteAsync("delete from NS_TblSOMSightPlanModularity where TenantId = @pTenantId and (@pOfferedModuleId is null or SOMSightOferedModuleId = @pOfferedModuleId)", new { pTenantId, pOfferedModuleId });
        }

        public Task InsertAsync(IEnumerable<SOMSightPlanModularityDTO> pPlanModularity)
        {
            // Dapper inserts one row per item, and an empty list inserts nothing.
            return Connection.ExecuteAsync("insert into NS_TblSOMSightPlanModularity (TenantId, SOMSightPlanId, SOMSightOferedModuleId, Value) values (@TenantId, @SOMSightPlanId, @SOMSightOferedModuleId, @Value)", pPlanModularity);
        }
    }
}
