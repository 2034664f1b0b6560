using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// DevicesByRangeRepository
    /// </summary>
    public class DevicesByRangeRepository : IDevicesByRangeRepository
    {

    }
}
