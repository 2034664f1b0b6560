using System;

namespace SOMSightModels
{
    /// <summary>
    /// FilterSOMSightPlanDTO
    /// </summary>
    public class FilterSOMSightPlanDTO
    {
        public bool AllTenant { get; set; }
        public Guid SelectedTenantId { get; set; }
        public string PlanName { get; set; }
    }
}
