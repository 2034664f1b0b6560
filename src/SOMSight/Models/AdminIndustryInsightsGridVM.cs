/*
 * Holds a sequence of AdminIndustryInsightsVM rows together with an NSPageSettings value.
 */
using SOMSight.Utils.Helpers;
using System.Collections.Generic;

namespace SOMSight.Models
{
    public class AdminIndustryInsightsGridVM
    {
        public IEnumerable<AdminIndustryInsightsVM> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }
}
