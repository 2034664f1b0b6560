using System;

namespace SOMSightModels.Translator
{
    /// <summary>
    /// NS_tblTranslatorLanguageMongoDTO
    /// </summary>
    public class NS_tblTranslatorLanguageMongoDTO
    {
        public bool Status { get; set; }

        public string CodeLanguage { get; set; }

        public string Language { get; set; }
    }
}
