/*
 * Reads modules with Dapper and saves the order a tenant gives them. Get and GetAllByTenantIdAsync
 * go through SELECT, whose join needs a tenant id. UpdateOrderAsync writes the order rows one
 * module at a time.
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
    /// ModuleRepository: the modules (NS_tblModule) in a tenant's order (NS_tblModuleOrder, else the module id)
    /// </summary>
    public class ModuleRepository : BaseRepository, IModuleRepository
    {
        /// <summary>
        /// For example, module 7 with ModuleOrder 2 for the tenant gets Order 2, and with no order
        /// row it gets 7. Order is quoted because order is a reserved word.
        /// </summary>
        private const string SELECT = @"select m.Id, m.TraslatorAdministrator_NameTextIdent, m.TraslatorAdministrator_DescriptionTextIdent, m.Controller, m.Action,
    m.IsAssessment, m.IsMeasureMyPlatform, m.AssessmentTypeId, coalesce(o.ModuleOrder, m.Id) as ""Order""
from NS_tblModule m left join NS_tblModuleOrder o on o.ModuleId = m.Id and o.TenantId = @pTenantId ";

        public ModuleRepository(DbContext pContext) : base(pContext)
        {
        }

        public ModuleDTO Get(int pModuleId)
        {
            // SELECT's join refers to @pTenantId, so the query needs a value for it here as well.
            return Connection.QueryFirstOrDefault<ModuleDTO>(SELECT + "where m.Id = @pModuleId", new { pModuleId, pTenantId = Guid.Empty });
        }

        public Task<IEnumerable<ModuleDTO>> GetAllByTenantIdAsync(Guid pTenantId)
        {
            // m.Id breaks ties when two modules share an Order value.
            return Connection.QueryAsync<ModuleDTO>(SELECT + @"order by ""Order"", m.Id", new { pTenantId });
        }

        public async Task UpdateOrderAsync(Guid pTenantId, IEnumerable<ModuleOrderDTO> pOrders)
        {
            foreach (var _order in pOrders)
            {
                // Each item is upserted on its own, with no transaction. An update that touches no
                // row leads to an insert, and a failure partway through keeps the earlier items
                // saved.
                if (await Connection.ExecuteAsync("update NS_tblModuleOrder set ModuleOrder = @Order where ModuleId = @ModuleId and TenantId = @pTenantId", new { _order.Order, _order.ModuleId, pTenantId }) == 0)
                    await Connection.ExecuteAsync("insert into NS_tblModuleOrder (ModuleId, TenantId, ModuleOrder) values (@ModuleId, @pTenantId, @Order)", new { _order.Order, _order.ModuleId, pTenantId });
            }
        }

        public ModuleDTO GetByAssessmentId(int pAssessmentTypeId)
        {
            // Returns the lowest-id module of the type; no tenant order is read and Order is not
            // selected.
            return Connection.QueryFirstOrDefault<ModuleDTO>("select Id, TraslatorAdministrator_NameTextIdent, TraslatorAdministrator_DescriptionTextIdent, Controller, Action, IsAssessment, " +
                "IsMeasureMyPlatform, AssessmentTypeId from NS_tblModule where AssessmentTypeId = @pAssessmentTypeId order by Id limit 1", new { pAssessmentTypeId });
        }

        public void UpdateTextIdents(ModuleDTO pModule)
        {
            // Only the two text identifiers change.
            Connection.Execute("update NS_tblModule set TraslatorAdministrator_NameTextIdent = @TraslatorAdministrator_NameTextIdent, " +
                "TraslatorAdministrator_DescriptionTextIdent = @TraslatorAdministrator_DescriptionTextIdent where Id = @Id", pModule);
        }
    }
}
