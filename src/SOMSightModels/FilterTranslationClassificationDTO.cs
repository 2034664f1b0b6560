using System;

namespace SOMSightModels
{
    /// <summary>
    /// Filter of the classifications grid: the classification contains the given text
    /// </summary>
    public class FilterTranslationClassificationDTO
    {
        public string Classification { get; set; }
    }
}
