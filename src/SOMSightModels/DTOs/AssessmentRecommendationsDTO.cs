/*
 * AssessmentScoringModelAsync fills this for a finished assessment with the global maturity
 * level's title identifier and recommendations.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels.DTOs
{
    public class AssessmentRecommendationsDTO
    {
        public List<RecommendationDTO> TextTranslationsIds { get; set; }

        public string TitleTranslationTI { get; set; }
    }
}
