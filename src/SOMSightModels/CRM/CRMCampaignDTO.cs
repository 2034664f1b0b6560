/*
 * Campaign data for the CRM: a name and its owner's id.
 */
using System;

namespace SOMSightModels.CRM
{
    public class CRMCampaignDTO
    {
        public Guid Ownerid { get; set; }

        public string Name { get; set; }
    }
}
