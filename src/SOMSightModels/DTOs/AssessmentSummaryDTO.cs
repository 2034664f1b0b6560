/*
 * One user's assessment summary: type, mode, version and related basic version, start and end
 * dates, overall maturity level id and TI value, icon, description, recommendations route, and
 * flags for industry insights and advanced recommendations.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSightModels.DTOs
{
    public class AssessmentSummaryDTO
    {
        public bool HasAdvancedRecommendations { get; set; }

        public bool IsIndustryInsights { get; set; }

        public DateTime? ResponseEndDate { get; set; }

        public DateTime? ResponseStartDate { get; set; }

        public Guid UserId { get; set; }

        public int AssessmentMode { get; set; }

        public int AssessmentTypeId { get; set; }

        public int AssessmentVersion { get; set; }

        public int Id { get; set; }

        public int RelatedBasicAssessmentVersion { get; set; }

        public string AssessmentDescriptionTranslatorTI { get; set; }

        public string AssessmentTypeTraslatorTI { get; set; }

        /// <summary>
        /// Held as a string, unlike the int ids elsewhere in this type.
        /// </summary>
        public string GlobalMaturityLevelId { get; set; }

        public string GlobalMaturityLevelTranslatorTI { get; set; }

        public string IconName { get; set; }

        public string RecommendationsRoute { get; set; }
    }
}
