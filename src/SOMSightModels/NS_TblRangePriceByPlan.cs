using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblRangePriceByPlan
    /// </summary>
    public class NS_TblRangePriceByPlan
    {

    }
}
