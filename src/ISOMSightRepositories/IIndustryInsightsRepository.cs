using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IIndustryInsightsRepository
    /// </summary>
    public interface IIndustryInsightsRepository
    {

    }
}
