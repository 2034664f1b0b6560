/*
 * Links one offered module to one plan within a tenant, with a string Value and the offered module
 * object.
 */
using System;

namespace SOMSightModels
{
    public class SOMSightPlanModularityDTO
    {
        public Guid TenantId { get; set; }

        public int SOMSightOferedModuleId { get; set; }

        public int SOMSightPlanId { get; set; }

        public SOMSightOfferedModuleDTO SOMSightOferedModule { get; set; }

        public string Value { get; set; }
    }
}
