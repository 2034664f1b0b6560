using System;
using System.Collections.Generic;

namespace SOMSightModels
{
    /// <summary>
    /// TranslatorLanguageDTO
    /// </summary>
    public class TranslatorLanguageDTO
    {
        public Guid Id { get; set; }

        public int IdSql { get; set; }

        public List<TraduccionsDTO> Traduccions { get; set; }

        public string Classification { get; set; }

        public string DefaultText { get; set; }

        public string Description { get; set; }

        public string TextIdentifier { get; set; }
    }
}
