/*
 * Holds the day count and plan name shown after a promotional code is assigned.
 */
namespace SOMSight.Models.PromotionalCode
{
    public class PromotionalCodeSuccessAssignVM
    {
        public int NumberOfDays { get; set; }
        public string PlanName { get; set; }
    }
}
