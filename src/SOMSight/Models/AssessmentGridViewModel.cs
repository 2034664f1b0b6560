using System;
using SOMSightModels.Shared;

namespace SOMSight.Models
{
    /// <summary>
    /// AssessmentGridViewModel
    /// </summary>
    public class AssessmentGridViewModel
    {
        public bool IsIndustryInsights { get; set; }

        public int AssessmentMode { get; set; }

        public int AssessmentTypeId { get; set; }
    }
}
