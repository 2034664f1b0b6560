/*
 * Every device-range request goes straight to the injected repository with unchanged arguments and
 * results, so filtering, paging, tenant scoping and persistence all happen there. There are two
 * listing paths. One returns a synchronous full list for one tenant. The other returns an
 * asynchronous page chosen by a filter object, with a count over the same filter for building a
 * pager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class DevicesByRangeService : IDevicesByRangeService
    {
        private readonly IDevicesByRangeRepository devicesByRangeRepository;

        public DevicesByRangeService(IDevicesByRangeRepository pDevicesByRangeRepository)
        {
            devicesByRangeRepository = pDevicesByRangeRepository;
        }

        public IEnumerable<DevicesByRangeDTO> GetAllDevicesByRangeByTenantId(Guid pTenantId)
        {
            return devicesByRangeRepository.GetAllByTenantId(pTenantId);
        }

        public Task InsertDevicesByRangeAsync(DevicesByRangeDTO pRange)
        {
            return devicesByRangeRepository.InsertAsync(pRange);
        }

        public Task UpdateDevicesByRangeAsync(DevicesByRangeDTO pRange)
        {
            return devicesByRangeRepository.UpdateAsync(pRange);
        }

        public Task<DevicesByRangeDTO> GetDevicesByRangeById(int pId)
        {
            return devicesByRangeRepository.GetByIdAsync(pId);
        }

        /// <summary>
        /// No tenant id is passed here, so any tenant scoping must come through pFilter. pPage and
        /// pPageSize pass through unchanged, so their base and bounds are the repository's.
        /// </summary>
        public Task<IEnumerable<DevicesByRangeDTO>> GetAllDevicesByRangeByTenantIdAsync(FilterDevicesByRangeDTO pFilter, int pPage, int pPageSize)
        {
            return devicesByRangeRepository.GetAllAsync(pFilter, pPage, pPageSize);
        }

        public Task<int> GetTotalDevicesByRangeByTenantAsync(FilterDevicesByRangeDTO pFilter)
        {
            return devicesByRangeRepository.CountAsync(pFilter);
        }
    }
}
