using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// CampaignRepository
    /// </summary>
    public class CampaignRepository : ICampaignRepository
    {

    }
}
