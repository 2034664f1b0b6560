using System;

namespace SOMSightModels
{
    /// <summary>
    /// DevicesByRangeDTO
    /// </summary>
    public class DevicesByRangeDTO
    {

    }
}
