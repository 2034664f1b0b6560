/*
 * Submitted edit of one module's access rules for one tenant: ModuleConstraintDTO lists of allowed
 * and non-allowed entries for each of four dimensions: plans, countries, campaigns and users.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels
{
    public class EditModularitySubmitDTO
    {
        public int ModuleID { get; set; }
        public Guid TenantId { get; set; }
        public List<ModuleConstraintDTO> NonAllowedPlanData { get; set; }
        public List<ModuleConstraintDTO> NonAllowedCountryData { get; set; }
        public List<ModuleConstraintDTO> NonAllowedCampaignData { get; set; }
        public List<ModuleConstraintDTO> NonAllowedUserData { get; set; }
        public List<ModuleConstraintDTO> AllowedPlanData { get; set; }
        public List<ModuleConstraintDTO> AllowedCountryData { get; set; }
        public List<ModuleConstraintDTO> AllowedCampaignData { get; set; }
        public List<ModuleConstraintDTO> AllowedUserData { get; set; }
    }
}
