using System;

namespace SOMSightModels
{
    /// <summary>
    /// FilterDevicesByRangeDTO
    /// </summary>
    public class FilterDevicesByRangeDTO
    {

    }
}
