using System;

namespace SOMSightModels.Translator
{
    /// <summary>
    /// Filter of the translations grid: identifier and default text contain the given text, classification is equal
    /// </summary>
    public class FilterTranslatorDTO
    {
        public string TextIdentifier { get; set; }

        public string DefaultText { get; set; }

        public string Classification { get; set; }
    }
}
