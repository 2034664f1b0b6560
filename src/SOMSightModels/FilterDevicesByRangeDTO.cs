using System;

namespace SOMSightModels
{
    /// <summary>
    /// FilterDevicesByRangeDTO
    /// </summary>
    public class FilterDevicesByRangeDTO
    {
        public bool AllTenant { get; set; }
        public Guid SelectedTenantId { get; set; }
    }
}
