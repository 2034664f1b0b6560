using SOMSight.Models.Assessments;
using SOMSightModels.DTOs;
using System.Collections.Generic;

namespace SOMSight.Models
{
    public class AssessmentRecommendationViewModel
    {
        /// <summary>
        /// Text Identifier of the Assessment Type
        /// </summary>
        public string AssessmentTypeTranslationAdministrationTI { get; set; }

        /// <summary>
        /// Icon name based on assessment type level
        /// </summary>
        public string IconName { get; set; }

        /// <summary>
        /// Text Identifier of the Maturity Level
        /// </summary>
        public string GlobalMaturityLevelTranslatorTI { get; set; }
        /// <summary>
        /// Received Maturity Level Identifier
        /// </summary>
        public int GlobalMaturityLevelId { get; set; }

        /// <summary>
        /// List of recommendations grouped by topic
        /// </summary>
        public AssessmentRecommendationsDTO Recomendations { get; set; }

        /// <summary>
        /// Pages has no initializer, so it is null until a caller assigns it; check for null before
        /// iterating.
        /// </summary>
        public List<AssessmentRecommendationPage> Pages { get; set; }
    }
}
