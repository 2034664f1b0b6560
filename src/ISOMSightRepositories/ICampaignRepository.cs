using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ICampaignRepository
    /// </summary>
    public interface ICampaignRepository
    {

    }
}
