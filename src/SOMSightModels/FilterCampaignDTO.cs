using System;

namespace SOMSightModels
{
    /// <summary>
    /// FilterCampaignDTO
    /// </summary>
    public class FilterCampaignDTO
    {

    }
}
