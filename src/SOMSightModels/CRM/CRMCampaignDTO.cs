using System;

namespace SOMSightModels.CRM
{
    /// <summary>
    /// CRMCampaignDTO
    /// </summary>
    public class CRMCampaignDTO
    {
        public Guid Ownerid { get; set; }

        public string Name { get; set; }
    }
}
