using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightPlanModularityRepository
    /// </summary>
    public interface ISOMSightPlanModularityRepository
    {

    }
}
