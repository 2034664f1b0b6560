/*
 * A translation row with an int Fila, text identifier, language code, default text, translation,
 * classification, description, two action strings and ErrorDescription.
 */
using System;

namespace SOMSightModels.Translator
{
    public class TranslatorExcelDTO
    {
        public int Fila { get; set; }

        public string ActionTranlationByLanguage { get; set; }

        public string ActionTranslatorAdministrator { get; set; }

        public string Classification { get; set; }

        public string DefaultText { get; set; }

        public string Description { get; set; }

        public string ErrorDescription { get; set; }

        public string LanguageCode { get; set; }

        public string TextIdentifier { get; set; }

        public string Translation { get; set; }
    }
}
