/*
 * Plan filter: a selected tenant or all tenants, and a plan name.
 */
using System;

namespace SOMSightModels
{
    public class FilterSOMSightPlanDTO
    {
        public bool AllTenant { get; set; }
        public Guid SelectedTenantId { get; set; }
        public string PlanName { get; set; }
    }
}
