using System;

namespace ISOMSightServices
{
    /// <summary>
    /// IIndustryInsightsService
    /// </summary>
    public interface IIndustryInsightsService
    {

    }
}
