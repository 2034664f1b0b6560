/*
 * Reads and writes device-count ranges (MinDevices to MaxDevices) for each tenant with Dapper. The
 * paged list and the count share the tenant filter, in which AllTenant covers every tenant.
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
    /// DevicesByRangeRepository: the device ranges of a tenant (NS_TblDevicesByRange)
    /// </summary>
    public class DevicesByRangeRepository : BaseRepository, IDevicesByRangeRepository
    {
        private const string SELECT = "select Id, TenantId, MinDevices, MaxDevices from NS_TblDevicesByRange ";
        private const string WHERE = "where (@AllTenant or TenantId = @SelectedTenantId) ";

        public DevicesByRangeRepository(DbContext pContext) : base(pContext)
        {
        }

        public IEnumerable<DevicesByRangeDTO> GetAllByTenantId(Guid pTenantId)
        {
            // Runs synchronously; ranges come back in ascending MinDevices order.
            return Connection.Query<DevicesByRangeDTO>(SELECT + "where TenantId = @pTenantId order by MinDevices", new { pTenantId });
        }

        public Task<IEnumerable<DevicesByRangeDTO>> GetAllAsync(FilterDevicesByRangeDTO pFilter, int pPage, int pPageSize)
        {
            // Only the tenant fields of the filter are sent. Pages count from 1, and Id breaks
            // MinDevices ties so rows keep their place across pages.
            return Connection.QueryAsync<DevicesByRangeDTO>(SELECT + WHERE + "order by MinDevices, Id offset @Skip limit @Take",
                new { pFilter.AllTenant, pFilter.SelectedTenantId, Skip = (pPage - 1) * pPageSize, Take = pPageSize });
        }

        public Task<int> CountAsync(FilterDevicesByRangeDTO pFilter)
        {
            // Uses the same WHERE as the page query, so the count matches the pages.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblDevicesByRange " + WHERE, pFilter);
        }

        public Task<DevicesByRangeDTO> GetByIdAsync(int pId)
        {
            // Null when no range has this id.
            return Connection.QueryFirstOrDefaultAsync<DevicesByRangeDTO>(SELECT + "where Id = @pId", new { pId });
        }

        public Task InsertAsync(DevicesByRangeDTO pRange)
        {
            // The tenant comes from the DTO.
            return Connection.ExecuteAsync("insert into NS_TblDevicesByRange (TenantId, MinDevices, MaxDevices) values (@TenantId, @MinDevices, @MaxDevices)", pRange);
        }

        public Task UpdateAsync(DevicesByRangeDTO pRange)
        {
            // TenantId is not changed; only the bounds are.
            return Connection.ExecuteAsync("update NS_TblDevicesByRange set MinDevices = @MinDevices, MaxDevices = @MaxDevices where Id = @Id", pRange);
        }
    }
}
