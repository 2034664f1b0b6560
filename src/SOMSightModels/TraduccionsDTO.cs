using System;

namespace SOMSightModels
{
    /// <summary>
    /// TraduccionsDTO
    /// </summary>
    public class TraduccionsDTO
    {
        public string LanguageCode { get; set; }

        public string TranslationText { get; set; }
    }
}
