using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// IndustryInsigthsRepository
    /// </summary>
    public class IndustryInsigthsRepository : IIndustryInsightsRepository
    {

    }
}
