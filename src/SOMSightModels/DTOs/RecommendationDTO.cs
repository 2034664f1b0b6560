/*
 * One recommendation: its TextTranslationsTI value and a TranslatedText string.
 */
using System;

namespace SOMSightModels.DTOs
{
    public class RecommendationDTO
    {
        public string TextTranslationsTI { get; set; }

        public string TranslatedText { get; set; }
    }
}
