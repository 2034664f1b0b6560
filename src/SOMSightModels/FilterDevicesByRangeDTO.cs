/*
 * Device-range filter: one selected tenant, or all tenants through AllTenant.
 */
using System;

namespace SOMSightModels
{
    public class FilterDevicesByRangeDTO
    {
        public bool AllTenant { get; set; }
        public Guid SelectedTenantId { get; set; }
    }
}
