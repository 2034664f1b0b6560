using System;

namespace SOMSightModels
{
    /// <summary>
    /// CampaignDTO
    /// </summary>
    public class CampaignDTO
    {
        public Guid? CRMCampaignId { get; set; }

        public int Id { get; set; }

        public string CreatedBy { get; set; }

        public string Name { get; set; }

        public string UpdatedBy { get; set; }
    }
}
