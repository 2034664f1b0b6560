using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IDevicesByRangeRepository
    /// </summary>
    public interface IDevicesByRangeRepository
    {

    }
}
