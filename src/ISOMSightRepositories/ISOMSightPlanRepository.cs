using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightPlanRepository
    /// </summary>
    public interface ISOMSightPlanRepository
    {

    }
}
