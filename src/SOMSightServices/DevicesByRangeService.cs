using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// DevicesByRangeService
    /// </summary>
    public class DevicesByRangeService : IDevicesByRangeService
    {
        public IEnumerable<DevicesByRangeDTO> GetAllDevicesByRangeByTenantId(Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task InsertDevicesByRangeAsync(DevicesByRangeDTO pRange)
        {
            throw new NotImplementedException();
        }

        public Task UpdateDevicesByRangeAsync(DevicesByRangeDTO pRange)
        {
            throw new NotImplementedException();
        }

        public Task<DevicesByRangeDTO> GetDevicesByRangeById(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<DevicesByRangeDTO>> GetAllDevicesByRangeByTenantIdAsync(FilterDevicesByRangeDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetTotalDevicesByRangeByTenantAsync(FilterDevicesByRangeDTO pFilter)
        {
            throw new NotImplementedException();
        }
    }
}
