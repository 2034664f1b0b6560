/*
 * Carries one assessment row for a results grid: type, mode, version, completion date, overall
 * maturity level, and whether advanced recommendations exist along with their route.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSight.Models
{
    public class AssessmentGridViewModel
    {
        public bool IsIndustryInsights { get; set; }

        public int AssessmentMode { get; set; }

        public int AssessmentTypeId { get; set; }

        public int AssessmentVersion { get; set; }

        public DateTime? ResponseEndDate { get; set; }

        public string AssessmentTypeTraslatorTI { get; set; }

        public string GlobalMaturityLevelTranslatorTI { get; set; }

        public bool HasAdvancedRecommendations { get; set; }

        public string RecommendationsRoute { get; set; }
    }
}
