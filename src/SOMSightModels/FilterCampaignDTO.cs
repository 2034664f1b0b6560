/*
 * Campaign grid filter: one tenant or all tenants, name, creator and an optional created-date
 * range.
 */
using System;

namespace SOMSightModels
{
    public class FilterCampaignDTO
    {
        public bool AllTenant { get; set; }

        public Guid SelectedTenantId { get; set; }

        public string Name { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? CreatedDateInit { get; set; }

        public DateTime? CreatedDateEnd { get; set; }
    }
}
