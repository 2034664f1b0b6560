/*
 * A translator language with Guid Id, CodeLanguage, Language name and a Status flag.
 */
using System;

namespace SOMSightModels.Translator
{
    public class NS_tblTranslatorLanguageMongoNotIdDTO
    {
        public bool Status { get; set; }

        public Guid Id { get; set; }

        public string CodeLanguage { get; set; }

        public string Language { get; set; }
    }
}
