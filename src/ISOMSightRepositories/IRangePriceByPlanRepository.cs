using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IRangePriceByPlanRepository
    /// </summary>
    public interface IRangePriceByPlanRepository
    {

    }
}
