using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightPlanRepository
    /// </summary>
    public class SOMSightPlanRepository : ISOMSightPlanRepository
    {

    }
}
