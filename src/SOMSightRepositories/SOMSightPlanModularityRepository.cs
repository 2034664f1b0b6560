using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightPlanModularityRepository
    /// </summary>
    public class SOMSightPlanModularityRepository : ISOMSightPlanModularityRepository
    {

    }
}
