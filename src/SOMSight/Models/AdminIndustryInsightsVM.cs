using System;

namespace SOMSight.Models
{
    /// <summary>
    /// AdminIndustryInsightsVM
    /// </summary>
    public class AdminIndustryInsightsVM
    {

    }
}
