/*
 * A tenant's campaign with its optional CRM campaign id and CampaingGuid, status, default flag and
 * optional default plan type. It also records who created and last updated it and when, with the
 * update fields nullable.
 */
using System;

namespace SOMSightModels
{
    public class CampaignDTO
    {
        public Guid? CRMCampaignId { get; set; }

        public int Id { get; set; }

        public string CreatedBy { get; set; }

        public string Name { get; set; }

        public string UpdatedBy { get; set; }

        public Guid TenantId { get; set; }

        public Guid? CampaingGuid { get; set; }

        public bool Status { get; set; }

        public bool IsDefaultCampaign { get; set; }

        public int? DefaultPlanTypeId { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? UpdatedDate { get; set; }
    }
}
