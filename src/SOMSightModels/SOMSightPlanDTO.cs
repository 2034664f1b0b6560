/*
 * Plan with tenant, name, display order and flags for highest, starred, default and visible; every
 * flag starts false.
 */
using System;

namespace SOMSightModels
{
    public class SOMSightPlanDTO
    {
        public bool IsHighestPlan { get; set; }

        public bool MarkAsStar { get; set; }

        public int DisplayOrder { get; set; }

        public int Id { get; set; }

        public string PlanName { get; set; }

        public Guid TenantId { get; set; }
        public bool IsDefault { get; set; }
        public bool Visible { get; set; }
    }
}
