using System;

namespace SOMSightModels
{
    /// <summary>
    /// FilterSOMSightPlanDTO
    /// </summary>
    public class FilterSOMSightPlanDTO
    {

    }
}
