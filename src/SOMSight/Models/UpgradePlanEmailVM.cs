/*
 * Holds a company name, a tenant name, a plan definition DTO and a final text for a plan-upgrade
 * email.
 */
using SOMSightModels.Payment;

namespace SOMSight.Models
{
    public class UpgradePlanEmailVM
    {
        public string CompanyName { get; set; }
        public SOMSightPlanDefinitionDTO Plan { get; set; }
        public string TenantName { get; set; }
        public string FinalText { get; set; }
    }
}
