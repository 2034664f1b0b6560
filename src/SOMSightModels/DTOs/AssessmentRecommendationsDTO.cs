using System;
using System.Collections.Generic;

namespace SOMSightModels.DTOs
{
    /// <summary>
    /// AssessmentRecommendationsDTO
    /// </summary>
    public class AssessmentRecommendationsDTO
    {
        public List<RecommendationDTO> TextTranslationsIds { get; set; }

        public string TitleTranslationTI { get; set; }
    }
}
