using System;

namespace SOMSightModels.Payment
{
    /// <summary>
    /// SOMSightPlanDefinitionDTO
    /// </summary>
    public class SOMSightPlanDefinitionDTO
    {
        public int PlanId { get; set; }
    }
}
