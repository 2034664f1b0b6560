using System;

namespace SOMSightModels.DTOs
{
    /// <summary>
    /// RecommendationDTO
    /// </summary>
    public class RecommendationDTO
    {
        public string TextTranslationsTI { get; set; }

        public string TranslatedText { get; set; }
    }
}
