/*
 * Offers device range management at service level: a per-tenant list, filtered paging with a
 * total, a read by id, and inserts and updates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface IDevicesByRangeService
    {
        /// <summary>
        /// Synchronous and unpaged, mirroring the repository's GetAllByTenantId.
        /// </summary>
        IEnumerable<DevicesByRangeDTO> GetAllDevicesByRangeByTenantId(Guid pTenantId);

        Task InsertDevicesByRangeAsync(DevicesByRangeDTO pRange);

        Task UpdateDevicesByRangeAsync(DevicesByRangeDTO pRange);

        Task<DevicesByRangeDTO> GetDevicesByRangeById(int pId);

        Task<IEnumerable<DevicesByRangeDTO>> GetAllDevicesByRangeByTenantIdAsync(FilterDevicesByRangeDTO pFilter, int pPage, int pPageSize);

        /// <summary>
        /// Takes the same filter as the paged query, so both calls can be used together to build a
        /// page count.
        /// </summary>
        Task<int> GetTotalDevicesByRangeByTenantAsync(FilterDevicesByRangeDTO pFilter);
    }
}
