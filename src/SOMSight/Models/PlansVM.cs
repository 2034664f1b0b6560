/*
 * Holds the current plan, a selected plan and a selected range as an int.
 */
using SOMSightModels;

namespace SOMSight.Models
{
    public class PlansVM
    {
        public SOMSightPlanDTO CurrentPlan { get; set; }
        public SOMSightPlanDTO SelectedPlan { get; set; }
        public int SelectedRange { get; set; }
    }
}
