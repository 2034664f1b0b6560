/*
 * Defines storage for device ranges per tenant: a synchronous full list, filtered paging with a
 * count, and reads and writes by id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    public interface IDevicesByRangeRepository
    {
        /// <summary>
        /// The only synchronous member, and it returns the tenant's whole list without paging.
        /// </summary>
        IEnumerable<DevicesByRangeDTO> GetAllByTenantId(Guid pTenantId);
        Task<IEnumerable<DevicesByRangeDTO>> GetAllAsync(FilterDevicesByRangeDTO pFilter, int pPage, int pPageSize);
        Task<int> CountAsync(FilterDevicesByRangeDTO pFilter);
        Task<DevicesByRangeDTO> GetByIdAsync(int pId);
        Task InsertAsync(DevicesByRangeDTO pRange);
        Task UpdateAsync(DevicesByRangeDTO pRange);
    }
}
