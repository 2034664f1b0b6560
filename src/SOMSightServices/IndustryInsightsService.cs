using System;
using ISOMSightServices;

namespace SOMSightServices
{
    /// <summary>
    /// IndustryInsightsService
    /// </summary>
    public class IndustryInsightsService : IIndustryInsightsService
    {

    }
}
