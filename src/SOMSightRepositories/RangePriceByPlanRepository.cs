using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// RangePriceByPlanRepository
    /// </summary>
    public class RangePriceByPlanRepository : IRangePriceByPlanRepository
    {

    }
}
