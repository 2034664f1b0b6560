using System;

namespace SOMSightModels
{
    /// <summary>
    /// SOMSightPlanPricesByRangeDTO
    /// </summary>
    public class SOMSightPlanPricesByRangeDTO
    {

    }
}
