/*
 * A plan's name, MarkAsStar and IsHighestPlan flags and DisplayOrder, paired with one range, one
 * payment cycle and its decimal Price.
 */
using System;

namespace SOMSightModels.Payment
{
    public class SOMSightPlanDefinitionDTO
    {
        public int PlanId { get; set; }

        public string PlanName { get; set; }
        public bool MarkAsStar { get; set; }
        public bool IsHighestPlan { get; set; }
        public int DisplayOrder { get; set; }
        public int RangeId { get; set; }
        public SOMSightModels.Shared.PaymentTimeCycle PaymentTimeCycle { get; set; }
        public decimal Price { get; set; }
    }
}
