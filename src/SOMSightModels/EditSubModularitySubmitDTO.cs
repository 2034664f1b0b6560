/*
 * Submitted sub-module settings for one module and tenant: the default sub-module id and
 * SubModuleItemDTO lists per plan, country, campaign and user.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels
{
    public class EditSubModularitySubmitDTO
    {
        public int ModuleID { get; set; }
        public int DefaultSubModuleId { get; set; }
        public Guid TenantId { get; set; }
        public List<SubModuleItemDTO> SubModulePlanData { get; set; }
        public List<SubModuleItemDTO> SubModuleCountryData { get; set; }
        public List<SubModuleItemDTO> SubModuleCampaignData { get; set; }
        public List<SubModuleItemDTO> SubModuleUserData { get; set; }
    }
}
