using System;
using MongoDB.Bson.Serialization.Attributes;

namespace SOMSightModels
{
    /// <summary>
    /// The text of a translation in one language (LanguageCode = the language's CodeLanguage)
    /// </summary>
    [BsonIgnoreExtraElements]
    public class TraduccionsDTO
    {
        public string LanguageCode { get; set; }

        public string TranslationText { get; set; }
    }
}
