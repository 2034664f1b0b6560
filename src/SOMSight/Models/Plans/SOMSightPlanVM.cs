/*
 * One plan for display: id, name, display order, and flags for star marking and highest plan.
 */
using System;

namespace SOMSight.Models.Plans
{
    public class SOMSightPlanVM
    {
        public bool IsHighestPlan { get; set; }

        public bool MarkAsStar { get; set; }

        public int DisplayOrder { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
