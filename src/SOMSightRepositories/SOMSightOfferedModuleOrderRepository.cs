/*
 * Holds a tenant's own display order for offered modules. A module with no saved order falls back
 * to its Id, both when finding the highest order and when sorting elsewhere. Saving an order
 * updates each module's row or creates it when absent, one statement at a time and without a
 * transaction.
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
    /// SOMSightOfferedModuleOrderRepository: NS_TblSOMSightOfferedModuleOrder
    /// </summary>
    public class SOMSightOfferedModuleOrderRepository : BaseRepository, ISOMSightOfferedModuleOrderRepository
    {
        public SOMSightOfferedModuleOrderRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<int> GetOrderMaxAsync(Guid pTenantId)
        {
            // Covers system modules (null TenantId) and the tenant's own modules. Each module
            // counts as its saved order, or as its Id when no order is saved: modules 3 and 7,
            // with 3 saved at 9, give max(9, 7) = 9. With no modules the result is 0.
            return Connection.ExecuteScalarAsync<int>("select coalesce(max(coalesce(o.ModuleOrder, m.Id)), 0) from NS_TblSOMSightOfferedModule m left join NS_TblSOMSightOfferedModuleOrder o on o.SOMSightOfferedModuleId = m.Id and o.TenantId = @pTenantId where m.TenantId is null or m.TenantId = @pTenantId", new { pTenantId });
        }

        public Task DeleteAsync(Guid pTenantId, int pOfferedModuleId)
        {
            // After this, the module sorts by its Id again for this tenant.
            return Connection.ExecuteAsync("delete from NS_TblSOMSightOfferedModuleOrder where TenantId = @pTenantId and SOMSightOfferedModuleId = @pOfferedModuleId", new { pTenantId, pOfferedModuleId });
        }

        public async Task UpdateOrderAsync(Guid pTenantId, IEnumerable<SOMSightOfferedModuleOrderDTO> pOrders)
        {
            foreach (var _order in pOrders)
            {
                var _args = new { _order.Order, _order.SOMSightOfferedModuleId, pTenantId };
                // An update that touches no row means the tenant has no order for that module yet,
                // so a row is inserted.
                if (await Connection.ExecuteAsync("update NS_TblSOMSightOfferedModuleOrder set ModuleOrder = @Order where SOMSightOfferedModuleId = @SOMSightOfferedModuleId and TenantId = @pTenantId", _args) == 0)
                    await Connection.ExecuteAsync("insert into NS_TblSOMSightOfferedModuleOrder (TenantId, SOMSightOfferedModuleId, ModuleOrder) values (@pTenantId, @SOMSightOfferedModuleId, @Order)", _args);
            }
        }
    }
}
